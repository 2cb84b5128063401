/*
 * Handles code entry on a promotion panel. OnPromotionBtn opens the input panel, and OnEnterBtn
 * swaps it for a result panel whose text depends on the code entered. Two codes each grant gold
 * once, tracked by one PlayerPrefs key per code. A third code opens the ADTest scene, and any
 * other input shows the failure comment.
 */
using UnityEngine;
using UnityEngine.UI;

public class csPromotionManager : MonoBehaviour {

	public InputField m_input;
	public GameObject m_panel;
	public Text m_result;
	public GameObject m_resultPanel;

	public string 성공시코멘트;
	public string 중복시코멘트;
	public string 실패시코멘트;

	public void OnEnterBtn(){
		m_panel.SetActive (false);
		m_resultPanel.SetActive (true);
		if (m_input.text == "<PROMO_CODE_1>") {
			if (PlayerPrefs.HasKey ("WvsM_Promotion_1")) {
				m_result.text = 중복시코멘트;
			} else {
				PlayerPrefs.SetInt ("WvsM_Promotion_1", 1);
				// Gold is reloaded from local storage before adding, so the grant builds on the
				// saved amount. The new total is then written back to WvsM_Gold.
				csSingleton <PlayManager>.instance.LoadGameData_Local ("gold");
				csSingleton<PlayManager>.instance.m_gold += 50000;
				PlayerPrefs.SetInt ("WvsM_Gold", csSingleton<PlayManager>.instance.m_gold);
				m_result.text = 성공시코멘트;
				// The marker <nn> in the inspector text becomes a line break.
				m_result.text = m_result.text.Replace ("<nn>", "\n");
			}
		}else if (m_input.text == "<PROMO_CODE_0>") {
			if (PlayerPrefs.HasKey ("WvsM_Promotion_0")) {
				m_result.text = 중복시코멘트;
			} else {
				PlayerPrefs.SetInt ("WvsM_Promotion_0", 1);
				csSingleton <PlayManager>.instance.LoadGameData_Local ("gold");
				csSingleton<PlayManager>.instance.m_gold += 30000;
				PlayerPrefs.SetInt ("WvsM_Gold", csSingleton<PlayManager>.instance.m_gold);
				m_result.text = 성공시코멘트;
				m_result.text = m_result.text.Replace ("<nn>", "\n");
			}
		}else if (m_input.text == "<AD_TEST_CODE>") {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("ADTest");
		}else{
			m_result.text = 실패시코멘트;
			m_result.text = m_result.text.Replace ("<nn>", "\n");
		}
	}

	public void OnPromotionBtn(){
		m_panel.SetActive (true);
	}
}
