/*
 * Builds native share sheets with localized text for a death, a new highscore, a friend invite and
 * a gachapon result, and logs an Analytics custom event for each. Death shares attach the player's
 * mDeathScreen, which ShareCamera captures. The gachapon share hides the buttons, copies the share
 * camera's render texture at the end of the frame, and then shows the sheet. mShareing and Update
 * bring the buttons back once the sheet holds image data.
 */
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
using VoxelBusters.NativePlugins;
using UnityEngine.Analytics;
using System.Collections;

public class Share : MonoBehaviour 
{
		public GachaponLogic mGL;
		public GameObject mButtonPanel;
		public GameObject mBack;
		public bool mShareing;

		private ShareSheet _shareSheet;

		public Texture2D mScreenShot;

		public void Update()
		{
				// mShareing is set only by ShareScreenShotGachapon, which creates _shareSheet in
				// the same call, so the sheet exists before this check reads it.
				if (mShareing && (_shareSheet.ImageData != null))
				{
						mShareing = false;
						mButtonPanel.SetActive (true);
						mBack.SetActive (true);
				}
		}

		public void ShareScreenShotUsingShareSheet ()
		{
				var customEventName = "ShareUponDeath";

				var eventData = new Dictionary<string, object>();
				eventData.Add("OnDeath", 1);

				Analytics.CustomEvent(customEventName, eventData);

				// create share sheet
				_shareSheet	= new ShareSheet();
				// The text joins a localized prefix, the current step count and a localized
				// suffix.
				_shareSheet.Text	= SmartLocalization.LanguageManager.Instance.GetTextValue("Share.InThisRoundIMade") + Points.Instance.Steps + SmartLocalization.LanguageManager.Instance.GetTextValue("Share.Hops");
				_shareSheet.AttachImage(CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mDeathScreen);
				// The sheet's popover is anchored at the last touch position.
				NPBinding.UI.SetPopoverPointAtLastTouchPosition();


				NPBinding.Sharing.ShowView(_shareSheet, null);
		}

		public void ShareScreenShotNewHighscoreUsingShareSheet ()
		{
			var customEventName = "ShareUponDeath";

			var eventData = new Dictionary<string, object>();
			eventData.Add("OnDeath", 1);

			Analytics.CustomEvent(customEventName, eventData);

			// create share sheet
			_shareSheet	= new ShareSheet();
			// The localized string is a format pattern that receives the step count as its first
			// argument.
			_shareSheet.Text	= string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Share.NewHighscore"), Points.Instance.Steps);
			_shareSheet.AttachImage(CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mDeathScreen);
			NPBinding.UI.SetPopoverPointAtLastTouchPosition();


			NPBinding.Sharing.ShowView(_shareSheet, null);
		}

		public void InviteShareSheet ()
		{
				var customEventName = "InviteFriend";

				var eventData = new Dictionary<string, object>();
				eventData.Add("Invite", 1);

				Analytics.CustomEvent(customEventName, eventData);

				// create share sheet
				_shareSheet	= new ShareSheet();
				// The invite text uses the personal highscore and attaches no image.
				_shareSheet.Text	= string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Share.InviteShareText"), AnalyticsManager.Instance.mPersonalHighscoreHops);
				NPBinding.UI.SetPopoverPointAtLastTouchPosition();

				NPBinding.Sharing.ShowView(_shareSheet, null);
		}

		public void ShareScreenShotGachapon()
		{
				mShareing = true;
				// The button panel and back control stay hidden until Update sees that the sheet
				// has image data.
				mButtonPanel.SetActive(false);
				mBack.SetActive(false);
				string monsterName;
				// If the name is a key in ConstantStrings.NameDict, the mapped value is looked up
				// as a localization key; otherwise the raw name is shown.
				if(!ConstantStrings.NameDict.TryGetValue(mGL.mPickedChar.GetComponent<PlayerBehaviour>().mName.ToString(), out monsterName))
				{
						monsterName = mGL.mPickedChar.GetComponent<PlayerBehaviour>().mName.ToString();
				}else
						monsterName = SmartLocalization.LanguageManager.Instance.GetTextValue(monsterName);              

				// create share sheet
				_shareSheet	= new ShareSheet();
				_shareSheet.Text	= SmartLocalization.LanguageManager.Instance.GetTextValue("Share.IUnlocked") + monsterName + SmartLocalization.LanguageManager.Instance.GetTextValue("Share.Recently");

				var customEventName = "ShareGachapon";
				var eventData = new Dictionary<string, object>();
				eventData.Add("Gachapon", 1);
				Analytics.CustomEvent(customEventName, eventData);

				// The image is not ready yet, so the coroutine attaches it and shows the sheet
				// after the capture.
				StartCoroutine(TakeScreenShot());
		}

		public IEnumerator TakeScreenShot()
		{
				// Waiting for the end of the frame lets rendering finish before pixels are read.
				yield return new WaitForEndOfFrame();

				var shareCam = FindObjectOfType<ShareCameraWrapper>();
				if (shareCam)
				{
						// ReadPixels copies from the active RenderTexture, so the share camera's
						// target is made active first.
						RenderTexture.active = shareCam.mShareCamera.targetTexture;
						// The screenshot of an earlier share is released before it is replaced.
						if (mScreenShot)
						{
								Destroy(mScreenShot);
						}
						// The texture matches the render texture's size and is filled from its
						// origin; Apply uploads the copied pixels.
						mScreenShot = new Texture2D(shareCam.mShareCamera.targetTexture.width, shareCam.mShareCamera.targetTexture.height);
						mScreenShot.ReadPixels(new Rect(0, 0, shareCam.mShareCamera.targetTexture.width, shareCam.mShareCamera.targetTexture.height),0,0);
						mScreenShot.Apply();
				}

				_shareSheet.AttachImage(mScreenShot);
				NPBinding.UI.SetPopoverPointAtLastTouchPosition();
				NPBinding.Sharing.ShowView(_shareSheet, null);

		}
}
