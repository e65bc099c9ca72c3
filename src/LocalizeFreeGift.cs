/*
 * On Start, switches the localization manager to the language saved under SelectedLanguage,
 * falling back to en, and then fills three instruction texts from the FreeGift keys.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizeFreeGift : MonoBehaviour {

    public UnityEngine.UI.Text mInstructionText1;
    public UnityEngine.UI.Text mInstructionText2;
    public UnityEngine.UI.Text mInstructionText3;


    // Use this for initialization
    void Start () {
        // The language has to be changed before SetLanguage reads the values, or the texts would
        // use the previous language.
        LanguageManager.Instance.ChangeLanguage(PlayerPrefs.GetString("SelectedLanguage", "en"));

        SetLanguage();
    }

    void SetLanguage() {
        mInstructionText1.text = LanguageManager.Instance.GetTextValue("FreeGift.TryYourLuck");
        mInstructionText2.text = LanguageManager.Instance.GetTextValue("FreeGift.AndGetYourPrice");
        mInstructionText3.text = LanguageManager.Instance.GetTextValue("FreeGift.PressDie");
    }

    // Update is called once per frame
    void Update () {
	
	}
}
