/*
 * Drives a full-screen Image used as a black fade. In scenes whose name contains "Battle", Awake
 * applies PlayManager's fog and shadow levels to RenderSettings and to the light tagged MainLight,
 * then fades the image out. Load_Scene fades the image to black and then starts loading the named
 * scene asynchronously. It has no direct caller in this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class csSceneChanger : MonoBehaviour {

    private Image m_img;

    private void Awake()
    {
        m_img = GetComponent<Image>();
        if (SceneManager.GetActiveScene().name.Contains("Battle"))
        {
            m_img.color = Color.black;
            print("csSceneChanger : fog :" + csSingleton<PlayManager>.instance.m_fogLevel);
            print("csSceneChanger : sha :" + csSingleton<PlayManager>.instance.m_shadowLevel);
            // Only a level of exactly 1 turns fog on.
            if (csSingleton<PlayManager>.instance.m_fogLevel == 1)
            {
                RenderSettings.fog = true;
            }
            else
            {
                RenderSettings.fog = false;
            }
            if (csSingleton<PlayManager>.instance.m_shadowLevel == 1)
            {
                // Level 1 gives hard shadows at the quality-settings resolution; any other value
                // turns shadows off.
                GameObject.FindGameObjectWithTag("MainLight").GetComponent<Light>().shadows = LightShadows.Hard;
                GameObject.FindGameObjectWithTag("MainLight").GetComponent<Light>().shadowResolution = LightShadowResolution.FromQualitySettings;
            }
            else
            {
                GameObject.FindGameObjectWithTag("MainLight").GetComponent<Light>().shadows = LightShadows.None;
            }
            StartCoroutine(Open_Scene());
        }
    }
    IEnumerator Open_Scene()
    {
        m_img.enabled = true;
        while (true)
        {
            yield return null;
            // Alpha starts at 1 and drops 0.1 per frame, so the fade lasts about ten frames
            // regardless of frame time.
            m_img.color = new Color(0, 0, 0, m_img.color.a - 0.1f);
            if (m_img.color.a <= 0)
            {
                break;
            }
        }
        m_img.enabled = false;

    }
    IEnumerator Load_Scene(string sceneName)
    {
        m_img.color = new Color(0, 0, 0, 0);

        m_img.enabled = true;
        while (true)
        {
            yield return null;
            // Alpha rises 0.25 per frame from 0, so the screen is fully black after four frames,
            // before loading starts.
            m_img.color = new Color(0, 0, 0, m_img.color.a + 0.25f);
            if (m_img.color.a >= 1)
            {
                break;
            }
        }
        SceneManager.LoadSceneAsync(sceneName);
    }
}
