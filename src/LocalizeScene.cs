/*
 * Sets the SmartLocalization language from the "SelectedLanguage" player preference, or "en" when
 * none is stored, and fills the scene's serialized Text labels with strings for that language. It
 * also builds a shared map from character enum names to localization key strings. SetLanguage is
 * public, so it can run again to relabel the scene. Its unlock-character label also reads the coin
 * balance and gachapon cost from the Points singleton, and it ends by asking QuestManager to
 * refresh its own texts. SetCharacterNames fills the static ConstantStrings.NameDict only once,
 * from the prefabs listed in CharacterSelect.
 */
using UnityEngine;
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine.UI;

public class LocalizeScene : MonoBehaviour {

	[SerializeField]
	public Text mClosePrompt;
	[SerializeField]
	public Text mCredits;

	[SerializeField]
	public Text mTotal;
	[SerializeField]
	public Text mEndscreenHighscore;

	[SerializeField]
	[Header("Options")]
	public Text mLanguage;
	[SerializeField]
	public Text mMusic;
	[SerializeField]
	public Text mNotification;
	[SerializeField]
	public Text mTutorial;

	[SerializeField]
	[Header("Banner")]
	public Text mGetCoins;
	[SerializeField]
	public Text mUnlockCharacter;
	[SerializeField]
	public Text mGetGift;
	/// <summary>
	/// Receives the localized hint text; the yes and no labels below are built from the shorter
	/// "yes" and "no" keys.
	/// </summary>
	[SerializeField]
	public Text mAdHint;
	[SerializeField]
	public Text mAdHintYes;
	[SerializeField]
	public Text mAdHintNo;
	/// <summary>
	/// SetLanguage appends a "?" to this label, and the yes and no buttons below end in "!".
	/// </summary>
	[SerializeField]
	public Text mRevive;
	[SerializeField]
	public Text mReviveYes;
	[SerializeField]
	public Text mReviveNo;

	[SerializeField]
	[Header("Tutorial")]
	public Text mTutBounce;
	[SerializeField]
	public Text mTutlessFarJump;
	[SerializeField]
	public Text mTutmoreFarJump;
	[SerializeField]
	public Text mTutNormalJump;
	/// <summary>
	/// This label and mTutTapLeft both get the same "Tutorial.Tap" string, so they always show
	/// identical text.
	/// </summary>
	[SerializeField]
	public Text mTutTapRight;
	[SerializeField]
	public Text mTutTapLeft;
	[SerializeField]
	public Text mTutExplanation;

	[SerializeField]
	[Header("Highscore")]
	public Text mHighscorePanelText;
	[SerializeField]
	public Text mHighscorePanel2Text;

	[SerializeField]
	[Header("Invite")]
	public Text mInvitePanelText;
	[SerializeField]
	public Text mInvitePanel2Text;

	/// <summary>
	/// ChangeLanguage has to come before SetLanguage because GetTextValue reads from whichever
	/// language is active when it is called.
	/// </summary>
	void Start () {

		LanguageManager.Instance.ChangeLanguage (PlayerPrefs.GetString ("SelectedLanguage", "en"));

		SetLanguage ();
		SetCharacterNames ();
	}

	/// <summary>
	/// Each label gets GetTextValue for its key in the current language. If any referenced Text is
	/// unassigned, the line for it throws NullReferenceException, and the labels after it and the
	/// QuestManager refresh are skipped.
	/// </summary>
	public void SetLanguage()
    {
		mClosePrompt.text = LanguageManager.Instance.GetTextValue("Text.CloseBopNHop");
		mCredits.text = LanguageManager.Instance.GetTextValue("Text.Credits");
		mGetCoins.text = LanguageManager.Instance.GetTextValue("Text.GetCoins");

		mAdHint.text = LanguageManager.Instance.GetTextValue("Text.AdHint");
		// Unlike most keys here, "yes" and "no" have no "Text." prefix. The value is uppercased
		// with the current culture's rules and gets "!" appended.
		mAdHintYes.text = LanguageManager.Instance.GetTextValue("yes").ToUpper() + "!";
		mAdHintNo.text = LanguageManager.Instance.GetTextValue("no").ToUpper() + "!";

		mRevive.text = LanguageManager.Instance.GetTextValue("Text.Revive") + "?";
		// The revive confirm button shows the uppercased "Text.WatchVideo" string rather than
		// "yes", while the decline button reuses the same "no" text as the ad hint.
		mReviveYes.text = LanguageManager.Instance.GetTextValue("Text.WatchVideo").ToUpper() + "!";
		mReviveNo.text = LanguageManager.Instance.GetTextValue("no").ToUpper() + "!";

		mLanguage.text = LanguageManager.Instance.GetTextValue("Text.Language");
		mMusic.text = LanguageManager.Instance.GetTextValue("Text.Music");
		mNotification.text = LanguageManager.Instance.GetTextValue("Text.Notifications");
		mTotal.text = LanguageManager.Instance.GetTextValue("Text.Total");
		mTutorial.text = LanguageManager.Instance.GetTextValue("Text.Tutorial");

		// The choice is made from the coin balance at call time, so the label does not follow
		// later coin changes until SetLanguage runs again. For example, with 30 coins and a cost
		// of 100 the else branch shows the "Gachapon.ToGo" text followed by 70. With exactly 100
		// coins the first branch wins because the test is >=.
		if (Points.Instance.Coins >= Points.Instance.mGachaponCost)
        {
			mUnlockCharacter.text = LanguageManager.Instance.GetTextValue("Text.UnlockCharacter");
        }
		else
        {
			// Here coins are below the cost, so Mathf.Abs turns the negative difference into the
			// amount still missing.
			mUnlockCharacter.text = LanguageManager.Instance.GetTextValue("Gachapon.ToGo") + Mathf.Abs(Points.Instance.Coins - Points.Instance.mGachaponCost).ToString();
        }

		mGetGift.text = LanguageManager.Instance.GetTextValue("Text.GetFreeGift");

		mTutBounce.text = LanguageManager.Instance.GetTextValue("Tutorial.Bounce");
		mTutlessFarJump.text = LanguageManager.Instance.GetTextValue("Tutorial.LessFarJump");
		mTutmoreFarJump.text = LanguageManager.Instance.GetTextValue("Tutorial.MoreFarJump");
		mTutNormalJump.text = LanguageManager.Instance.GetTextValue("Tutorial.NormalJump");
		mTutTapRight.text = LanguageManager.Instance.GetTextValue("Tutorial.Tap");
		mTutTapLeft.text = LanguageManager.Instance.GetTextValue("Tutorial.Tap");
		// This key comes from a ConstantStrings member rather than an inline literal like its
		// neighbours.
		mTutExplanation.text = LanguageManager.Instance.GetTextValue(ConstantStrings.TutExplanation);

		mHighscorePanelText.text = LanguageManager.Instance.GetTextValue("Text.Highscore");
		mHighscorePanel2Text.text = LanguageManager.Instance.GetTextValue("Text.Highscore2");

		mEndscreenHighscore.text = LanguageManager.Instance.GetTextValue("Endscreen.Highscore");

		// QuestManager needs to refresh its text values :)
		QuestManager.Instance.RefreshTextValues ();
	}

	/// <summary>
	/// Maps the ToString of each available character's mName, such as "Kangaroo", to a key string
	/// such as "Character.Kangaroo". Because the map is static and only built while it is null,
	/// later calls, including ones from a reloaded scene, leave it as it is.
	/// </summary>
	public void SetCharacterNames()
	{
		if(ConstantStrings.NameDict == null)
		{
			ConstantStrings.NameDict = new Dictionary<string, string>();

			// Every entry in mCharactersAvailable needs a PlayerBehaviour component; otherwise
			// player is null and reading player.mName throws inside the try.
			for (int i = 0; i < CharacterSelect.Instance.mCharactersAvailable.Length; i++)
			{
				PlayerBehaviour player = CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>();

				// Dictionary.Add throws ArgumentException when two prefabs share the same mName.
				// The catch logs and rethrows, which ends the loop with NameDict non-null but only
				// partly filled, so no later call refills it.
				try
				{
						// Rocksolid, FootballPlayer, Burger, Slinky and Snowman only break, as
						// does any enum value with no case, so they get no entry. Reading them
						// with the dictionary indexer throws KeyNotFoundException.
						switch (player.mName)
						{
							case CharacterNames.Kangaroo:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Kangaroo");
								break;
							case CharacterNames.Unicorn:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Unicorn");
								break;
							case CharacterNames.Builder:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Builder");
								break;
							case CharacterNames.Crocodile:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Crocodile");
								break;
							case CharacterNames.Random:
								// Several characters, from Random on, take their key from a
								// ConstantStrings member instead of a "Character." literal.
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Random);
								break;
							case CharacterNames.Rocksolid:
								break;
							case CharacterNames.CutieCube:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.CutieCube");
								break;
							case CharacterNames.Zombie:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Zombie");
								break;
							case CharacterNames.Dog:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Dog");
								break;
							case CharacterNames.FootballPlayer:
								break;
							case CharacterNames.Coffee:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Coffee);
								break;
							case CharacterNames.Fakir:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Fakir");
								break;
							case CharacterNames.InternA:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.InternA");
								break;
							case CharacterNames.InternB:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.InternB");
								break;
							case CharacterNames.InternC:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.InternC");
								break;
							case CharacterNames.JackInTheBox:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.JackInTheBox");
								break;
							case CharacterNames.QuestionMark:
								// Some keys are spelled differently from the enum name:
								// QuestionMark maps to "Character.Questionmark", Panda to
								// "Character.Pandabear", ElephantPink to "Character.PinkElephant"
								// and T_Rex to "Character.TRex".
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Questionmark");
								break;
							case CharacterNames.Rabbit:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Rabbit");
								break;
							case CharacterNames.Roboter:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Roboter");
								break;
							case CharacterNames.Donkey:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Donkey");
								break;
							case CharacterNames.Monkey:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Monkey");
								break;
							case CharacterNames.FakirSnake:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.FakirSnake");
								break;
							case CharacterNames.Panda:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Pandabear");
								break;
							case CharacterNames.Giraffe:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Giraffe);
								break;
							case CharacterNames.Horse:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Horse");
								break;
							case CharacterNames.Cat:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Cat");
								break;
							case CharacterNames.ElephantPink:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.PinkElephant");
								break;
							case CharacterNames.Bear:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Bear");
								break;
							case CharacterNames.Zebra:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Zebra);
								break;
							case CharacterNames.Penguin:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Penguin");
								break;
							case CharacterNames.Elephant:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Elephant");
								break;
							case CharacterNames.Ball:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Ball);
								break;
							case CharacterNames.Burger:
								break;
							case CharacterNames.Goldfishbowl:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Goldfish);
								break;
							case CharacterNames.Hedgehog:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Hedgehog");
								break;
							case CharacterNames.Lama:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Lama");
								break;
							case CharacterNames.Lion:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Lion);
								break;
							case CharacterNames.Polarbear:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.Polarbear");
								break;
							case CharacterNames.Slinky:
								break;
							case CharacterNames.Snowman:
								break;
							case CharacterNames.T_Rex:
								ConstantStrings.NameDict.Add (player.mName.ToString (), "Character.TRex");
								break;
							case CharacterNames.Toilett:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Toilette);
								break;
							case CharacterNames.Chicken:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Chicken);
								break;
							case CharacterNames.Fox:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Fox);
								break;
							case CharacterNames.Hamster:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Hamster);
								break;
							case CharacterNames.Mouse:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Mouse);
								break;
							case CharacterNames.Snail:
								ConstantStrings.NameDict.Add (player.mName.ToString (), ConstantStrings.Snail);
								break;
							case CharacterNames.ElCubo:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.ElCubo);
								break;
							case CharacterNames.IlCubo:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.IlCubo);
								break;
							case CharacterNames.LeCube:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.LeCube);
								break;
							case CharacterNames.SuperChicken:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.SuperChicken);
								break;
							case CharacterNames.SuperFox:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.SuperFox);
								break;
							case CharacterNames.SuperHamster:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.SuperHamster);
								break;
							case CharacterNames.SuperMouse:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.SuperMouse);
								break;
							case CharacterNames.SuperSnail:
								ConstantStrings.NameDict.Add (player.mName.ToString(), ConstantStrings.SuperSnail);
								break;
						}
				} 
				catch (System.Exception ex)
				{
						// A bare throw rethrows the same exception with its stack trace intact
						// after Unity has logged it.
						Debug.LogException(ex);
						throw;
				}
			}
		}
	}
}
