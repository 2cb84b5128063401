/*
 * Drives one unit entry of the prepare screen: its name, level, upgrade price, and lock and
 * selected marks. InitSelectCharacterButton binds the entry to a unit index and reads its state
 * from MyUnitManager. A click on the entry opens the purchase panel for a locked unit, or else
 * asks csPrepareStart to place or remove the unit. The upgrade button spends gold through
 * PlayManager, raises the level and has csPrepareStart refresh every entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class csButtonSelectCharacter : MonoBehaviour {

	public Text m_name;
	public Text m_level;
	public Text m_upgradeGold;
	public GameObject m_lock;
	public GameObject m_selected;
	public Button m_upgradeBtn;

	/// <summary>
	/// -999 until InitSelectCharacterButton sets the real index.
	/// </summary>
	int m_index = -999;
	bool m_bSelected;

	public void InitSelectCharacterButton(string prefabName, int unitIndex) {
		m_index = unitIndex;
		// Only the "woman_" prefix is dropped from the shown name.
		m_name.text = prefabName.Replace("woman_", string.Empty);
		m_lock.SetActive(csSingleton<MyUnitManager>.instance.GetUnitData(m_index).isLock == 1);
		SetSelected(false);
		UpdateUpgradeBtn();
	}

	public int GetIndex() {
		return m_index;
	}

	// 잠긴 유닛은 구매 창을, 아니면 슬롯 배치/해제를 한다.
	public void OnSelectBtn() {
		// The manager is found by the PrepareStartManager tag on each click.
		csPrepareStart prepare = GameObject.FindGameObjectWithTag("PrepareStartManager").GetComponent<csPrepareStart>();
		if(csSingleton<MyUnitManager>.instance.GetUnitData(m_index).isLock == 1) {
			prepare.m_purchasePanel.SetActive(true);
		} else if(!m_bSelected) {
			// The mark turns on only when csPrepareStart accepts the unit.
			if(prepare.TrySelectCharacter(m_index)) {
				SetSelected(true);
			}
		} else {
			prepare.TryUnselectCharacter(m_index);
			SetSelected(false);
		}
	}

	public void ForceSetSelected() {
		SetSelected(true);
	}

	void UnselectFromSlot(int index) {
		// Only the entry holding that index clears its mark.
		if(index == m_index) {
			SetSelected(false);
		}
	}

	void SetSelected(bool bSelected) {
		m_bSelected = bSelected;
		m_selected.SetActive(bSelected);
	}

	public void OnUpgradeBtn() {
		if(!CanUpgrade()) {
			return;
		}
		// The price is read and paid before UnitUpgrade changes the unit.
		csSingleton<PlayManager>.instance.OnTotalGoldChange(-csSingleton<MyUnitManager>.instance.GetUpgradeGold(m_index));
		csSingleton<MyUnitManager>.instance.UnitUpgrade(m_index);
		// All buttons refresh, since the drop in gold can make other upgrades unaffordable.
		GameObject.FindGameObjectWithTag("PrepareStartManager").GetComponent<csPrepareStart>().Update_AllUpgradeBtn();
	}

	bool CanUpgrade() {
		// maxLv is stored as text in the unit table; an upgrade needs enough gold and a current
		// level below maxLv.
		int maxLv = int.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_index(m_index.ToString()).maxLv);
		return csSingleton<PlayManager>.instance.m_gold >= csSingleton<MyUnitManager>.instance.GetUpgradeGold(m_index)
			&& csSingleton<MyUnitManager>.instance.GetUnitData(m_index).curLv < maxLv;
	}

	void UpdateUpgradeBtn() {
		m_level.text = "Lv " + csSingleton<MyUnitManager>.instance.GetUnitData(m_index).curLv.ToString();
		m_upgradeGold.text = csSingleton<MyUnitManager>.instance.GetUpgradeGold(m_index).ToString();
		// The button is interactable only while CanUpgrade holds.
		m_upgradeBtn.interactable = CanUpgrade();
	}
}
