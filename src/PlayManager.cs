using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayManager : csSingleton<PlayManager> {

	public bool m_binstanceAwaken;
	public int m_selectedStageIndex = 1;
	// 0 means that no unit has been picked yet.
	public int[] m_selectedWomanIndexes = new int[3];
	public List<GameObject> m_playerUnits = new List<GameObject>();
	public List<GameObject> m_enemyUnits = new List<GameObject>();

	public int m_titleSceneStep;
	public string m_lastPurchaseSceneCaller;

	public int m_gold;
	public int m_gold_purchase_double = 1;
	public bool m_bNoAdUser;

	// Scene settings: 1 switches fog and shadows on in the battle scenes.
	public int m_fogLevel = 1;
	public int m_shadowLevel = 1;

	// Clear count per stage, slot 0 for stage 1.
	public int[] m_stageClearTimes = new int[28];
	public bool m_bSeenZipperADPanel;

	public float 디버그_사망시랙돌날아가는최소값 = 300f;
	public float 디버그_사망시랙돌날아가는최대값 = 600f;
	// 0: no avoidance change, 1: alternate 50/51, 2: count down from 52 (csCharacterAI.SetAvoidancePriorityLevel).
	public int 디버그_길찾기_유닛끼리밀어내는정도 = 1;

	protected override void Awake() {
		base.Awake();
		LoadGameData_Local("all");
	}

	public void OnTotalGoldChange(int change) {
		m_gold += change;
		GameObject textGold = GameObject.Find("Text_Gold");
		if(textGold != null) {
			textGold.GetComponent<Text>().text = m_gold.ToString();
		}
	}

	public void OnBattleGoldChange(int reward) {
		OnTotalGoldChange(reward * m_gold_purchase_double);
		SaveGameData_Local("gold");
	}

	/// <summary>
	/// "gold" writes the gold; "all" also writes the clear count of every stage.
	/// </summary>
	public void SaveGameData_Local(string what) {
		PlayerPrefs.SetInt("WvsM_Gold", m_gold);
		if(what == "all") {
			for(int i = 0; i < m_stageClearTimes.Length; i++) {
				PlayerPrefs.SetInt("WvsM_StageClear_" + (i + 1), m_stageClearTimes[i]);
			}
		}
	}

	public void LoadGameData_Local(string what) {
		m_gold = PlayerPrefs.GetInt("WvsM_Gold");
		if(what == "all") {
			UpdateStageClear(-1);
		}
	}

	/// <summary>
	/// Reads the saved clear counts; a stage of 1 or more first gets one more clear, which is saved.
	/// </summary>
	public void UpdateStageClear(int stage) {
		m_stageClearTimes = new int[Mathf.Max(28, csSingleton<TableManager>.instance.m_stageInfo.NumRows())];
		for(int i = 0; i < m_stageClearTimes.Length; i++) {
			m_stageClearTimes[i] = PlayerPrefs.GetInt("WvsM_StageClear_" + (i + 1));
		}

		if(stage >= 1) {
			m_stageClearTimes[stage - 1]++;
			SaveGameData_Local("all");
		}
	}
}
