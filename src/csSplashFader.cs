/*
 * Splash sequence run by a coroutine Start. It fades m_panel from its starting alpha toward clear,
 * holds for 로고보여주는시간 seconds, then fades back to black. Finally it sends Load_Scene with "Title"
 * to the object named Panel_SceneChange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csSplashFader : MonoBehaviour
{
    public Image m_panel;
    public float 페이드인속도;
    public float 페이드아웃속도;
    public float 로고보여주는시간;

    IEnumerator Start()
    {
        yield return null;
        while (true)
        {
            yield return null;
            // Lerp toward 0 slows as alpha falls, so the loop stops at 0.05 and snaps to 0. 페이드인속도
            // scales the rate.
            m_panel.color = new Color(0, 0, 0, Mathf.Lerp(m_panel.color.a, 0, Time.deltaTime * 페이드인속도));
            if (m_panel.color.a <= 0.05f)
            {
                print("OK");
                m_panel.color = new Color(0, 0, 0, 0);
                break;
            }
        }


        yield return new WaitForSeconds(로고보여주는시간);



        while (true)
        {
            yield return null;
            // Approaches 1 the same way, so it stops at 0.95 and snaps to fully black.
            m_panel.color = new Color(0, 0, 0, Mathf.Lerp(m_panel.color.a, 1, Time.deltaTime * 페이드아웃속도));
            if (m_panel.color.a >= 0.95f)
            {
                print("OK");
                m_panel.color = new Color(0, 0, 0, 1);
                break;
            }
        }
        GameObject ps = GameObject.Find("Panel_SceneChange");
        ps.SendMessage("Load_Scene","Title",SendMessageOptions.DontRequireReceiver);


        
    }

}
