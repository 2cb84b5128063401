/*
 * Sets up Unity IAP for the title scene with five non-consumable products and applies each
 * purchase to the game. Start registers the product ids and begins initialization, and
 * OnInitialized stores the controller. Only after that do CheckReceipt and BuyNonConsumable act.
 * Products are numbered 1 to 5 in array order: 1-3 unlock unit packages, 4 doubles gold and 5
 * removes ads.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPMgr_Title : csSingleton<IAPMgr_Title>, IStoreListener {

	// Product 1-5: three unit packages, gold x2, no ads.
	string[] m_productIds = {
		"unit_package_1",
		"unit_package_2",
		"unit_package_3",
		"gold_double",
		"no_ads"
	};

	IStoreController m_controller;

	void Start() {
		// A second Start after a successful init does not rebuild the store.
		if(IsInitialized()) {
			return;
		}
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		for(int i = 0; i < m_productIds.Length; i++) {
			builder.AddProduct(m_productIds[i], ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsInitialized() {
		return m_controller != null;
	}

	public bool CheckReceipt(int productNum) {
		// productNum is 1-based, so 1 reads m_productIds[0]; values outside 1-5 index outside the
		// array.
		return IsInitialized() && m_controller.products.WithID(m_productIds[productNum - 1]).hasReceipt;
	}

	public void BuyNonConsumable(int productNum) {
		if(IsInitialized()) {
			m_controller.InitiatePurchase(m_productIds[productNum - 1]);
		} else {
			Debug.Log("BuyNonConsumable FAIL. Not initialized.");
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		m_controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		// IndexOf gives -1 for an unknown id, which becomes 0 here and matches no branch below.
		int productNum = System.Array.IndexOf(m_productIds, args.purchasedProduct.definition.id) + 1;
		if(productNum >= 1 && productNum <= 3) {
			csSingleton<MyUnitManager>.instance.ApplyBuy_UnitPackage(productNum, true);
		} else if(productNum == 4) {
			// The 2 multiplies battle rewards in PlayManager.OnBattleGoldChange.
			csSingleton<PlayManager>.instance.m_gold_purchase_double = 2;
		} else if(productNum == 5) {
			csSingleton<PlayManager>.instance.m_bNoAdUser = true;
		}

		GameObject window = GameObject.Find("PurchaseInfomationWindow");
		if(window != null) {
			// The product number is sent so that an open purchase window can refresh that button.
			window.SendMessage("UpdateBuyButton", productNum, SendMessageOptions.DontRequireReceiver);
		}
		csSingleton<PlayManager>.instance.SaveGameData_Local("gold");
		// Complete tells Unity IAP that the purchase needs no further processing.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
	}
}
