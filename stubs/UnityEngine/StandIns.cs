// Stand-in for the Unity engine: resets the state of the stand-ins outside the core (for Engine.Reset).
namespace UnityEngine
{
	internal static class StandIns
	{
		/// <summary>Key changes, touches, GUI presses, bodies and gravity, screen, ad answers, social platform, active render texture.</summary>
		internal static void Reset()
		{
			Input.EndFrame();
			GUI.EndFrame();
			Rigidbody.Reset();
			Screen.Reset();
			Advertisements.Advertisement.Reset();
			Social.Active = new SocialPlatforms.Local();
			RenderTexture.active = null;
			GooglePlayGames.PlayGamesPlatform.Reset();
			UTNotifications.Manager.Reset();
			Purchasing.StandardPurchasingModule.Reset();
		}
	}
}
