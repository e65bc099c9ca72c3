/*
 * On Start, switches the localization manager to the language saved under SelectedLanguage,
 * falling back to en, and then fills four instruction texts from the Gachapon keys.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizeGachapon : MonoBehaviour {

    public UnityEngine.UI.Text mInstructionText1;
    public UnityEngine.UI.Text mInstructionText2;
    public UnityEngine.UI.Text mInstructionText3;
    public UnityEngine.UI.Text mInstructionText4;


    // Use this for initialization
    void Start () {
        LanguageManager.Instance.ChangeLanguage(PlayerPrefs.GetString("SelectedLanguage", "en"));

        SetLanguage();
    }

    /// <summary>
    /// This is public, so other code can call it again to refresh the texts after the language
    /// changes.
    /// </summary>
    public void SetLanguage() {
        mInstructionText1.text = LanguageManager.Instance.GetTextValue("Gachapon.TryYourLuck");
        mInstructionText2.text = LanguageManager.Instance.GetTextValue("Gachapon.Spend");
        mInstructionText3.text = LanguageManager.Instance.GetTextValue("Gachapon.AndGetOneCharacter");
        mInstructionText4.text = LanguageManager.Instance.GetTextValue("Gachapon.PressDie");
    }
}
