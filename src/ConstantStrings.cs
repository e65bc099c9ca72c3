/*
 * Collects the text keys the game passes around as named members, so UI, sharing, notification and
 * character code can name a key by member instead of retyping the literal. Most values are dotted
 * keys such as "Endscreen.Highscore". EndscreenScript passes that same literal to
 * LanguageManager.Instance.GetTextValue, so each such value must match an entry in the
 * localization data exactly, case included. The upper members are const and the lower block is
 * static string, and all are read through the class name because the class is static.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ConstantStrings
{
		public const string yes = "yes";
		public const string no = "no";

		// Text for the gachapon
		public const string freeGiftinstruction1 = "FreeGift.TryYourLuck";
		/// <summary>
		/// Free gift and gachapon keep separate key sets even where the wording part matches, such
		/// as TryYourLuck and PressDie, so the text on each screen can be translated on its own.
		/// </summary>
		public const string freeGiftinstruction2 = "FreeGift.AndGetYourPrice";
		public const string freeGiftinstruction3 = "FreeGift.PressDie";

		public const string togo = "Gachapon.ToGo";
		public const string instruction1 = "Gachapon.TryYourLuck";
		public const string instruction2 = "Gachapon.Spend";
		public const string instruction3 = "Gachapon.AndGetOneCharacter";
		public const string instruction4 = "Gachapon.PressDie";

		// Texts in EndScreen
		public const string closeprompt = "Text.CloseBopNHop";
		/// <summary>
		/// Keys in this block use the Text. prefix even though they are grouped under the
		/// endscreen, while the two endscreen highscore keys further down use the Endscreen.
		/// prefix.
		/// </summary>
		public const string credits = "Text.Credits";
		public const string GetCoins = "Text.GetCoins";
		public const string AdHint = "Text.AdHint";
		public const string Language = "Text.Language";
		public const string Music = "Text.Music";
		public const string Notifications = "Text.Notifications";
		public const string Total = "Text.Total";
		public const string Tutorial = "Text.Tutorial";
		public const string UnlockCharacter = "Text.UnlockCharacter";
		public const string GetFreeGift = "Text.GetFreeGift";
		/// <summary>
		/// HighscorePanel and HighscorePanel2 are two separate keys, so each needs its own entry in
		/// every language.
		/// </summary>
		public const string HighscorePanel = "Text.Highscore";
		public const string HighscorePanel2 = "Text.Highscore2";

		/// <summary>
		/// Tutorial keys; Tutorial.Explanation sits with the static members further down.
		/// </summary>
		public const string Bounce = "Tutorial.Bounce";
		public const string LessFarJump = "Tutorial.LessFarJump";
		public const string MoreFarJump = "Tutorial.MoreFarJump";
		public const string NormalJump = "Tutorial.NormalJump";
		public const string Tap = "Tutorial.Tap";

		public const string Revive = "Text.Revive";
		public const string WatchVideo = "Text.WatchVideo";

		// Others
		public const string Coins = "Coins";
		/// <summary>
		/// The video errors put a colon after Error instead of a dot, so they belong to no dotted
		/// key group.
		/// </summary>
		public const string VideoCancelled = "Error:VideoCancelled";
		public const string VideoCanNotBeShown = "Error:VideoCanNotBeShown";
		/// <summary>
		/// From LoggedOut to OFF, and in several later members, the value is the bare member name
		/// with no prefix.
		/// </summary>
		public const string LoggedOut = "LoggedOut";
		public const string LoginFailed = "LoginFailed";
		public const string NotLoggedIn = "NotLoggedIn";
		public const string NotYetImplemented = "NotYetImplemented";
		public const string ON = "ON";
		public const string OFF = "OFF";

		/// <summary>
		/// Share. keys for sharing texts; Share.Invite and Share.InviteShareText are separate
		/// entries.
		/// </summary>
		public const string Hops = "Share.Hops";
		public const string InThisRoundIMade = "Share.InThisRoundIMade";
		public const string IUnlocked = "Share.IUnlocked";
		public const string Recently = "Share.Recently";
		public const string NewHighscore = "Share.NewHighscore";
		public const string Invite = "Share.Invite";
		public const string YouLike = "Share.YouLike";
		public const string InviteShareText = "Share.InviteShareText";

		public const string SuccessfullyLoggedIn = "SuccessfullyLoggedIn";

		public const string Unlocked = "Unlocked";
		public const string VideoNotReady = "VideoNotReady";

		public const string YouEarned = "YouEarned";
		public const string YouUnlocked = "YouUnlocked";
		public const string TryOut = "TryOut";
		/// <summary>
		/// Notification keys come in text and title pairs: FreeGiftText goes with FreeGiftTitle,
		/// and QuestTime goes with QuestTimeTitle.
		/// </summary>
		public const string FreeGiftText = "Notification.FreeGiftText";
		public const string FreeGiftTitle = "Notification.FreeGiftTitle";
		public const string QuestTime = "Notification.QuestTime";
		public const string QuestTimeTitle = "Notification.QuestTimeTitle";
		/// <summary>
		/// This literal is the one EndscreenScript.ShowEndscreen passes to GetTextValue. Its
		/// localized value is used as a string.Format pattern filled with one argument, the hops
		/// still missing to beat the highscore, so a translation may reference only {0}.
		/// </summary>
		public const string EndscreenHighscore = "Endscreen.Highscore";
		/// <summary>
		/// This key is shown as is, without formatting, when the round met or beat the highscore.
		/// </summary>
		public const string EndscreenNewHighscore = "Endscreen.NewHighscore";

		// MonsterNames
		public static Dictionary<string, string> NameDict;
		/// <summary>
		/// Character keys share the Character. prefix. The const ones run alphabetically from Bear
		/// to Zombie, and more characters follow as static fields below.
		/// </summary>
		public const string Bear = "Character.Bear";
		public const string Builder = "Character.Builder";
		public const string Cat = "Character.Cat";
		public const string Crocodile = "Character.Crocodile";
		public const string CutieCube = "Character.CutieCube";
		public const string Dog = "Character.Dog";
		public const string Donkey = "Character.Donkey";
		public const string Elephant = "Character.Elephant";
		public const string Fakir = "Character.Fakir";
		public const string FakirSnake = "Character.FakirSnake";
		public const string Hedgehog = "Character.Hedgehog";
		public const string Horse = "Character.Horse";
		public const string InternA = "Character.InternA";
		public const string InternB = "Character.InternB";
		public const string InternC = "Character.InternC";
		public const string JackInTheBox = "Character.JackInTheBox";
		public const string Kangaroo = "Character.Kangaroo";
		public const string Lama = "Character.Lama";
		public const string Monkey = "Character.Monkey";
		public const string Pandabear = "Character.Pandabear";
		public const string Penguin = "Character.Penguin";
		public const string PinkElephant = "Character.PinkElephant";
		public const string Polarbear = "Character.Polarbear";
		public const string Questionmark = "Character.Questionmark";
		public const string Rabbit = "Character.Rabbit";
		public const string Roboter = "Character.Roboter";
		public const string TRex = "Character.TRex";
		public const string Unicorn = "Character.Unicorn";
		public const string Zombie = "Character.Zombie";
		
		//Characters from Dialogs
		public static string CoinsReceived = "FreeGift.CoinsReceived";
		/// <summary>
		/// Like CoinsReceived just above, the members from here on are static fields, not const.
		/// They are read at run time, can be reassigned, and cannot serve as switch case labels or
		/// attribute arguments, which the const keys above can.
		/// </summary>
		public static string TutExplanation = "Tutorial.Explanation";
		public static string Random = "Character.Random";
		public static string Giraffe = "Character.Giraffe";
		public static string Lion = "Character.Lion";
		public static string Zebra = "Character.Zebra";
		public static string Ball = "Character.Ball";
		public static string Coffee = "Character.Coffee";
		public static string Goldfish = "Character.Goldfish";
		public static string Toilette = "Character.Toilette";
		public static string Chicken = "Character.Chicken";
		public static string Fox = "Character.Fox";
		public static string Hamster = "Character.Hamster";
		public static string Mouse = "Character.Mouse";
		public static string Snail = "Character.Snail";
		/// <summary>
		/// ElCubo, IlCubo and LeCube are three separate keys, each needing its own translation
		/// entry.
		/// </summary>
		public static string ElCubo = "Character.ElCubo";
		public static string IlCubo = "Character.IlCubo";
		public static string LeCube = "Character.LeCube";
		/// <summary>
		/// Each Super character has its own key, distinct from the plain Chicken, Fox, Hamster,
		/// Mouse and Snail keys above.
		/// </summary>
		public static string SuperChicken = "Character.SuperChicken";
		public static string SuperFox = "Character.SuperFox";
		public static string SuperHamster = "Character.SuperHamster";
		public static string SuperMouse = "Character.SuperMouse";
		public static string SuperSnail = "Character.SuperSnail";
		/// <summary>
		/// NoInternetConnection and StageUp carry no prefix, like the bare keys above.
		/// </summary>
		public static string NoInternetConnection = "NoInternetConnection";
		public static string StageUp = "StageUp";
}
