/*
 * Lets the player orbit the purchase display by dragging. A horizontal drag rotates m_circle about
 * Y, and a vertical drag moves it along Z within 10 to 15. When idle, the camera drifts along Z.
 * All input and drift pause while csPurchaseScene's bTurn is set.
 */
using UnityEngine;

public class csPurchaseCamera : MonoBehaviour {
	Transform m_tran;

	public Transform m_circle;

	Vector2 m_pos;

	csPurchaseScene m_purchase;
	public csPurchaseInfoWindow m_window;

	// Use this for initialization
	void Start () {
		m_tran = transform;
		m_purchase = m_circle.GetComponent <csPurchaseScene> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_purchase.bTurn)
			return;

		// PingPong gives an offset cycling between 0 and 0.33, so z swings between 12.5 and 12.83.
		float t = Mathf.PingPong(Time.time * 0.02f, 0.33f);
		m_tran.position = new Vector3 (m_tran.position.x, m_tran.position.y, 12.5f + t);
	}

	void OnMouseDown(){
		if (m_purchase.bTurn)
			return;
		
		m_pos = Input.mousePosition;
	}

	void OnMouseDrag(){
		if (m_purchase.bTurn)
			return;
		
		Vector2 curTouch = Input.mousePosition;
		if (curTouch != m_pos) {
			// Any drag clears the current pack selection in the info window.
			m_window.OnUserMoveCamera ();
			// For example, a 10-pixel drag right turns 2 degrees, and a 10-pixel drag down adds
			// 1.3 to z before clamping.
			float xc = -(m_pos.x - curTouch.x) * 0.2f;
			float yc =  (m_pos.y - curTouch.y) * 0.13f;
			yc = Mathf.Clamp (m_circle.position.z + yc, 10, 15);
			m_circle.eulerAngles = new Vector3 (0, m_circle.eulerAngles.y + xc, 0);
			m_circle.position = new Vector3 (m_circle.position.x, m_circle.position.y, yc);
			m_pos = Input.mousePosition;
		}
	}
}
