using UnityEngine;

/// <summary>
/// Immediately loads the _LaunchGame scene.
/// </summary>
public class EmptyLaunch : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
    {
        Application.LoadLevel ("_LaunchGame");
    }
}
