using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    // This attribute makes sure that the GameObject this script is attached to always has the Text Component.
    [RequireComponent(typeof(Text))]

    public class LocalizedText : MonoBehaviour
    {

        // Cache the Text Component.
        Text textObject;

		// The key with which we want lookup the localized text.
        public string localizedKey = "INSERT_KEY_HERE";

        /// <summary>
        /// Subscribes first, then fills the text once, so the label is set at start and again on
        /// every later language change.
        /// </summary>
        void Start()
        {
            // Grab the Text Component.
            textObject = GetComponent<Text>();

            // Make sure you have a LanguageManager and the requested key exists in the SmartCultureInfo
            LanguageManager languageManager = LanguageManager.Instance;

            languageManager.OnChangeLanguage += OnChangeLanguage;

            OnChangeLanguage(languageManager);
        }

        /// <summary>
        /// HasInstance is checked first, so no Instance access happens once the manager is gone
        /// during teardown.
        /// </summary>
        void OnDestroy()
        {
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }

        // LanguageManager event, check out the other available events for other things
        void OnChangeLanguage(LanguageManager languageManager)
        {
            // Text is re-read from the singleton; the event argument is not used.
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
