/*
 * Runs a timed, first-visit tutorial of blinking hints on the ready screen. Three public entry
 * points each check the "WvsM_ReadyTuto" PlayerPrefs key and, only while it is absent, stop any
 * running coroutine and start one sequence. StartTutorial shows panels 2 and 3. On4 hides panel 3
 * and runs hints 4, 6 and 7. On8 clears hints 4 to 7 and runs panels 8 and 9. Every blinking hint
 * flashes three times with a sound effect. Only the sequence started by On8 writes the key, which
 * then disables all three entry points on later visits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csReady_TutorialManager : MonoBehaviour
{

    /// <summary>
    /// Hint objects blinked on and off; m_tuto4 stays shown while m_tuto4_THIS blinks.
    /// </summary>
    public GameObject m_tuto2;
    public GameObject m_tuto3;
    public GameObject m_tuto4, m_tuto4_THIS;
    public GameObject m_tuto6, m_tuto7, m_tuto8, m_tuto9;

    /// <summary>
    /// Step panels; m_tuto3_panel is shown by StartTutorial, and in this class only
    /// OnTutorial_4_Start hides it.
    /// </summary>
    public GameObject m_tuto2_panel;
    public GameObject m_tuto3_panel;
    public GameObject m_tuto4_panel;
    public GameObject m_tuto6_panel;
    public GameObject m_tuto7_panel;
    public GameObject m_tuto8_panel;
    public GameObject m_tuto9_panel;

    public void OnTutorialStart()
    {
        if(PlayerPrefs.HasKey("WvsM_ReadyTuto") == false)
        {
            // Stopping first keeps an earlier sequence from toggling the same objects alongside
            // the new one.
            StopAllCoroutines();
            StartCoroutine(StartTutorial());
        }
    }
    public void On4()
    {
        if (PlayerPrefs.HasKey("WvsM_ReadyTuto") == false)
        {
            StopAllCoroutines();
            StartCoroutine(OnTutorial_4_Start());
        }
    }
    public void On8()
    {
        if (PlayerPrefs.HasKey("WvsM_ReadyTuto") == false)
        {
            // A sequence from On4 that is stopped mid-blink can leave these active, so they are
            // hidden before panel 8 appears.
            m_tuto4.SetActive(false);
            m_tuto4_THIS.SetActive(false);
            m_tuto6.SetActive(false);
            m_tuto7.SetActive(false);

            StopAllCoroutines();
            StartCoroutine(OnTutorial_8_Start());
        }
    }
    /// <summary>
    /// Panel 8 and then panel 9 each get a 1.5 s lead-in, three blinks (0.2 s on and 0.2 s off
    /// twice, then 0.5 s on) and a 1.5 s pause, about 8.6 s in total.
    /// </summary>
    IEnumerator OnTutorial_8_Start()
    {
        m_tuto8_panel.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        // Sound effect 0 plays at the start of each flash.
        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto8.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto8.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto8.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto8.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto8.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_tuto8.SetActive(false);
        yield return new WaitForSeconds(1.5f);

        m_tuto8_panel.SetActive(false);
        m_tuto9_panel.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto9.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto9.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto9.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto9.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto9.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_tuto9.SetActive(false);
        yield return new WaitForSeconds(1.5f);

        m_tuto9_panel.SetActive(false);

        // The key is written only when the full sequence completes, so stopping it earlier or
        // leaving the scene replays the tutorial on the next visit.
        PlayerPrefs.SetInt("WvsM_ReadyTuto", 1);
    }
    /// <summary>
    /// Hides panel 3 and keeps m_tuto4 up while m_tuto4_THIS blinks. After a 2.1 s gap it blinks
    /// m_tuto6, and after another 2.1 s it blinks m_tuto7. It writes no key.
    /// </summary>
    IEnumerator OnTutorial_4_Start()
    {
        m_tuto3_panel.SetActive(false);

        m_tuto4.SetActive(true);
        yield return new WaitForSeconds(1.1f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto4_THIS.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto4_THIS.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto4_THIS.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto4_THIS.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto4_THIS.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_tuto4_THIS.SetActive(false);
        yield return new WaitForSeconds(1.2f);

        m_tuto4.SetActive(false);
        yield return new WaitForSeconds(2.1f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto6.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto6.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto6.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto6.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto6.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_tuto6.SetActive(false);
        yield return new WaitForSeconds(2.1f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto7.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto7.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto7.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto7.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto7.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_tuto7.SetActive(false);
    }
    /// <summary>
    /// Uses the same blink pattern as the panel 8/9 sequence, first for m_tuto2 and then for
    /// m_tuto3, and ends with a one-frame yield after the final pause.
    /// </summary>
    IEnumerator StartTutorial()
    {
        m_tuto2_panel.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto2.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto2.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto2.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto2.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_tuto2.SetActive(false);
        yield return new WaitForSeconds(1.5f);

        m_tuto2_panel.SetActive(false);
        m_tuto3_panel.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto3.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto3.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto3.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_tuto3.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        csSingleton<SndManager>.instance.PlaySoundEffect(0);
        m_tuto3.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_tuto3.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        yield return null;
    }
}
