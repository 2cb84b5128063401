using UnityEngine;

/// <summary>
/// Spins the object clockwise about Z by 7 degrees every frame, so the speed follows the frame
/// rate.
/// </summary>
public class csRotater : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
    {
        transform.Rotate(new Vector3(0, 0, -7));
	}
}
