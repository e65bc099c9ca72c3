using UnityEngine;

/// <summary>
/// Moves the camera along x at mSpeed times the speed factor while playing.
/// </summary>
public class CameraMovement : MonoBehaviour {

	public float mSpeed;
	private float mCamMovementSpeed;

	void Start()
	{
		SetCamMovementSpeed();
	}

	public void SetCamMovementSpeed()
	{
		mCamMovementSpeed = mSpeed * SpeedScript.Instance.mSpeedFactor;
	}

	void Update()
	{
		if (FSM.Instance.CurrentState == GameState.Playing)
		{
			transform.position += new Vector3(mCamMovementSpeed * Time.deltaTime, 0, 0);
		}
	}
}
