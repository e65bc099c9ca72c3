using SmartLocalization;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells characters through the app store, one non-consumable product per character, id = the
/// name in lower case. A character is unlocked only when the store completes its purchase.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {

	// Stays null while the store can't be reached.
	private IStoreController mStoreController;

	void Start()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (CharacterNames name in System.Enum.GetValues(typeof(CharacterNames)))
		{
			builder.AddProduct(ProductId(name), ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	static string ProductId(CharacterNames name)
	{
		return name.ToString().ToLower();
	}

	static string NoConnectionText()
	{
		return LanguageManager.Instance.GetTextValue(ConstantStrings.NoInternetConnection);
	}

	public void BuyCharacter(CharacterNames name)
	{
		if (mStoreController == null)
		{
			ToastMsg.ShowToastMsg(NoConnectionText(), 2000);
		}
		else
		{
			mStoreController.InitiatePurchase(ProductId(name));
		}
	}

	public string GetPriceString(CharacterNames name)
	{
		if (mStoreController == null)
		{
			return NoConnectionText();
		}
		return mStoreController.products.WithID(ProductId(name)).metadata.localizedPriceString;
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		mStoreController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// No controller: prices and purchases answer with the no-connection text.
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		GameObject[] characters = CharacterSelect.Instance.mCharactersAvailable;
		for (int i = 0; i < characters.Length; i++)
		{
			PlayerBehaviour player = characters[i].GetComponent<PlayerBehaviour>();
			if (ProductId(player.mName) == e.purchasedProduct.definition.id)
			{
				player.mUnlocked = true;
				PlayerPrefs.SetInt(player.mName + "Unlocked", 1);
				PlayerPrefs.Save();
				CharacterSelect.Instance.mUnlockedCharIndex = i;
			}
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("PurchaseFailed") + reason, 2000);
	}
}
