/*
 * Keeps the player's 30 unit slots, each with a level and a lock flag, and stores them in
 * PlayerPrefs. InitUnitManager fills slot i with unit index i+20, level 1 and the lock flag from
 * the unit table, then lets saved values override these. An upgrade raises a slot's level and
 * saves both the unit slots and the game data. Package purchases only change lock flags in memory.
 */
using UnityEngine;

public class MyUnitManager : csSingleton<MyUnitManager> {
	
	public _unitData[] m_haveUnitIndex = new _unitData[30];
	
	/// <summary>
	/// Scans the slots for the first matching unit index; with no match it logs a warning and
	/// returns a new default value instead of null.
	/// </summary>
	public _unitData GetUnitData(int unitIndex) {
		for(int i = 0; i < m_haveUnitIndex.Length ; i++) {
			if(m_haveUnitIndex[i].unitIndex == unitIndex) {
				return m_haveUnitIndex[i];
			}
		}
		Debug.LogWarning("Warning #00W1");
		return new _unitData();
	}


	

	/// <summary>
	/// Cost scales with the current level, so level 3 costs 3 * 1500 = 4500 gold.
	/// </summary>
	public int GetUpgradeGold(int unitIndex) {
		return GetUnitData(unitIndex).curLv * 1500;
	}

	public void UnitUpgrade(int unitIndex) {

		for(int i = 0; i < m_haveUnitIndex.Length ; i++) {
			if(m_haveUnitIndex[i].unitIndex == unitIndex) {
				m_haveUnitIndex[i].curLv++;
			}
		}

		
		SaveUnitData_Local();
		

		PlayManager.instance.SaveGameData_Local("all");
	}

	private void SaveUnitData_Local() {

		for(int i = 0; i < m_haveUnitIndex.Length; i++) {
			// Each slot is saved under its array position as unitIndex/curLv/isLock, so slot 5
			// holding unit 25 at level 3 with isLock 0 becomes 25/3/0.
			PlayerPrefs.SetString(
				"WvsM_MyUnitArrayIndex_"+i,
				m_haveUnitIndex[i].unitIndex.ToString()+"/"
				+m_haveUnitIndex[i].curLv.ToString()+"/"
				+m_haveUnitIndex[i].isLock.ToString()
			);
		}
	}

	private void LoadUnitData_Local() {
		for(int i = 0; i < m_haveUnitIndex.Length; i++) {
			if(PlayerPrefs.HasKey("WvsM_MyUnitArrayIndex_"+i)) {
				string[] splitStr = PlayerPrefs.GetString("WvsM_MyUnitArrayIndex_"+i).Split('/');
				// A stored string must have three integer parts, or int.Parse throws.
				m_haveUnitIndex[i].unitIndex = int.Parse(splitStr[0]);
				m_haveUnitIndex[i].curLv = int.Parse(splitStr[1]);
				m_haveUnitIndex[i].isLock = int.Parse(splitStr[2]);
			}
		}
	}

	public void InitUnitManager() {
		for(int i = 0; i < m_haveUnitIndex.Length ; i++) {
			m_haveUnitIndex[i].unitIndex = -999;
			m_haveUnitIndex[i].curLv = -999;
			m_haveUnitIndex[i].isLock = 1;
		}
		
		for(int i = 0; i < m_haveUnitIndex.Length ; i++) {
			m_haveUnitIndex[i].unitIndex = i+20;
			m_haveUnitIndex[i].curLv = 1;
			// Needs the unit table loaded with rows indexed 20 through 49, because Find_index
			// returns null for a missing row.
			m_haveUnitIndex[i].isLock = int.Parse(TableManager.instance.m_unitTable.Find_index((i+20).ToString()).isLock);
		}



		LoadUnitData_Local();
	}

	public void ApplyBuy_UnitPackage(int packageIndex,bool bApply) {
		// Package 1 covers slots 20-22, package 2 slots 23-25 and package 3 slots 26-29. Applying
		// sets isLock to 0 and revoking sets it to 1; any other package number changes nothing.
		if(packageIndex == 1) {
			if(bApply) {
				m_haveUnitIndex[20].isLock = 0;
				m_haveUnitIndex[21].isLock = 0;
				m_haveUnitIndex[22].isLock = 0;
			}
			else {
				m_haveUnitIndex[20].isLock = 1;
				m_haveUnitIndex[21].isLock = 1;
				m_haveUnitIndex[22].isLock = 1;
			}
		}

		if(packageIndex == 2) {
			if(bApply) {
				m_haveUnitIndex[23].isLock = 0;
				m_haveUnitIndex[24].isLock = 0;
				m_haveUnitIndex[25].isLock = 0;
			}
			else {
				m_haveUnitIndex[23].isLock = 1;
				m_haveUnitIndex[24].isLock = 1;
				m_haveUnitIndex[25].isLock = 1;
			}
		}

		if(packageIndex == 3) {
			if(bApply) {
				m_haveUnitIndex[26].isLock = 0;
				m_haveUnitIndex[27].isLock = 0;
				m_haveUnitIndex[28].isLock = 0;
				m_haveUnitIndex[29].isLock = 0;
			}
			else {
				m_haveUnitIndex[26].isLock = 1;
				m_haveUnitIndex[27].isLock = 1;
				m_haveUnitIndex[28].isLock = 1;
				m_haveUnitIndex[29].isLock = 1;
			}
		}
	}
	

	protected override void OnDestroy() {
		m_haveUnitIndex = null;

		base.OnDestroy();
	}
}
