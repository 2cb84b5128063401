/*
 * Turns the purchase display to face the chosen pack and handles leaving the scene. ShowStep, sent
 * from the info window, sets a target Y angle and starts a turn that Update advances over about a
 * third of a second. When the turn ends, it sends OnDoneModelShow to the PurchaseInfomationWindow
 * object. The back button returns to Title or PrepareStart, depending on which scene recorded
 * itself as the caller.
 */
using UnityEngine;
using UnityEngine.UI;

public class csPurchaseScene : MonoBehaviour {
	private float startY;
	public bool bTurn;
	private float timer;
	private float targetY = 155f;


	private int m_btnNum = -1;
	public void OnBackBtn(){

		GameObject sceneChange = GameObject.Find ("Panel_SceneChange");

		if (csSingleton<PlayManager>.instance.m_lastPurchaseSceneCaller == "title") {
			sceneChange.SendMessage ("Load_Scene", "Title", SendMessageOptions.DontRequireReceiver);
		} else {
			sceneChange.SendMessage ("Load_Scene", "PrepareStart", SendMessageOptions.DontRequireReceiver);
		}
	}

	void ShowStep(int step){
		// Requests that arrive during a turn are ignored.
		if (bTurn)
			return;

		m_btnNum = step;
		// Each step adds 120 degrees to 155. Step 1 gives 155, step 2 gives 275, and step 3 gives
		// 395, which wraps to 35.
		targetY = 155f + (step - 1) * 120f;
		if (targetY > 360f) {
			targetY = targetY - 360f;
		}
		startY = transform.eulerAngles.y;
		bTurn = true;
		timer = 0;
		// The display's z is reset to 12.61 at the start of every turn.
		transform.position = new Vector3 (transform.position.x, transform.position.y, 12.61f);

	}
	
	// Update is called once per frame
	void Update () {

		// # 플랫폼 비교를 통한 처리
		if (Application.platform == RuntimePlatform.Android) 
		{
			if (Input.GetKeyDown (KeyCode.Escape)) {
				OnBackBtn ();	return;
			}
		}

		if (bTurn) {
			// timer reaches 1 after about a third of a second, and Lerp clamps t, so the angle
			// settles at targetY. Lerp works on raw degree values; for example, going from 275 to
			// 35 sweeps down through 155.
			timer += Time.deltaTime * 3f;
			float angleY = Mathf.Lerp (startY, targetY, timer);
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, angleY, transform.eulerAngles.z);
			if (timer > 1f) {
				// bTurn is cleared after the notice, which re-enables camera dragging and further
				// ShowStep calls.
				GameObject.Find ("PurchaseInfomationWindow").SendMessage ("OnDoneModelShow", m_btnNum, SendMessageOptions.DontRequireReceiver);
				bTurn = false;
				m_btnNum = -1;
			}
		}
	}
}
