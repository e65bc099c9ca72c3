/*
 * Shows the gachapon button while no overlay panel is open. The button is enabled only when the
 * coin count reaches the gachapon cost; otherwise it is dimmed and shows how many coins are
 * missing. The state is re-checked every frame from the shared Points values, and the button's
 * interactable flag records whether the panel is currently dimmed.
 */
using UnityEngine;
using UnityEngine.UI;

using SmartLocalization;

public class ShowGachapon : MonoBehaviour {

    public GameObject mGachapon;
    public Image mGachaponPanelImage;

    public GameObject mOptions;
    public GameObject mTestPlay;
    public GameObject mSocialMediaPanel;
    public Text mButtonText;
    [Range(0, 1)]
    public float mAlpha;
    
    void Update()
    {
        if (mGachapon)
        {

            if (!mOptions.activeInHierarchy&&!mTestPlay.activeInHierarchy && !mSocialMediaPanel.activeInHierarchy)
            {
                mGachapon.SetActive(true);
                if (Points.Instance.Coins >= Points.Instance.mGachaponCost)
                {
                    if (!mGachapon.GetComponent<Button>().interactable)
                    {
                        mGachapon.GetComponent<Button>().interactable = true;
                        mGachaponPanelImage.color = new Color(mGachaponPanelImage.color.r, mGachaponPanelImage.color.g, mGachaponPanelImage.color.b, mGachaponPanelImage.color.a*(1/mAlpha));
                    }
                    mButtonText.text = LanguageManager.Instance.GetTextValue("Text.UnlockCharacter");
                  
                }
                else
                {
                    if (mGachapon.GetComponent<Button>().interactable)
                    {
                        mGachapon.GetComponent<Button>().interactable = false;
                        mGachaponPanelImage.color = new Color(mGachaponPanelImage.color.r, mGachaponPanelImage.color.g, mGachaponPanelImage.color.b, mGachaponPanelImage.color.a*mAlpha);
                    }
                    // Coins are below the cost in this branch, so the absolute difference is the
                    // shortfall. For example, 30 coins against a cost of 100 shows the localized
                    // prefix followed by 70x.
                    mButtonText.text = LanguageManager.Instance.GetTextValue("Gachapon.ToGo") + Mathf.Abs(Points.Instance.Coins - Points.Instance.mGachaponCost)+"x";
                }
            }
            else
            {
                mGachapon.SetActive(false);
            }
        }
    }
}
