/*
 * Keeps a UI Text showing the localized string for localizedKey. Start subscribes to the language
 * manager's change event, and OnDestroy removes the handler only while a manager instance still
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(UnityEngine.UI.Text))]
    public class LocalizedText : MonoBehaviour 
    {
        private UnityEngine.UI.Text textObject;
        public string localizedKey = "INSERT_KEY_HERE";
     
        void Start()
        {
            textObject = GetComponent<UnityEngine.UI.Text>();
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += OnChangeLanguage;
            // This direct call fills the text at once instead of waiting for the first language
            // change.
            OnChangeLanguage(languageManager);
        } 
     
        void OnDestroy()
        {
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }
     
        void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
