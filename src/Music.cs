/*
 * Plays background music and one-shot effects from one clip array indexed by the Sound enum, and
 * holds the two volume levels. Background tracks use a single persistent AudioSource. Each effect
 * goes through PlayAudio, which creates a temporary object that is destroyed when its clip ends.
 * Volumes come either from settings sliders on a 0 to 100 scale or directly as 0 to 1 floats.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour
{
    /// <summary>
    /// Each member is cast to int and used as an index into Sounds, so the order here must match
    /// the clip order in that array; inserting a member shifts every later clip.
    /// </summary>
    public enum Sound
    {
        click,
        coinsAdd1,
        coinsAdd2,
        coinsDrop,
        death,
        kun,
        listDrop,
        main,
        ost1,
        potion,
        slider,
        skeletonDeath,
        step,
        sur,
        surSkeleton,
        sword,
        swordSkeleton,
        swordWall,
        swordWall2,
        teleport,
        wallCrash,
        getDamage,
        takePotion,
        takeScroll,
        stairsSteps,
        takeAmmo
    }

    public AudioClip[] Sounds;
    public GameObject Back_AudioSource;
    public float volumeBack = 1f, volumeEffects = 1f;

    public static Music Instance { get; private set; }

    /// <summary>
    /// Only the first instance becomes Instance; later copies do not replace it.
    /// </summary>
    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void SetVolumeBackProperties()
    {
        // The chained assignment stores the slider's 0–100 value as 0–1 in volumeBack and applies
        // it to the background source in one step.
        Back_AudioSource.GetComponent<AudioSource>().volume = volumeBack = Base.Instance.VolumeBackSlider.GetComponent<Slider>().value / 100;
    }

    public void SetVolumeBack(float volume)
    {
        Back_AudioSource.GetComponent<AudioSource>().volume = volumeBack = volume;
    }

    public void SetVolumeEffectsProperties()
    {
        // The slider value is divided by 100, so 50 becomes 0.5. Sources that are already playing
        // keep their volume, and only effects started afterwards use the new value.
        volumeEffects = Base.Instance.VolumeEffectsSlider.GetComponent<Slider>().value / 100;
    }

    public void SetVolumeEffects(float volume)
    {
        volumeEffects = volume;
    }

    /// <summary>
    /// Each call creates its own GameObject with an AudioSource, so effects can overlap, and the
    /// volume is read once at creation. The object is destroyed after clip.length seconds, so the
    /// returned source lives only while its clip plays.
    /// </summary>
    public AudioSource PlayAudio(AudioClip clip, string name = "DefaultAudio")
    {
        var obj = new GameObject(name);
        var source = obj.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volumeEffects;
        source.Play();
        Destroy(obj, clip.length);
        return source;
    }

    /// <summary>
    /// Id 0 selects main and id 1 selects ost1; any other id changes nothing. Returning early when
    /// the clip is already set keeps the current track from restarting.
    /// </summary>
    public void ChangeBackSound(int id)
    {
        switch (id)
        {
            case 0:
                if (Back_AudioSource.GetComponent<AudioSource>().clip == Sounds[(int)Sound.main]) return;
                Back_AudioSource.GetComponent<AudioSource>().clip = Sounds[(int)Sound.main];
                Back_AudioSource.GetComponent<AudioSource>().Play();
                break;
            case 1:
                if (Back_AudioSource.GetComponent<AudioSource>().clip == Sounds[(int)Sound.ost1]) return;
                Back_AudioSource.GetComponent<AudioSource>().clip = Sounds[(int)Sound.ost1];
                Back_AudioSource.GetComponent<AudioSource>().Play();
                break;
        }
    }

    public void ClickSound()
    {
        PlayAudio(Sounds[(int)Sound.click], "Click");
    }

    public void SliderSound()
    {
        PlayAudio(Sounds[(int)Sound.slider]);
    }

    /// <summary>
    /// Id 0 plays coinsDrop, 1 plays coinsAdd1 and 2 plays coinsAdd2; other ids play nothing.
    /// </summary>
    public void CoinsSound(int id)
    {
        switch (id)
        {
            case 0:
                PlayAudio(Sounds[(int)Sound.coinsDrop]);
                break;
            case 1:
                PlayAudio(Sounds[(int)Sound.coinsAdd1]);
                break;
            case 2:
                PlayAudio(Sounds[(int)Sound.coinsAdd2]);
                break;
        }
    }

    public void PotionSound()
    {
        PlayAudio(Sounds[(int)Sound.potion]);
    }

    public void TakeAmmoSound()
    {
        PlayAudio(Sounds[(int)Sound.takeAmmo]);
    }

    public void TakePotionSound()
    {
        PlayAudio(Sounds[(int)Sound.takePotion]);
    }

    public void TakeScrollSound()
    {
        PlayAudio(Sounds[(int)Sound.takeScroll]);
    }

    public void StairsStepsSound()
    {
        PlayAudio(Sounds[(int)Sound.stairsSteps]);
    }

    public void SwordSound()
    {
        PlayAudio(Sounds[(int)Sound.sword]);
    }

    /// <summary>
    /// Plays swordWall2, while WallBrokenSound below uses swordWall.
    /// </summary>
    public void WallSound()
    {
        PlayAudio(Sounds[(int)Sound.swordWall2]);
    }

    public void WallBrokenSound()
    {
        PlayAudio(Sounds[(int)Sound.swordWall]);
    }

    public void WallCrashSound()
    {
        PlayAudio(Sounds[(int)Sound.wallCrash]);
    }

    public void DeathSound()
    {
        PlayAudio(Sounds[(int)Sound.death]);
    }

    public void GetDamageSound()
    {
        PlayAudio(Sounds[(int)Sound.getDamage]);
    }

    public void SurSound()
    {
        PlayAudio(Sounds[(int)Sound.sur]);
    }

    public void KunSound()
    {
        PlayAudio(Sounds[(int)Sound.kun]);
    }

    public void KunSkeletonSound(AudioSource dynamic)
    {
        PlayAudio(Sounds[(int)Sound.swordSkeleton]);
    }
}
