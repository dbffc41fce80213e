/*
 * Prepares the hero and the scene when a regular level loads. It moves the hero to the object
 * named "Start" and removes each scroll object whose Scrolls flag is set and whose level constant
 * equals idLevel. It then restores time scale, colliders and movement, and shows the in-game menu.
 */
using UnityEngine;

public class LevelStart : MonoBehaviour
{
    public int idLevel;

    public bool isLatestPartOfLevel = true;

    // Use this for initialization
    private void Start()
    {
        // When this scene is not the latest part of its level, the hero's money buffer is set to
        // zero before anything else runs.
        if (!isLatestPartOfLevel)
        {
            Hero.CurrentHero.SetMoneyBuf(0);
        }

        Hero.CurrentHero.transform.position = GameObject.Find("Start").transform.position;

        if (Scrolls.Health1 && idLevel == Constants.SCROLL_HEALTH_1_LEVEL)
        {
            Destroy(GameObject.Find("ScrollHealth1"));
        }

        if (Scrolls.Health2 && idLevel == Constants.SCROLL_HEALTH_2_LEVEL)
        {
            Destroy(GameObject.Find("ScrollHealth2"));
        }

        if (Scrolls.SwordsSpeed1 && idLevel == Constants.SCROLL_SWORDS_1_LEVEL)
        {
            Destroy(GameObject.Find("ScrollSwords1"));
        }

        Time.timeScale = 1;
        Base.isLoadedBossLevel = false;
        Hero.CurrentHero.gameObject.SetActive(true);
        Hero.CurrentHero.transform.Find("Hip").GetComponent<CircleCollider2D>().enabled = true;
        Hero.CurrentHero.heroCollider.enabled = true;
        Hero.CurrentHero.heroMovement.StopMove();
        Base.Instance.HideLoadScreen();
        UI.Instance.ShowMenu(UI.Menu.GUI);
        // The joystick is made visible only when idLevel is 1.
        if (idLevel == 1)
        {
            CnControls.SimpleJoystick.Instance.SetVisible(true);
        }
    }
}
