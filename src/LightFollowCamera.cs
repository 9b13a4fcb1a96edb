using UnityEngine;

public class LightFollowCamera : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // Aims the light the same way as the main camera every frame.
        transform.forward = Camera.main.transform.forward;
    }
}
