/*
 * Manages one character position in the preparation scene. A placeholder capsule, the first child,
 * shows while the slot is empty and is hidden once SetCharacter spawns a unit prefab under it.
 * SetCharacter loads the prefab by unit-table index, swaps its LOD3 child for the matching plain
 * child, turns off its stat and AI components, and attaches a level label and a class icon.
 * HasCharacter reads the capsule's active state as the record of occupancy, and m_index records
 * which unit fills the slot. DestroyCharacter reverses all of this, and a click on a player-side
 * slot notifies the PrepareStartManager-tagged object before clearing.
 */
using System.Collections.Generic;
using UnityEngine;

public class csPositionSlot : MonoBehaviour {

	/// <summary>
	/// True for slots the player fills. Only these slots react to a click by removing their unit.
	/// </summary>
	public bool m_bWomanSlot;

	Transform m_tran;
	Transform m_capsule;
	GameObject m_char;
	TextMesh m_levelText;

	/// <summary>
	/// -999 marks an empty slot. The same value marks empty entries in the owned-unit list.
	/// </summary>
	int m_index = -999;
	public int GetIndex(){ return m_index; }

	void Awake(){
		m_tran = transform;
		// Requires the placeholder capsule to be child 0. Spawned units are parented later, so
		// they never take index 0.
		m_capsule = m_tran.GetChild(0);
	}

	public bool HasCharacter(){
		// Occupancy is inferred from the hidden capsule, so SetCharacter and DestroyCharacter must
		// keep capsule visibility in step with m_char.
		return !m_capsule.gameObject.activeSelf;
	}

	static Dictionary <string, int> dm = null;

	public void UpdateLevelText(){
		// The label only exists once SetCharacter has run, so an empty slot has nothing to
		// refresh.
		if (null == m_levelText) {
			return;
		}

		string strLevel;
		_unitData ud = csSingleton <MyUnitManager>.instance.GetUnitData (m_index);
		strLevel = ud.curLv.ToString ();

		// A current level of 0 shows the selected stage number instead. For example, curLv 0 on
		// stage 4 shows "Lv 4".
		if (strLevel == "0") {
			strLevel = csSingleton <PlayManager>.instance.m_selectedStageIndex.ToString ();
		}

		m_levelText.text = "Lv " + strLevel;
	}

	public void SetCharacter(int index){
		m_capsule.gameObject.SetActive (false);
		// The prefab name comes from the unit-table row whose key is the unit index as a string.
		GameObject clone = (GameObject)Instantiate (Resources.Load ("Prefabs/AdvancedCharacter/" + csSingleton<TableManager>.instance.m_unitTable.Find_index(index.ToString ()).prefabName));

		string strSelected = string.Empty;

		// Finds the first child whose name contains LOD3, hides it, and keeps that name with LOD3
		// removed. For example, a child named BodyLOD3 yields Body.
		for (int i = 0; i < clone.transform.childCount; i++) {
			if (clone.transform.GetChild (i).name.Contains("LOD3")) {
				strSelected = clone.transform.GetChild(i).name.Replace("LOD3", string.Empty);
				clone.transform.GetChild (i).gameObject.SetActive (false);
				break;
			}
		}

		// With no LOD3 child, the prefab's children keep their loaded active states.
		if (strSelected != string.Empty) {
			for (int i = 0; i < clone.transform.childCount; i++) {
				if (clone.transform.GetChild (i).name == strSelected) {
					clone.transform.GetChild(i).gameObject.SetActive(true);
					break;
				}
			}
		}

		// Stat and AI behaviours are turned off, so the model only displays here.
		clone.GetComponent<csCharacterStat> ().enabled = false;
		clone.GetComponent<csCharacterAI> ().enabled = false;
		clone.transform.SetParent (m_tran);
		clone.transform.localPosition = Vector3.zero;
		// Rotated 180 degrees about Y relative to the slot.
		clone.transform.localEulerAngles = new Vector3 (0, 180, 0);
		m_char = clone;
		m_index = index;



		// 그 다음 레벨을 적어 준다.
		GameObject levelText_clone = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/PrepareScene_Level3dText"));
		// The label and the icon are parented to the unit, so Destroy(m_char) in DestroyCharacter
		// removes them too.
		levelText_clone.transform.SetParent (clone.transform);
		levelText_clone.transform.localPosition = new Vector3 (0f, 0.426f, 2f);
		levelText_clone.transform.localEulerAngles = new Vector3 (180, 0, 180);
		levelText_clone.transform.localScale = new Vector3 (0.04f, 0.04f, 0.04f);

		string strLevel;
		_unitData ud = csSingleton <MyUnitManager>.instance.GetUnitData (index);
		strLevel = ud.curLv.ToString ();

		// Same level rule as UpdateLevelText: a level of 0 falls back to the stage number.
		if (strLevel == "0") {
			strLevel = csSingleton <PlayManager>.instance.m_selectedStageIndex.ToString ();
		}

		levelText_clone.GetComponent<TextMesh> ().text = "Lv " + strLevel;
		m_levelText = levelText_clone.GetComponent<TextMesh> ();





		GameObject cloneClassIcon = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/PrepareScene_ClassIcon"));
		cloneClassIcon.transform.SetParent (clone.transform);
		cloneClassIcon.transform.localPosition = new Vector3 (0f, 0.656f, 2f);
		cloneClassIcon.transform.localEulerAngles = new Vector3 (180, 0, 180);
		cloneClassIcon.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);

		string strClassType = csSingleton<TableManager>.instance.m_unitTable.Find_index (index.ToString ()).type;

		print (csSingleton <TableManager>.instance.m_unitTable.Find_index (index.ToString ()).prefabName + ":" + csSingleton<TableManager>.instance.m_unitTable.Find_index (index.ToString ()).type);

		// Each class-type string selects one material. A type not listed here leaves the icon
		// prefab's own material.
		switch (strClassType){
		case "한손": 
			cloneClassIcon.GetComponent<Renderer> ().sharedMaterial = (Resources.Load ("Materials/1hand") as Material);
			break;
		case "양손":
			cloneClassIcon.GetComponent<Renderer> ().sharedMaterial = (Resources.Load ("Materials/2hand") as Material); 
			break;
		case "활":
			cloneClassIcon.GetComponent<Renderer> ().sharedMaterial = (Resources.Load ("Materials/bow") as Material); 
			break;
		case "이도류":
			cloneClassIcon.GetComponent<Renderer> ().sharedMaterial = (Resources.Load ("Materials/dual") as Material); 
			break;
		case "맨손":
			cloneClassIcon.GetComponent<Renderer> ().sharedMaterial = (Resources.Load ("Materials/punch") as Material); 
			break;
		case "창":
			cloneClassIcon.GetComponent<Renderer> ().sharedMaterial = (Resources.Load ("Materials/spear") as Material); 
			break;
		case "검방":
			cloneClassIcon.GetComponent<Renderer> ().sharedMaterial = (Resources.Load ("Materials/ss") as Material); 
			break;
		}
	}

	public void DestroyCharacter(int index){
		// Clears only when the index matches the occupant. Callers can pass one index to every
		// slot, and only the matching slot reacts.
		if (index == m_index) {
			m_levelText = null;
			m_capsule.gameObject.SetActive (true);
			Destroy (m_char);
			m_char = null;
			m_index = -999;
		}
	}

	// control
	void OnMouseDown(){
		if (m_bWomanSlot) {
			// The manager receives the unit index before the slot is cleared, because
			// DestroyCharacter resets m_index to -999.
			GameObject.FindGameObjectWithTag ("PrepareStartManager").SendMessage ("UnselectFromSlot", m_index, SendMessageOptions.DontRequireReceiver);
			DestroyCharacter (m_index);
		}
	}
}
