/*
 * Controls the title screen. Start caps the frame rate at 30 and runs one-time table and unit
 * loading, guarded by PlayManager's m_binstanceAwaken flag. It jumps to stage select when
 * m_titleSceneStep is 1, and shows the ad panel only while m_bSeenZipperADPanel is false.
 * ChangeState switches between the title text and the stage panel, starting the title tutorial on
 * entering stage select.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class csTitleScene : MonoBehaviour
{
    public GameObject m_talreniaADPanel;

    public GameObject m_titleText;
    public GameObject m_panel;
    public GameObject m_quitPanel;

    public GameObject m_sndMgr;
    public csTitle_TutoManager m_titleTuto;

    private void Start()
    {
        Application.targetFrameRate = 30;

        if (csSingleton<PlayManager>.instance.m_binstanceAwaken)
        {

        }
        else
        {
            print("====== title start ======");

            // Setting the flag before loading means a later return to this scene skips these
            // loads.
            csSingleton<PlayManager>.instance.m_binstanceAwaken = true;
            csSingleton<TableManager>.instance.LoadTable_StageInfo();
            csSingleton<TableManager>.instance.LoadTable_Synastry();
            csSingleton<TableManager>.instance.LoadTable_UnitTable();
            csSingleton<MyUnitManager>.instance.InitUnitManager();
        }

        if (csSingleton<PlayManager>.instance.m_titleSceneStep == 1)
        {
            ChangeState("SelectStage");
        }


        m_talreniaADPanel.SetActive(!csSingleton<PlayManager>.instance.m_bSeenZipperADPanel);
        csSingleton<PlayManager>.instance.m_bSeenZipperADPanel = true;
    }

    public void OnGotoTalreniaAD(string id)
    {
        Application.OpenURL("market://details?id=" + id);
    }
    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                m_titleTuto.CancelTutorial();
                // An active title text means the title view is showing, so Escape toggles the quit
                // dialog there; from stage select it returns to the title.
                if (m_titleText.activeSelf)
                {
                    if (m_quitPanel.activeSelf == false) m_quitPanel.SetActive(true);
                    else m_quitPanel.SetActive(false);

                }
                else
                {
                    ChangeState("title");
                }
                
                return;
            }
        }
    }
    public void OnQuitYes()
    {
        Application.Quit();
    }
    public void OnStartButton()
    {
        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        ChangeState("SelectStage");
    }
    public void OnTestBtnDown()
    {
        SceneManager.LoadScene("ChaFPSTest");
    }

    public void OnBackBtn()
    {
        ChangeState("title");
    }



    public void OnShopYes()
    {
        csSingleton<PlayManager>.instance.m_lastPurchaseSceneCaller = "title";

        GameObject ps = GameObject.Find("Panel_SceneChange");
        
        ps.SendMessage("Load_Scene", "Purchase", SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// Order strings other than the two checked do nothing.
    /// </summary>
    void ChangeState(string order)
    {
        if(order == "SelectStage")
        {
            m_titleText.SetActive(false);
            m_panel.SetActive(true);
            m_titleTuto.OnTitleTutoStart();
        }else if(order == "title")
        {
            m_titleText.SetActive(true);
            m_panel.SetActive(false);
        }
    }
}
