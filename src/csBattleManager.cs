/*
 * Starts a battle from the selected stage and the player's picked units, then ends it when one
 * side has no units left. Start reads the stage row and fills six _squard entries. It registers
 * each unit prefab in the pool under its slot, builds the pool, then pops, tags, places and sets
 * up one unit per slot. Update watches the PlayManager unit lists, records a clear on a win and
 * sends the scene changer back to Title.
 */
using UnityEngine;

public class csBattleManager : MonoBehaviour {

	public csUnitPoolManager m_pool;

	bool m_bEnd;

	// 0-2 are the picked units, 3-5 the stage's enemies.
	void Start() {
		// The stage row is looked up by its index column as a string; stage 3 is found by "3".
		tbStageInfo.Row stage = csSingleton<TableManager>.instance.m_stageInfo.Find_index(csSingleton<PlayManager>.instance.m_selectedStageIndex.ToString());
		// Both columns are '/'-separated and need at least three entries; enemies "4/5/6" gives
		// enemy slots 3-5 the units 4, 5 and 6.
		string[] enemies = stage.useEnemyTableIndex.Split('/');
		string[] bosses = stage.bossIndex.Split('/');

		_squard[] squard = new _squard[6];
		for(int i = 0; i < squard.Length; i++) {
			int unitIndex = i < 3 ? csSingleton<PlayManager>.instance.m_selectedWomanIndexes[i] : int.Parse(enemies[i - 3]);
			squard[i].prefabName = csSingleton<TableManager>.instance.m_unitTable.Find_index(unitIndex.ToString()).prefabName;
			if(i < 3) {
				squard[i].curLv = csSingleton<MyUnitManager>.instance.GetUnitData(unitIndex).curLv;
			} else {
				// Enemies take the stage number as their level.
				squard[i].curLv = csSingleton<PlayManager>.instance.m_selectedStageIndex;
				squard[i].isBoss = int.Parse(bosses[i - 3]) > 0;
			}
			m_pool.RegisterSourceUnit(Resources.Load("Prefabs/AdvancedCharacter/" + squard[i].prefabName) as GameObject, i);
		}
		// The pool is built once, after all six sources are registered and before any PopUnit.
		m_pool.InitPool();

		for(int i = 0; i < squard.Length; i++) {
			GameObject unit = m_pool.PopUnit(i);
			bool bPlayer = i < 3;
			unit.tag = bPlayer ? "Player" : "Enemy";
			// x is -2, 0 or 2 by i % 3, so slot 4 stands at (0, 0, 11).
			unit.transform.position = new Vector3((i % 3 - 1) * 2f, 0f, bPlayer ? -11f : 11f);
			if(bPlayer) {
				csSingleton<PlayManager>.instance.m_playerUnits.Add(unit);
			} else {
				csSingleton<PlayManager>.instance.m_enemyUnits.Add(unit);
			}
			unit.GetComponent<csCharacterStat>().SetUnitStat(squard[i]);
		}
	}

	// 한쪽이 전멸하면 (이겼다면 클리어를 기록하고) 스테이지 선택으로 돌아간다.
	void Update() {
		if(m_bEnd || (csSingleton<PlayManager>.instance.m_enemyUnits.Count > 0 && csSingleton<PlayManager>.instance.m_playerUnits.Count > 0)) {
			return;
		}
		// The flag makes the ending run only once.
		m_bEnd = true;

		if(csSingleton<PlayManager>.instance.m_enemyUnits.Count == 0) {
			// A clear is counted whenever the enemy list is empty, even if the player list is
			// empty too.
			csSingleton<PlayManager>.instance.UpdateStageClear(csSingleton<PlayManager>.instance.m_selectedStageIndex);
		}

		// m_titleSceneStep is set before the Title load is requested.
		csSingleton<PlayManager>.instance.m_titleSceneStep = 1;
		GameObject sceneChange = GameObject.Find("Panel_SceneChange");
		sceneChange.SendMessage("Load_Scene", "Title", SendMessageOptions.DontRequireReceiver);
	}
}
