using UnityEngine;

/// <summary>
/// Prints the name of this object's root transform when it starts.
/// </summary>
public class csTestRoot : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        print(transform.root.name);
	}
}
