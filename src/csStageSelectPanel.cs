/*
 * Builds the stage-select grid each time the panel is enabled and tears it down when it is
 * disabled. LoadStageRuntime adds one button prefab per frame while the wait indicator shows, and
 * wires each button to OnStageBtn with its 1-based stage number. Choosing a stage stores it in
 * PlayManager; after 0.1 s the tutorial panel is hidden and Panel_SceneChange is asked to load
 * PrepareStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class csStageSelectPanel : MonoBehaviour
{
    public GameObject m_grid;
    public GameObject m_wait;
    public GameObject m_tutoPanel;


    private void OnEnable()
    {
        m_wait.SetActive(true);
        StartCoroutine(LoadStageRuntime());
    }
    private void OnDisable()
    {
        m_wait.SetActive(false);
        StopAllCoroutines();
        for (int i = 0; i < m_grid.transform.childCount; i++)
        {
            m_grid.transform.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();

            // Destroy takes effect at the end of the frame, so childCount stays fixed while this
            // loop runs.
            Destroy(m_grid.transform.GetChild(i).gameObject);
        }
    }

    IEnumerator LoadStageRuntime()
    {
        int stageCount = csSingleton<TableManager>.instance.m_stageInfo.NumRows();
        print("stage counts ; " + stageCount);

        // The first loop creates 28 buttons whatever the table size. The second adds stage 29
        // onward only when the table has more rows. For example, 30 rows gives 30 buttons, and 20
        // rows still gives 28.
        for (int i = 0; i < 28; i++)
        {
            GameObject btn = Instantiate(Resources.Load("Prefabs/UI/SelectStageButton") as GameObject);

            btn.transform.SetParent(m_grid.transform);
            btn.transform.localScale = Vector3.one;

            // A fresh local per iteration gives each lambda its own stage number instead of the
            // shared loop variable.
            int stageIndex = i + 1;
            btn.GetComponent<Button>().onClick.AddListener(() => OnStageBtn(stageIndex));


            yield return null;
        }
        for (int i = 28; i < stageCount; i++)
        {
            GameObject btn = Instantiate(Resources.Load("Prefabs/UI/SelectStageButton") as GameObject);

            btn.transform.SetParent(m_grid.transform);
            btn.transform.localScale = Vector3.one;

            int stageIndex = i + 1;
            btn.GetComponent<Button>().onClick.AddListener(() => OnStageBtn(stageIndex));


            yield return null;
        }
        m_wait.SetActive(false);
    }

    private void OnStageBtn(int index)
    {
        csSingleton<PlayManager>.instance.m_selectedStageIndex = index;
        print("selected stage index : " + index);
        print("load scene : " + csSingleton<TableManager>.instance.m_stageInfo.Find_index(index.ToString()).sceneName 
            + "등장인물:" + csSingleton<TableManager>.instance.m_stageInfo.Find_index(index.ToString()).useEnemyTableIndex);


        Invoke("GoPrepareScene", 0.1f);

    }
    void GoPrepareScene()
    {

        m_tutoPanel.SetActive(false);
        GameObject ps = GameObject.Find("Panel_SceneChange");
        ps.SendMessage("Load_Scene", "PrepareStart", SendMessageOptions.DontRequireReceiver);
    }

}
