/*
 * Shows the gachapon cost from Points once at start; later changes to the cost are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGachaponCostText : MonoBehaviour
{
	public Text mText;

	void Start()
	{
		mText.text = Points.Instance.mGachaponCost.ToString();
	}
}
