/*
 * Drives the battle preparation scene. On start it makes sure the shared singletons and tables are
 * loaded, applies purchase receipts when the IAPManager-tagged object reports it is initialized,
 * builds a selection button per owned unit, places the stage's enemies on the man-side slots and
 * restores the last chosen player units. Player units enter the woman-side slots through
 * TrySelectCharacter and leave through TryUnselectCharacter, and the start button is enabled when
 * a placement leaves three slots occupied. OnStartButton copies slot indexes into PlayManager,
 * drops scene references, collects memory and asks Panel_SceneChange to load the stage's scene.
 * The back and purchase buttons use the same scene-change object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csPrepareStart : MonoBehaviour {
	

	public Text m_stageName;
	public Transform m_manPosMgr;
	public Transform m_womanPosMgr;

	public Transform m_grid;
	public RectTransform m_viewport;

	public csPositionSlot[] m_manPos;
	public csPositionSlot[] m_womanPos;

	public Button m_startBtn;

	public GameObject m_purchasePanel;

	public IAPMgr_Title m_iap;

	public GameObject m_readyPanel;

	public GameObject m_noIapInfo;

	public csReady_TutorialManager m_tutoManager;

	// 씬을 따로 관리하기 위하여
	public int 씬실행용_스테이지번호 = 1;

	/// <summary>
	/// Both branches run the same setup. The initialized branch also applies receipts 1 to 5 and
	/// hides the no-IAP notice, while the other branch shows it.
	/// </summary>
	void Start(){
		// IAP 매니저의 IAP 인식을 기다렸다가 끝나면 실행한다.
		// 왜냐면 타이틀 씬을 지나서 들어 올 수도 있고 개발자가 이 씬을 바로 실행 할 수도 있기 때문이다.
		bool bIAPInit;
		if (GameObject.FindGameObjectWithTag ("IAPManager")) {
			bIAPInit = GameObject.FindGameObjectWithTag ("IAPManager").GetComponent <IAPMgr_Title>().IsInitialized ();
		} else {
			bIAPInit = false;
		}
		print ("Start ready scene (from iap)" + bIAPInit);

		// The fade coroutine runs over the following frames, alongside the rest of the setup.
		StartCoroutine (FadeoutPanel ());

		if (bIAPInit) {
			m_noIapInfo.SetActive (false);
			m_iap = GameObject.FindGameObjectWithTag ("IAPManager").GetComponent <IAPMgr_Title> ();
			// StartCheck must run before the Make calls, because they read the tables and the
			// selected stage index that it may load.
			StartCheck ();
			m_startBtn.interactable = false;

			// 유닛 5종 언락 리스트를 플레이어 유닛 리스트에 의하여 활성화/비활성화 시켜 줍니다.
			csSingleton <MyUnitManager>.instance.ApplyBuy_UnitPackage (1, m_iap.CheckReceipt (1));
			csSingleton <MyUnitManager>.instance.ApplyBuy_UnitPackage (2, m_iap.CheckReceipt (2));
			csSingleton <MyUnitManager>.instance.ApplyBuy_UnitPackage (3, m_iap.CheckReceipt (3));

			// 게임 결과 2배 적용 여부
			if (m_iap.CheckReceipt (4)) {
				csSingleton <PlayManager>.instance.m_gold_purchase_double = 2;
			} else {
				csSingleton <PlayManager>.instance.m_gold_purchase_double = 1;
			}

			// Both flags are written on every start, so a missing receipt overwrites an earlier
			// value.
			if (m_iap.CheckReceipt (5)) {
				csSingleton <PlayManager>.instance.m_bNoAdUser = true;
			} else {
				csSingleton <PlayManager>.instance.m_bNoAdUser = false;
			}

			MakeBottomButtons ();
			MakeEnemyCharacters ();
			MakeUsedWomanSlots ();
			csSingleton<PlayManager>.instance.OnTotalGoldChange (0);
		} else {
			StartCheck();
			m_startBtn.interactable = false;
			MakeBottomButtons ();
			MakeEnemyCharacters ();
			MakeUsedWomanSlots ();
			csSingleton<PlayManager>.instance.OnTotalGoldChange (0);
			m_noIapInfo.SetActive (true);
		}

		// The tutorial starts whenever the WvsM_ReadyTuto key is absent from PlayerPrefs.
		// OnClearTuto deletes that key.
		if (PlayerPrefs.HasKey ("WvsM_ReadyTuto")) {

		} else {
			m_tutoManager.OnTutorialStart ();
		}
	}

	public void OnClearTuto(){
		print ("delete");
		PlayerPrefs.DeleteKey ("WvsM_ReadyTuto");
	}

	void StartCheck(){
		// 싱글톤을 초기화 시켜 주는 곳.
		// 타이틀 씬이 아닌 다른 씬에서 시작하는 경우에 대한 액션
		if (!csSingleton<PlayManager>.instance.m_binstanceAwaken) {
			csSingleton<PlayManager>.instance.m_binstanceAwaken = true;
			csSingleton<TableManager>.instance.LoadTable_StageInfo ();		// 스테이지 테이블을 읽는다.
			csSingleton<TableManager>.instance.LoadTable_Synastry ();		// 시너지 테이블을 읽는다.
			csSingleton<TableManager>.instance.LoadTable_UnitTable ();		// 유닛 테이블을 읽는다.
			csSingleton<MyUnitManager>.instance.InitUnitManager ();			// 유닛 매니져의 초기화
			csSingleton<PlayManager>.instance.LoadGameData_Local ("gold");	// 로컬에 저장된 골드 데이터를 갱신해 줍니다.
			csSingleton<PlayManager>.instance.OnTotalGoldChange (0);		// 그리고 골드 텍스트를 보여준다.
			// The inspector stage number replaces the selected stage only on this first-time
			// initialization path.
			csSingleton<PlayManager>.instance.m_selectedStageIndex = 씬실행용_스테이지번호;
		}

		// 환경 설정을 시각적으로 보여준다.
		m_stageName.text = "Battle #" + csSingleton<PlayManager>.instance.m_selectedStageIndex.ToString ();
	}

	void MakeBottomButtons()
	{
		int inNum = 0;
		for (int i = 0; i < csSingleton<MyUnitManager>.instance.m_haveUnitIndex.Length; i++) 
		{
			// Entries holding -999 are empty and get no button. Each other entry gets a button
			// given its prefab name and unit index.
			if (csSingleton<MyUnitManager>.instance.m_haveUnitIndex[i].unitIndex != -999) 
			{

				int unitIndex = csSingleton<MyUnitManager>.instance.m_haveUnitIndex [i].unitIndex;
				string charName = csSingleton<TableManager>.instance.m_unitTable.Find_index (unitIndex.ToString ()).prefabName;
				
				GameObject btn_clone = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/Button_Character"));
				btn_clone.transform.SetParent (m_grid);
				btn_clone.transform.localScale = Vector3.one;
				btn_clone.GetComponent <csButtonSelectCharacter> ().InitSelectCharacterButton (charName, unitIndex);
	
				inNum++;
			}
		}
		inNum = 170 * inNum;
	}

	void MakeEnemyCharacters(){
		// The stage row's enemy list is a slash-separated string of unit indexes, filled into
		// man-side slots in order. For example, "12/7" puts unit 12 in slot 0 and unit 7 in slot
		// 1. The list must not have more entries than m_manPos has slots.
		string[] str = csSingleton<TableManager>.instance.m_stageInfo.Find_index(csSingleton<PlayManager>.instance.m_selectedStageIndex.ToString ()).useEnemyTableIndex.Split('/');

		for (int i = 0; i < str.Length; i++) {
			m_manPos [i].SetCharacter (int.Parse(str [i]));
		}
	}

	// 마지막 플레이 했던 내용을 유지 시킨다.
	void MakeUsedWomanSlots(){
		// A first stored index of 0 is read as "no previous selection".
		if (csSingleton<PlayManager>.instance.m_selectedWomanIndexes [0] != 0) {
			for (int j = 0; j < csSingleton<PlayManager>.instance.m_selectedWomanIndexes.Length; j++) {
				// Each stored unit goes into the next free slot, and its grid button is marked
				// selected.
				TrySelectCharacter (csSingleton<PlayManager>.instance.m_selectedWomanIndexes [j]);
				for (int i = 0; i < m_grid.childCount; i++) {
					if (m_grid.GetChild(i).GetComponent<csButtonSelectCharacter>().GetIndex () == csSingleton<PlayManager>.instance.m_selectedWomanIndexes [j])
						m_grid.GetChild(i).GetComponent<csButtonSelectCharacter>().ForceSetSelected();
				}			
			}
			// Enables start when three indexes were stored.
			if (csSingleton<PlayManager>.instance.m_selectedWomanIndexes.Length == 3) {
				m_startBtn.interactable = true;
			}
		}
	}
	
	/// <summary>
	/// Reached by SendMessage from a clicked player slot. Every grid button receives the index, and
	/// start is disabled because a slot is now empty.
	/// </summary>
	void UnselectFromSlot(int index){
		m_grid.BroadcastMessage ("UnselectFromSlot", index, SendMessageOptions.DontRequireReceiver);
		m_startBtn.interactable = false;
	}

	public bool TrySelectCharacter(int index){
		print ("Try SelectCharacter : "+ index);
		// Fills the first empty slot in array order. Returns false when all slots are full, so the
		// caller can refuse the selection.
		for (int i = 0; i < m_womanPos.Length; i++) {
			if (m_womanPos [i].HasCharacter () == false) {
				m_womanPos [i].SetCharacter (index);

				// 시작 버튼 핸들링
				int filledSlotCount = 0;
				for (int ind = 0; ind < m_womanPos.Length; ind++) {
					if (m_womanPos [ind].HasCharacter ()) {
						filledSlotCount++;
					}
				}
				// Start becomes available only when exactly three slots are occupied after this
				// placement.
				if (filledSlotCount == 3) {
					m_startBtn.interactable = true;
				}
	
				return true;
			}
		}
		return false;
	}

	public bool TryUnselectCharacter(int index){		
		// Every slot is asked, and only the one holding this index clears itself.
		for (int i = 0; i < m_womanPos.Length; i++) {
			m_womanPos [i].DestroyCharacter(index);
		}
		m_startBtn.interactable = false;
		return true;
	}

	/// <summary>
	/// Refreshes each grid button's upgrade state and each player slot's level text, for example
	/// after an upgrade changes a level.
	/// </summary>
	public void Update_AllUpgradeBtn(){
		for (int i = 0; i < m_grid.childCount; i++) {
			m_grid.GetChild (i).SendMessage ("UpdateUpgradeBtn", SendMessageOptions.DontRequireReceiver);
		}

		for (int i = 0; i < m_womanPos.Length; i++) {
			m_womanPos [i].UpdateLevelText ();
		}
	}

	public void OnStartButton(){
		csSingleton<SndManager>.instance.PlaySoundEffect((int)csEnumList.ESoundEffect.COIN_TOUCH);
		for (int i = 0; i < m_womanPos.Length; i++) {
			// Indexes are written by slot position, and an empty slot stores -999.
			// m_selectedWomanIndexes must be at least as long as m_womanPos.
			csSingleton<PlayManager> .instance.m_selectedWomanIndexes [i] = m_womanPos [i].GetIndex ();
		}

		// 실제로 배틀 씬으로 가기 전 Ready 씬에서 3D 모델 및 이펙트 등을 다 취소 및 삭제를 해준다.
		m_womanPos = null;
		m_manPos = null;
		csSingleton<PlayManager>.instance.m_playerUnits.Clear ();
		csSingleton<PlayManager>.instance.m_enemyUnits.Clear ();

		// 전투 씬으로 가기 전 GC의 강제 할당으로 메모리 정리를 해줌.
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		GameObject sceneChange = GameObject.Find ("Panel_SceneChange");
		// The scene name comes from the selected stage's row in the stage table.
		sceneChange.SendMessage ("Load_Scene", csSingleton<TableManager>.instance.m_stageInfo.Find_index(csSingleton<PlayManager>.instance.m_selectedStageIndex.ToString ()).sceneName, SendMessageOptions.DontRequireReceiver);
	}

	public void OnBackButton(){
		// Sets the title scene step to 1 before loading Title.
		csSingleton<PlayManager>.instance.m_titleSceneStep = 1;
		GameObject sceneChange = GameObject.Find ("Panel_SceneChange");
		sceneChange.SendMessage ("Load_Scene", "Title", SendMessageOptions.DontRequireReceiver);
	}

	public void OnPurchaseYes(){
		// Records the caller, so the purchase scene's back button returns to PrepareStart instead
		// of Title.
		csSingleton<PlayManager>.instance.m_lastPurchaseSceneCaller = "ready";
		GameObject sceneChange = GameObject.Find ("Panel_SceneChange");
		sceneChange.SendMessage ("Load_Scene", "Purchase", SendMessageOptions.DontRequireReceiver);
	}

	void Update(){
		// # 플랫폼 비교를 통한 처리
		if (Application.platform == RuntimePlatform.Android) 
		{
			// On Android, Escape (the hardware back key) acts like the back button.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				OnBackButton ();	return;
			}
		}
	}

	IEnumerator FadeoutPanel(){
		Image image = m_readyPanel.GetComponent <Image> ();
		while (true) {
			// Each frame moves the colour toward transparent by a fraction of 3 × deltaTime, so
			// alpha decays roughly exponentially. The panel is hidden once alpha drops below 0.05.
			image.color = Color.Lerp(image.color, new Color(0, 0, 0, 0), Time.deltaTime * 3f);
			yield return null;

			if (image.color.a < 0.05f) {
				m_readyPanel.SetActive (false);
				break;
			}
		}
	}
}
