using UnityEngine;

public class csSelfZoom : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // PingPong over 0.5 keeps the scale between 0.7 and 1.2, giving about 0.3 s per swing.
        float value = Mathf.PingPong(Time.time * 3.33f, 0.5f);

        transform.localScale = new Vector3(0.7f + value, 0.7f + value, 0.7f + value);

    }
}
