using UnityEngine;
using SmartLocalization;

public class LocalizationInit : MonoBehaviour {

	void Start () {
		// Switches the language to Russian and makes Russian the default on Start.
		LanguageManager.Instance.ChangeLanguage("ru");
		LanguageManager.Instance.defaultLanguage = "ru";
	}

}
