using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop: NextButton/PrevButton browse the characters (a still copy at MonsterPlace), the list
/// shows each one's name and whether it is owned, PlayOrBuyButton plays an owned or hidden one and
/// buys the others, CharsOwnedText counts the owned ones.
/// </summary>
static class ShopScene
{
	static GameObject sEntry;

	public static void Create()
	{
		Build.Persistent();
		var cam = Build.Camera("Main Camera", new Vector3(0, 1, -10));
		Build.Add<GetRandomColor>(cam.gameObject);
		var canvas = Build.Canvas();
		var gts = Menu.GoTo(canvas);
		Build.Button("GoBackButton", canvas, () => gts.GoToScene1(false));
		Menu.TestPlayerPlace();

		if (!sEntry)
			using (Engine.Prefabs())
				sEntry = Build.Text("CharacterEntry", null).gameObject;
		var list = Build.UI("CharacterList", canvas);
		var shop = Build.Obj("Shop");
		Build.Add<CharacterPopulator>(list, "mEntryPrefab", sEntry, "mContent", list.transform);
		Build.Add<Purchaser>(shop);
		var gui = Build.Add<SelectMonsterGUI>(shop, "mPlace", Build.Obj("MonsterPlace"));
		var pob = Build.Add<PlayOrBuyScript>(shop, "mGoto", gts, "mLogo", Menu.Logo(canvas), "mCharsOwnedDisplay", Build.Text("CharsOwnedText", canvas));
		Build.Button("PrevButton", canvas, gui.PrevMonster);
		Build.Button("NextButton", canvas, gui.NextMonster);
		Build.Button("PlayOrBuyButton", canvas, pob.PlayOrBuy);
		Menu.UnlockedCharacterPanel(canvas, gts);
	}
}

/// <summary>Parts that several menu scenes hold.</summary>
static class Menu
{
	/// <summary>The loading logo (hidden) that GoToScript shows while Scene1 loads.</summary>
	public static Image Logo(GameObject canvas)
	{
		var logo = canvas.transform.Find("Logo");
		if (logo) return logo.GetComponent<Image>();
		var img = Build.Image("Logo", canvas);
		img.enabled = false;
		return img;
	}

	/// <summary>GoToScript with GoBack (back key: close the open dialog, else back to Scene1).</summary>
	public static GoToScript GoTo(GameObject canvas)
	{
		var go = Build.Obj("GoTo");
		var gts = Build.Add<GoToScript>(go, "mLogo", Logo(canvas));
		Build.Add<GoBack>(go, "mGTS", gts);
		return gts;
	}

	public static GameObject Hidden(Button b)
	{
		b.gameObject.SetActive(false);
		return b.gameObject;
	}

	/// <summary>Where an unlocked QuestionMark character is shown spinning.</summary>
	public static void TestPlayerPlace()
	{
		Build.Obj("TestPlayerSpawnPlace").tag = "TestPlayerSpawnPlaceEmpty";
	}

	/// <summary>The panel that tells of the QuestionMark unlock, with PlayUnlockedButton.</summary>
	public static void UnlockedCharacterPanel(GameObject canvas, GoToScript gts)
	{
		var panel = Build.UI("UnlockedCharacterPanel", canvas, false);
		Build.Text("UnlockedCharacterText", panel);
		var p = Build.Add<PlayUnlockedChar>(panel, "mGoto", gts);
		Build.Button("PlayUnlockedButton", panel, p.PlayWithUnlockedChar);
	}
}
