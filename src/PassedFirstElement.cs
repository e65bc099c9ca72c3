/*
 * When a collider tagged "Player" enters this trigger and the local user is signed in, reports
 * full progress on a Play Games achievement.
 */
using UnityEngine;
using GooglePlayGames;

public class PassedFirstElement : MonoBehaviour {

	public void OnTriggerEnter(Collider other){

		if (other.tag.Equals("Player")) 
		{
			if (Social.localUser.authenticated) 
			{
				PlayGamesPlatform.Instance.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, delegate (bool success) {
				});
			}
		}	
	}
}
