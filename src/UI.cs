using UnityEngine;

/// <summary>
/// Shows one menu at a time. Showing Pause stops game time; showing GUI while Pause is up
/// resumes it.
/// </summary>
public class UI : MonoBehaviour
{
    /// <summary>
    /// The first seven values index menus, so the array must keep this order.
    /// </summary>
    public enum Menu
    {
        GUI,
        Home,
        Levels,
        Properties,
        Pause,
        Shop,
        Extra,
        ALL,
        HIDE_ALL
    }

    public GameObject[] menus;
    public GameObject popupTemplate;
    public GameObject HomeImage;

    public static UI Instance { get; private set; }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void ShowMenu(Menu menu)
    {
        if (menu == Menu.GUI && menus[(int)Menu.Pause].activeSelf)
        {
            Time.timeScale = 1;
        }

        for (int i = 0; i < menus.Length; i++)
        {
            menus[i].SetActive(menu == Menu.ALL || (int)menu == i);
        }

        if (menu == Menu.Pause)
        {
            Time.timeScale = 0;
        }
    }
}
