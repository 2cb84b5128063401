/*
 * Holds the stage, synastry and unit tables. Each table stays empty until its LoadTable_ method
 * reads the matching CSV from Resources/Tables.
 */
using UnityEngine;

public class TableManager : csSingleton<TableManager> {

	public tbStageInfo m_stageInfo = new tbStageInfo();
	public tbUnitSynastry m_synastry = new tbUnitSynastry();
	public tbUnitTable m_unitTable = new tbUnitTable();

	public void LoadTable_StageInfo() {
		m_stageInfo.Load(Resources.Load<TextAsset>("Tables/StageInfo"));
	}

	public void LoadTable_Synastry() {
		m_synastry.Load(Resources.Load<TextAsset>("Tables/Synastry"));
	}

	public void LoadTable_UnitTable() {
		m_unitTable.Load(Resources.Load<TextAsset>("Tables/UnitTable"));
	}
}
