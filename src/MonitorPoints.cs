/*
 * Each frame copies the Points singleton's step and coin counts into two Text fields and shows
 * their icons. When marked in-game, it hides the icons and blanks the texts while the FSM is Dead
 * or Pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorPoints : MonoBehaviour {

	[SerializeField]
	public Image mStepsLabel;
	[SerializeField]
	public Image mCoinsLabel;
	[SerializeField]
	public Text mSteps;
	[SerializeField]
	public Text mCoins;

	public bool mIngame;

	void Start()
	{
		// Falls back to a Text component on this same GameObject when no steps label is assigned.
		if(mSteps == null)
		{
			mSteps = GetComponent<Text>();
		}			
	}

	void Update () 
	{
		if (mIngame && (FSM.Instance.CurrentState == GameState.Dead || FSM.Instance.CurrentState == GameState.Pause))
		{
			mStepsLabel.gameObject.SetActive (false);
			mCoinsLabel.gameObject.SetActive (false);

			mSteps.text = string.Empty;
			mCoins.text = string.Empty;
		}else{
			mStepsLabel.gameObject.SetActive (true);
			mCoinsLabel.gameObject.SetActive (true);

			mSteps.text = Points.Instance.Steps.ToString();
			mCoins.text =  Points.Instance.Coins.ToString();
		}
	}

}
