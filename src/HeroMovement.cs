/*
 * Moves and flips the hero each frame from the on-screen joystick, and runs the sword attack and
 * the movement-freeze countdown. Update skips movement while time is paused. The direction comes
 * from hero.Info.deltaMovement. The joystick axes only decide whether to move and which way to
 * face. Speed combines the Speed skill with Hero.kSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;

public class HeroMovement : MonoBehaviour
{
    private readonly float SCALE_CHARACTER = 0.5f;

    /// <summary>
    /// Seconds of freeze, written through Hero.FreezeMove. FreezeMoveDec lowers this field directly
    /// so the setter does not restart the coroutine.
    /// </summary>
    public float freezeMove;

    public Hero hero;
    public Animator HeroAnimator;

    void Awake()
    {
        hero = GetComponent<Hero>();
    }

    void Update()
    {
        if(Time.timeScale == 0) return;
        Move();
    }

    public void Move()
    {
        // With both axes at zero, the walk animation stops and the hero stays in place.
        if(SimpleJoystick.HorizintalAxis.Value == 0 && SimpleJoystick.VerticalAxis.Value == 0){
            HeroAnimator.SetBool("walk", false);
            return;
        }

        // Faces by the sign of the horizontal axis. An axis of 0.4 gives an x scale of -0.5, and
        // -0.4 gives 0.5.
        if(hero.Info.deltaMovement.x != 0f){
            if(SimpleJoystick.HorizintalAxis.Value != 0){
                transform.localScale = new Vector3(-SCALE_CHARACTER * Mathf.Abs(SimpleJoystick.HorizintalAxis.Value) / SimpleJoystick.HorizintalAxis.Value, SCALE_CHARACTER, SCALE_CHARACTER);
            }else{
                Debug.LogWarning("Division by zero korsour");
            }
        }
        HeroAnimator.SetBool("walk", true);

        // With Speed 2 and SPEED_LEVEL_INC 0.05, the base factor is 1.1, multiplied by the potion
        // multiplier kSpeed.
        float speed = (1 + hero.Info.Speed*Constants.SPEED_LEVEL_INC) * hero.kSpeed;
        // The position advances by direction times SPEED times speed times the frame time.
        transform.position = new Vector2(
            transform.position.x + hero.Info.deltaMovement.x * Constants.SPEED * speed * Time.deltaTime,
            transform.position.y + hero.Info.deltaMovement.y * Constants.SPEED * speed * Time.deltaTime
        );
    }
    public void StopMove(){
        SimpleJoystick.Instance.AxisValuesToNull();
    }

    /// <summary>
    /// Refused while frozen, invisible or before the game has started. One value sets both the
    /// freeze and the swing time, so no new attack or item use can start until the swing ends.
    /// </summary>
    public void SwordsAttack()
    {
        if(hero.FreezeMove > 0 || hero.TimeInvisibleRemaining > 0 || !Base.startedGame)
            return;

        hero.Sword.SetActive(true);

        HeroAnimator.SetFloat("attackType", 1);
        HeroAnimator.SetBool("attack", true);
        // The scroll speeds up the whole animator until SwordAttackAnimation sets it back.
        if(Scrolls.SwordsSpeed1) HeroAnimator.speed = Constants.SCROLL_SWORDS_FACTOR_SPEED;

        Music.Instance.SwordSound();
        hero.FreezeMove = hero.SwordActive = Constants.TIME_FREEZE_SWORDS_ATTACK;
        StartCoroutine(SwordAttackAnimation());
    }

    public IEnumerator FreezeMoveDec()
    {
        while(hero.FreezeMove > 0)
        {
            freezeMove -= Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// The sword object stays active, and the scroll's faster animation lasts, until SwordActive
    /// runs out.
    /// </summary>
    public IEnumerator SwordAttackAnimation()
    {
        while(hero.SwordActive > 0){
            hero.SwordActive -= Time.deltaTime;
            yield return null;
        }
        if(Scrolls.SwordsSpeed1) HeroAnimator.speed = 1;
        hero.Sword.SetActive(false);
    }
}
