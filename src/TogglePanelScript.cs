/*
 * Flips a panel between shown and hidden; with no panel assigned it does nothing.
 */
using UnityEngine;

public class TogglePanelScript : MonoBehaviour {

    public GameObject mPanel;

    public void TogglePanel()
    {
        if(mPanel)
        {
            // activeInHierarchy is false under an inactive parent, so such a panel is set active.
            if (mPanel.activeInHierarchy)
            {
                mPanel.SetActive(false);
            }
            else
            {
                mPanel.SetActive(true);
            }
        }
        
    }
}
