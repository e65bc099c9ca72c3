/*
 * Builds the free-gift scene from code: a camera, a canvas with its navigation object, five coin
 * gifts in a row, an instruction panel and one logic object. The gifts and the panel are made
 * before SpawnFreeGifts is added so it receives them. The buttons come last because they call
 * methods of that SpawnFreeGifts instance, and DiceButton is then handed back to it as
 * mUnlockCharButton.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// FreeGift: five gift boxes; DiceButton picks one and drops the others one a press, the last
/// drop pays the picked gift's coins.
/// </summary>
static class FreeGiftScene
{
	public static void Create()
	{
		Build.Persistent();
		var cam = Build.Camera("Main Camera", new Vector3(0, 1, -10));
		Build.Add<GetRandomColor>(cam.gameObject);
		var canvas = Build.Canvas();
		var gts = Menu.GoTo(canvas);

		var place = Build.Obj("SpawningPlace");
		var gifts = new List<GameObject>();
		// Gift i gets values[i] as its mValue; these are the same numbers as Prefabs' Coins25 to
		// Coins130 objects.
		int[] values = { 25, 35, 50, 85, 130 };
		for (int i = 0; i < values.Length; i++)
		{
			var g = Build.Obj("Gift" + i, null, true, typeof(Rigidbody));
			// Gifts sit 2.5 units apart and centred on x = 0: i = 0 gives x = -5, i = 2 gives 0
			// and i = 4 gives 5.
			g.transform.position = new Vector3(2.5f * (i - 2), 0, 0);
			Build.Set(g.GetComponent<Rigidbody>(), "useGravity", false, "constraints", RigidbodyConstraints.FreezeAll);
			Build.Add<CoinGift>(g, "mValue", values[i]);
			gifts.Add(g);
		}

		var panel = Build.UI("InstructionPanel", canvas);
		Build.Add<LocalizeFreeGift>(panel, "mInstructionText1", Build.Text("TryYourLuckText", panel),
			"mInstructionText2", Build.Text("AndGetYourPriceText", panel), "mInstructionText3", Build.Text("PressDieText", panel));

		var logic = Build.Obj("FreeGift", null, true, typeof(AudioSource));
		var sfg = Build.Add<SpawnFreeGifts>(logic, "mSpawningPlace", place.transform, "mChars", gifts, "mGoto", gts,
			"mParticleEffect", Prefabs.Particle, "mMoveSpeed", 3f, "mCoinParticles", Build.CoinParticles(),
			"mInstructionPanel", panel, "mTimeDiff", 3 * 3600f, "mAudioSrc", logic, "mUnpaused", Build.Unpaused,
			"mDropSounds", new[] { Build.Asset<AudioClip>("Drop1"), Build.Asset<AudioClip>("Drop2") });
		// PlayButton starts inactive.
		var play = Build.Button("PlayButton", canvas, sfg.GoToDirectPlay);
		play.gameObject.SetActive(false);
		Build.Set(sfg, "mUnlockCharButton", Build.Button("DiceButton", canvas, sfg.RevealOrSink), "mPlayButton", play,
			"mGoBackButton", Build.Button("GoBackButton", canvas, () => gts.GoToScene1(false)));
	}
}
