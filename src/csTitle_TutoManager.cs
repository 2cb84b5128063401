/*
 * Title-screen tutorial hint tied to the same "WvsM_ReadyTuto" PlayerPrefs key as the ready-screen
 * tutorial. While the key is absent, OnTitleTutoStart shows m_panel and blinks m_image three times
 * with a sound. Once the key exists, Start shows m_tutoBtn instead. ClearTutoSave deletes the key
 * so the tutorials run again, and CancelTutorial stops the blink and hides both objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csTitle_TutoManager : MonoBehaviour
{
    public GameObject m_panel;
    public GameObject m_image;
    public GameObject m_tutoBtn;

    public void OnTitleTutoStart()
    {
        if (PlayerPrefs.HasKey("WvsM_ReadyTuto") == false)
        {
            // Nothing is stopped first, so a second call before the sequence ends runs another
            // alongside it.
            StartCoroutine(GoTuto());
        }
    }
    private void Start()
    {
        // Checked only at Start, so deleting the key does not change the button until this object
        // starts again.
        if(PlayerPrefs.HasKey("WvsM_ReadyTuto"))
        {
            m_tutoBtn.SetActive(true);
        }
        else
        {
            m_tutoBtn.SetActive(false);
        }

    }

    public void ClearTutoSave()
    {
        print("delete");
        PlayerPrefs.DeleteKey("WvsM_ReadyTuto");
    }
    public void CancelTutorial()
    {
        StopAllCoroutines();
        m_panel.SetActive(false);
        m_image.SetActive(false);
    }
    /// <summary>
    /// m_panel stays shown when the sequence finishes; only CancelTutorial hides it.
    /// </summary>
    IEnumerator GoTuto()
    {
        m_panel.SetActive(true);
        yield return new WaitForSeconds(1.1f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);

        m_image.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_image.SetActive(false);

        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);

        m_image.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_image.SetActive(false);

        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);

        m_image.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_image.SetActive(false);

        yield return new WaitForSeconds(1.2f);
        m_image.SetActive(false);
    }

}
