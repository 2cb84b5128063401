/*
 * Sets up one stage button from its position in the grid, with stage index = sibling index + 1. It
 * reads that stage's stored clear value from PlayManager to pick the star sprites and the slider
 * value. It marks the button if it is the last selected stage and labels it with its number. It
 * shows a boss image when any '/'-separated boss entry in the stage table is positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class csSelectStageButton : MonoBehaviour {

    public GameObject m_bossImage;


	// Use this for initialization
	void Start () {
        csSingleton<PlayManager>.instance.UpdateStageClear(-1);

        int index = transform.GetSiblingIndex() + 1;


        // Values above 20 use silver under gold and values above 10 use bronze under silver, each
        // reduced into the slider range. For example, 23 gives slider 3, 15 gives 5, and 8 keeps
        // the prefab sprites with slider 8.
        int clearTime = csSingleton<PlayManager>.instance.m_stageClearTimes[index - 1];
        if (clearTime > 20)
        {
            m_sl_back.sprite = Resources.Load<Sprite>("UI/stage_star_silver");
            m_sl_fill.sprite = Resources.Load<Sprite>("UI/stage_star_gold");
            clearTime -= 20;
        }
        else if (clearTime > 10)
        {
            m_sl_back.sprite = Resources.Load<Sprite>("UI/stage_star_bronze");
            m_sl_fill.sprite = Resources.Load<Sprite>("UI/stage_star_silver");
            clearTime -= 10;
        }
        else
        {
            
        }

        m_lastSelected.SetActive(false);
        if (index == csSingleton<PlayManager>.instance.m_selectedStageIndex) {
            m_lastSelected.SetActive(true);
        }

        m_slider.value = clearTime;
        GetComponentInChildren<Text>().text = index.ToString();

        string bossInfo = csSingleton<TableManager>.instance.m_stageInfo.Find_index(index.ToString()).bossIndex;
        string[] bossChecker = bossInfo.Split('/');

        for (int i = 0; i < bossChecker.Length; i++)
        {
            // int.Parse throws on a non-numeric entry. One positive entry is enough, and nothing
            // here turns the image off again.
            if (int.Parse(bossChecker[i]) > 0)
            {
                m_bossImage.SetActive(true);
            }
        }
    }
    public GameObject m_lastSelected;
    public Slider m_slider;
    public Image m_sl_back;
    public Image m_sl_fill;

}
