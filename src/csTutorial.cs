/*
 * Plays a one-shot arrow hint. OnStartTutorial is private with no caller in this class; it stops
 * any run in progress and starts ArrowShow. ArrowShow shows the panel, blinks m_images three times
 * with sound effect 0, then hides both, about 1.3 s in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csTutorial : MonoBehaviour
{
    public GameObject m_images;
    public GameObject m_panel;

    void OnStartTutorial()
    {
        StopAllCoroutines();
        StartCoroutine(ArrowShow());
    }
    IEnumerator ArrowShow()
    {
        m_panel.SetActive(true);

        // One frame passes between showing the panel and the first flash.
        yield return null;
        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_images.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_images.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_images.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_images.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_images.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_panel.SetActive(false);
        m_images.SetActive(false);
    }
}
