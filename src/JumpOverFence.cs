/*
 * Acts on the player-tagged collider entering this trigger: it increments the fence-jumper Play
 * Games event when signed in and reports one unit of progress to quest 6.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class JumpOverFence : MonoBehaviour {




	public void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Player")) {
			if (Social.localUser.authenticated) {
				PlayGamesPlatform.Instance.Events.IncrementEvent(
					"EVENT_ID_FENCE_JUMPER", 1);
			}

			QuestManager.Instance.mQuests[6].ReportProgress(1);
		}
	}
}
