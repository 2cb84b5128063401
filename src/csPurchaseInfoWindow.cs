/*
 * Runs the purchase scene's info panel. After one frame it checks that IAP_Manager reports
 * initialization; if not, it shows the error panel and stops. Otherwise it selects pack 1 and
 * marks products 4 and 5 sold out when their receipts exist. A tab press locks the tabs and asks
 * the display to rotate through ShowStep. When the turn ends, csPurchaseScene calls
 * OnDoneModelShow, which highlights the chosen tab, sets the buy button from its receipt and
 * unlocks the tabs. Buying sends BuyNonConsumable with the product number to IAP_Manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// IAP Manager에서 여러 정보를 받아와서 처리 해 주는 곳.
/// </summary>
public class csPurchaseInfoWindow : MonoBehaviour {

	public Button m_btnBuy;
	public Text m_txtInfo;
	public GameObject m_purchase;

	public GameObject m_errorPanel;

	/// <summary>
	/// -1 means no pack is chosen. OnUserMoveCamera resets it to -1.
	/// </summary>
	int m_selectedPurchaseIndex = -1;

	public Button m_tab1;
	public Button m_tab2;
	public Button m_tab3;
	public Button m_x2;
	public Button m_noAd;

	IEnumerator Start(){
		bool bPromoReady = false;

		// 첫째줄 protration 씬을 건너띄고 바로 들어온 경우 IAP Manager의 인식을 기다려야한다.
		// IAP Manager는 DonDestory 오브젝트이지만 씬 로딩의 지연에 의해 씬이 변한 후 오브젝트 인식이 되기 때문
		// 인식이 될 때까지 기다림.
		yield return null;
		bPromoReady = GameObject.Find ("IAP_Manager").GetComponent <IAPMgr_Title>().IsInitialized ();

		if (!bPromoReady) {
			m_errorPanel.SetActive (true);
			yield break;
		}

		// Starts from the no-selection state before the first tab is shown.
		OnUserMoveCamera ();

		yield return null;

		OnBtn (1);

		yield return null;

		if (GameObject.Find ("IAP_Manager").GetComponent <IAPMgr_Title> ().CheckReceipt (4)) {
			m_x2.interactable = false;
			m_x2.transform.GetComponentInChildren <Text> ().text = "Sold out";
		}

		if (GameObject.Find ("IAP_Manager").GetComponent <IAPMgr_Title> ().CheckReceipt (5)) {
			m_noAd.interactable = false;
			m_noAd.transform.GetComponentInChildren <Text> ().text = "Sold out";
		}
	}

	/// <summary>
	/// 구매용 버튼 3개
	/// </summary>
	/// <param name="btnNum">Btn number.</param>
	public void OnBtn(int btnNum){
		
		m_tab1.interactable = false;
		m_tab2.interactable = false;
		m_tab3.interactable = false;
		m_btnBuy.interactable = false;
		// Tabs stay disabled until OnDoneModelShow re-enables them, so no second ShowStep arrives
		// while the display is turning.
		m_purchase.SendMessage("ShowStep", btnNum, SendMessageOptions.DontRequireReceiver);
	}

	void AllGray(){
		// ColorBlock is a struct, so each button's block is copied, changed and assigned back.
		ColorBlock t = m_tab1.colors;
		t.normalColor = Color.gray;
		m_tab1.colors = t;

		t = m_tab2.colors;
		t.normalColor = Color.gray;
		m_tab2.colors = t;

		t = m_tab3.colors;
		t.normalColor = Color.gray;
		m_tab3.colors = t;
	}

	public void UpdateBuyButton(int btnNum)
	{
		// Products 4 and 5 update only their own buttons and return before reaching the pack buy
		// button.
		if (btnNum == 4) {
			m_x2.interactable = false;
			m_x2.transform.GetComponentInChildren <Text> ().text = "Sold out";
			return;
		}

		if (btnNum == 5) {
			csSingleton <PlayManager>.instance.m_gold += 1000000;
			m_noAd.interactable = false;
			m_noAd.transform.GetComponentInChildren <Text> ().text = "Sold out";
			return;
		}

		// 딱 5종만 한번씩만 구매하도록 한다
		m_btnBuy.interactable = true;

		// 이미 구매 한 경우 버튼을 비활성화
		m_btnBuy.interactable = !TodoCheckBuy (btnNum);

		// The label follows the receipt: bought packs read "Sold out", and others show the price.
		if (!m_btnBuy.interactable) {
			m_btnBuy.transform.GetComponentInChildren <Text> ().text = "Sold out";
		} else {
			m_btnBuy.transform.GetComponentInChildren <Text> ().text = "BUY  0.99$";
		}



	}

	void OnDoneModelShow(int btnNum){
		UpdateBuyButton (btnNum);
		// Stored after the button update, so OnPurchaseBtn buys the pack whose model just finished
		// showing.
		m_selectedPurchaseIndex = btnNum;
		AllGray ();
		// Every tab is grayed first, then only the chosen one is set back to white. A number
		// outside 1 to 3 leaves all tabs gray.
		if (btnNum == 1) {
			m_txtInfo.text = "<color=#ff00ff>[ 3 Units Package : 0.99$ ]</color>";
			ColorBlock t = m_tab1.colors;
			t.normalColor = Color.white;
			m_tab1.colors = t;
		} else if (btnNum == 2) {
			m_txtInfo.text = "<color=#ff00ff>[ 3 Units Package : 0.99$ ]</color>";
			ColorBlock t = m_tab2.colors;
			t.normalColor = Color.white;
			m_tab2.colors = t;

	
		} else if (btnNum == 3) {
			m_txtInfo.text = "<color=#ff00ff>[ 4 Units Package : 0.99$ ]</color>";
			ColorBlock t = m_tab3.colors;
			t.normalColor = Color.white;
			m_tab3.colors = t;


		}
		m_tab1.interactable = true;
		m_tab2.interactable = true;
		m_tab3.interactable = true;
	}

	bool TodoCheckBuy(int product_num){
		return GameObject.Find ("IAP_Manager").GetComponent <IAPMgr_Title> ().CheckReceipt(product_num);
	}

	/// <summary>
	/// 실제 구매 진행 버튼
	/// </summary>
	public void OnPurchaseBtn(int btnIndex = 0){

		print ("상품구매진행 : " + m_selectedPurchaseIndex);
		// Buttons for products 4 and 5 pass their number directly. The pack buy button uses the
		// default 0 and falls through to the stored selection.
		if (btnIndex == 4) {
			GameObject.Find ("IAP_Manager").SendMessage ("BuyNonConsumable", 4, SendMessageOptions.DontRequireReceiver);
			return;
		}

		if (btnIndex == 5) {
			GameObject.Find ("IAP_Manager").SendMessage ("BuyNonConsumable", 5, SendMessageOptions.DontRequireReceiver);
			return;
		}


		GameObject.Find ("IAP_Manager").SendMessage ("BuyNonConsumable", m_selectedPurchaseIndex, SendMessageOptions.DontRequireReceiver);
	}

	public void OnUserMoveCamera(){
		m_selectedPurchaseIndex = -1;
		m_btnBuy.interactable = false;
		m_txtInfo.text = "Select Pack 1~Pack 3";
	}
}
