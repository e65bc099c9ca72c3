using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider that sets the speed factor and shows its value rounded up to one decimal.
/// </summary>
public class SpeedSettingUI : MonoBehaviour {

    public Text mValueText;
    public Slider mSlider;

    public void ListenerMethod(float value)
    {
        SpeedScript.Instance.SetSpeedFactor(value);
    }
    void Start () {

       mSlider.onValueChanged.AddListener(ListenerMethod);
	}
	
	// Update is called once per frame
	void Update () {
        // e.g. 1.23 becomes 1.3.
        mValueText.text = (Mathf.CeilToInt(mSlider.value * 10) / 10f).ToString();
	}

    public void OnEnable()
    {
        // Syncing here fires the listener when the value changes; it sets the same factor again.
        mSlider.value = SpeedScript.Instance.mSpeedFactor;
    }
}
