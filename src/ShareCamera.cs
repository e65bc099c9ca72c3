/*
 * Keeps the share camera level with the active monster on the x axis and fills the score texts
 * each frame. Each time the object is enabled, it waits for the end of the frame and copies the
 * camera's render texture into the player's mDeathScreen. Share attaches that texture to death
 * shares.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShareCamera : MonoBehaviour
{
	public Camera mShareCamera;
	public Text mHops;
	public Text mHighscoreHops;
	public Text mAverageHops;
	public Text mTotalHops;
	private Transform mPlayerTransform;
	// Use this for initialization
	void Start()
	{
		if (CharacterSelect.Instance.mActiveMonsterInstance)
		{
			mPlayerTransform = CharacterSelect.Instance.mActiveMonsterInstance.transform;
		}

		if (mPlayerTransform != null)
		{
			// Only x follows the player; y and z come from this object's transform, not from the
			// camera's.
			mShareCamera.transform.position = new Vector3(mPlayerTransform.position.x, transform.position.y, transform.position.z);
		}
	}

	public void OnEnable()
	{
		// The capture needs only the active monster, not mPlayerTransform, so it still works when
		// OnEnable runs before Start.
		StartCoroutine(TakeScreenShot());
	}

	public IEnumerator TakeScreenShot()
	{
		yield return new WaitForEndOfFrame();

		// FindObjectOfType returns the first ShareCamera it finds, which may not be this one.
		var shareCam = FindObjectOfType<ShareCamera>();
		if (shareCam && CharacterSelect.Instance.mActiveMonsterInstance)
		{			
			var player = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>();

			RenderTexture.active = shareCam.mShareCamera.targetTexture;
			// The screenshot of an earlier death is released before it is replaced.
			if (player.mDeathScreen)
			{
				Destroy(player.mDeathScreen);
			}
			// The new texture matches the render texture's size and takes a full copy of it.
			player.mDeathScreen = new Texture2D(shareCam.mShareCamera.targetTexture.width, shareCam.mShareCamera.targetTexture.height);
			player.mDeathScreen.ReadPixels(new Rect(0, 0, shareCam.mShareCamera.targetTexture.width, shareCam.mShareCamera.targetTexture.height),0,0);
			player.mDeathScreen.Apply();
		}
	}

	void LateUpdate()
	{
		if (mHops)
		{
			mHops.text = Points.Instance.Steps.ToString();
		}

		if (mHighscoreHops)
		{
			mHighscoreHops.text = AnalyticsManager.Instance.mPersonalHighscoreHops.ToString();
		}

		if (mAverageHops)
		{
			mAverageHops.text = AnalyticsManager.Instance.mAverageHops.ToString();
		}

		if (mTotalHops)
		{
			mTotalHops.text = AnalyticsManager.Instance.mTotalHops.ToString();
		}

		// If no monster existed at Start, its transform is picked up here and the camera follows
		// from the next frame.
		if (mPlayerTransform != null)
		{
			mShareCamera.transform.position = new Vector3(mPlayerTransform.position.x, transform.position.y, transform.position.z);
		}
		else if (CharacterSelect.Instance.mActiveMonsterInstance)
		{
			mPlayerTransform = CharacterSelect.Instance.mActiveMonsterInstance.transform;
	
		}
	}
}
