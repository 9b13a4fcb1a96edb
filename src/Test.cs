using UnityEngine;

public class Test : MonoBehaviour 
{
	// Use this for initialization
    private void Start()
    {
        // Only touches TTUIRoot.Instance, which forces the UI root singleton to be created.
        var uiRoot = brinenor.ui.TTUIRoot.Instance;
	}
	
	// Update is called once per frame
	private void Update ()
    {
	
	}
}
