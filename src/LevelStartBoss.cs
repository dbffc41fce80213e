/*
 * Boss-level counterpart of the level start: it places the hero at "Start", marks
 * Base.isLoadedBossLevel as true, and restores time, colliders, movement and the in-game menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStartBoss : MonoBehaviour
{
    public int idLevel;

    // Use this for initialization
    private void Start()
    {
        Hero.CurrentHero.transform.position = GameObject.Find("Start").transform.position;
        Time.timeScale = 1;
        Base.isLoadedBossLevel = true;
        Hero.CurrentHero.gameObject.SetActive(true);
        Hero.CurrentHero.transform.Find("Hip").GetComponent<CircleCollider2D>().enabled = true;
        Hero.CurrentHero.heroCollider.enabled = true;
        Hero.CurrentHero.heroMovement.StopMove();
        Base.Instance.HideLoadScreen();
        UI.Instance.ShowMenu(UI.Menu.GUI);
    }
}
