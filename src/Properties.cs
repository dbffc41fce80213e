/*
 * Selects the game language and writes localized strings into the UI. SetLanguage maps a language
 * code to an index in the Language enum and switches the localization manager. It then walks every
 * key gathered in Awake and writes each one's text into the dropdown, the inventory descriptions
 * or text objects named after the key. An "auto" or unknown code goes to CheckLanguageOS, which
 * turns the system language into a code and calls SetLanguage again.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class Properties : MonoBehaviour
{
    /// <summary>
    /// The member order is used as an index into flags and fullLanguages, so both arrays must
    /// follow it.
    /// </summary>
    public enum Language
    {
        English,
        Russian,
        German,
        French,
        Japanese,
        Korean,
        Portuguese,
        Spanish,
        Chinese
    }

    public string language;
    public int languageId;
    public Text[] fullLanguages;
    public Image[] flags;
    public Text fullLanguage;
    public Image flag;
    private IList<string> keys;

    public static Properties Instance { get; private set; }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }

        // SetLanguage iterates these keys, so it needs this Awake to have run first.
        keys = LanguageManager.Instance.GetAllKeys();
    }

    public void SetLanguage(string lang)
    {
        Debug.Log("Set language: " + lang);
        language = lang;
        switch (language)
        {
            // For "auto" and any unlisted code, the method returns after CheckLanguageOS. Its call
            // back into SetLanguage always passes a listed code, so the recursion stops after one
            // step.
            case "auto":
                CheckLanguageOS();
                return;
            case "en":
                languageId = (int)Language.English;
                break;
            case "ru":
                languageId = (int)Language.Russian;
                break;
            case "de":
                languageId = (int)Language.German;
                break;
            case "fr":
                languageId = (int)Language.French;
                break;
            case "ja":
                languageId = (int)Language.Japanese;
                break;
            case "ko":
                languageId = (int)Language.Korean;
                break;
            case "pt":
                languageId = (int)Language.Portuguese;
                break;
            case "es":
                languageId = (int)Language.Spanish;
                break;
            case "zh-CN":
                languageId = (int)Language.Chinese;
                break;
            default:
                CheckLanguageOS();
                return;
        }

        // If ChangeLanguage throws, English is loaded, but language and languageId keep the
        // requested value.
        try
        {
            LanguageManager.Instance.ChangeLanguage(language);
        }
        catch
        {
            LanguageManager.Instance.ChangeLanguage("en");
        }

        // The goal text uses a key built from the level id, so idLevel 3 reads "Goal3".
        UI.Instance.menus[(int)UI.Menu.GUI].transform.Find("Goal").GetComponent<Text>().text = GetText("Goal" + Base.Instance.idLevel);

        // GameObject.Find returns only active objects, so the menus are shown before the lookups
        // below.
        UI.Instance.ShowMenu(UI.Menu.ALL);

        foreach (var id in keys)
        {
            // Each key has its own try, so a missing object or component for one key is skipped
            // and the others are still updated.
            try
            {
                switch (id)
                {
                    case "Fixed":
                        GameObject.Find("JoystickDrop").GetComponent<Dropdown>().options[0].text = GetText(id);
                        break;
                    case "Fixedonfinger":
                        GameObject.Find("JoystickDrop").GetComponent<Dropdown>().options[1].text = GetText(id);
                        break;
                    case "Dynamic":
                        GameObject.Find("JoystickDrop").GetComponent<Dropdown>().options[2].text = GetText(id);
                        break;
                    // Each item description goes to its own inventory slot.
                    case "Sur":
                        Inventory.Instance[Item.Type.Sur].desription = GetText(id);
                        break;
                    case "Kunai":
                        Inventory.Instance[Item.Type.Kun].desription = GetText(id);
                        break;
                    case "RedPotion":
                        Inventory.Instance[Item.Type.Red].desription = GetText(id);
                        break;
                    case "GreenPotion":
                        Inventory.Instance[Item.Type.Green].desription = GetText(id);
                        break;
                    case "BluePotion":
                        Inventory.Instance[Item.Type.Blue].desription = GetText(id);
                        break;
                    default:
                        // Any other key is written to every object named after the key plus
                        // "Text", so key "Play" updates "PlayText"; an empty translation leaves
                        // the text as it was.
                        var foundObjects = Base.FindGameObjectsByName(id + "Text");
                        foreach (var obj in foundObjects)
                        {
                            if (GetText(id) == string.Empty) continue;
                            obj.GetComponent<Text>().text = GetText(id);
                        }

                        break;
                }
            }
            catch { }
        }

        flag.sprite = flags[languageId].sprite;
        fullLanguage.text = fullLanguages[languageId].text;

        // The dropdown caption is refreshed from its selected option, because the option texts
        // were just replaced.
        Base.Instance.JoystickDrop.transform.Find("JoystickDropText").GetComponent<Text>().text =
            Base.Instance.JoystickDrop.GetComponent<Dropdown>().options[Base.Instance.JoystickDrop.GetComponent<Dropdown>().value]
                .text;
    }

    /// <summary>
    /// Chinese, ChineseSimplified and ChineseTraditional all map to "zh-CN", and any unlisted
    /// system language maps to English.
    /// </summary>
    public void CheckLanguageOS()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                SetLanguage("en");
                break;
            case SystemLanguage.Russian:
                SetLanguage("ru");
                break;
            case SystemLanguage.German:
                SetLanguage("de");
                break;
            case SystemLanguage.French:
                SetLanguage("fr");
                break;
            case SystemLanguage.Japanese:
                SetLanguage("ja");
                break;
            case SystemLanguage.Korean:
                SetLanguage("ko");
                break;
            case SystemLanguage.Portuguese:
                SetLanguage("pt");
                break;
            case SystemLanguage.Spanish:
                SetLanguage("es");
                break;
            case SystemLanguage.Chinese:
                SetLanguage("zh-CN");
                break;
            case SystemLanguage.ChineseSimplified:
                SetLanguage("zh-CN");
                break;
            case SystemLanguage.ChineseTraditional:
                SetLanguage("zh-CN");
                break;
            default:
                SetLanguage("en");
                break;
        }
    }

    public static string GetText(string Text)
    {
        return LanguageManager.Instance.GetTextValue(Text);
    }
}
