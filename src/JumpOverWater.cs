/*
 * Acts on the player-tagged collider entering this trigger: it increments the swimmer Play Games
 * event when signed in and reports one unit of progress to quest 0.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class JumpOverWater : MonoBehaviour {




	public void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Player")) {
			if (Social.localUser.authenticated) {
				PlayGamesPlatform.Instance.Events.IncrementEvent(
					"EVENT_ID_SWIMMER", 1);
			}

			QuestManager.Instance.mQuests[0].ReportProgress(1);
		}
	}
}
