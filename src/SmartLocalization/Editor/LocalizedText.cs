/*
 * Keeps a UI Text showing the current language's string for localizedKey: it is set once at Start
 * and again on every language change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    /// <summary>
    /// Component to automatically translate a Text UI component.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour 
    {
        private Text textObject;
        public string localizedKey = "INSERT_KEY_HERE";
        
        private void Start()
        {
            textObject = GetComponent<Text>();
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += new SmartLocalization.ChangeLanguageEventHandler(OnChangeLanguage);
            // Fills the text immediately instead of waiting for the next language change.
            OnChangeLanguage(languageManager);
        }

        private void OnDestroy()
        {
            // A new delegate for the same method and object still removes the one added in Start,
            // because C# compares delegates by target and method.
            if (LanguageManager.HasInstance)
                LanguageManager.Instance.OnChangeLanguage -= new SmartLocalization.ChangeLanguageEventHandler(OnChangeLanguage); 
        }

        private void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
