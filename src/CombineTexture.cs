using UnityEngine;
using System.Collections;

/// <summary>
/// Shows what the tagged skin camera renders on an NGUI texture, drawing only on request.
/// </summary>
public class CombineTexture : MonoBehaviour {

	public Camera cam;
    public RenderTexture tex;
    // Use this for initialization
    void Awake()
    {
        var skinCamera = GameObject.FindGameObjectWithTag("SkinCamera");
        // Throws if no object has the "SkinCamera" tag.
        cam = skinCamera.GetComponent<Camera>();
    }
    void OnEnable()
    {
        tex = new RenderTexture(288, 320, 16);
        cam.targetTexture = tex;
        // Set after creation but before the first render in RefreshTextureC.
        tex.antiAliasing = 8;
        gameObject.GetComponent<UITexture>().mainTexture = tex;
        RefreshTexture();
    }

	public void RefreshTexture()
	{
		StartCoroutine (RefreshTextureC ());
	}

    /// <summary>
    /// The camera stays on for two frames so at least one render lands in the texture, then is
    /// turned off so it does not render each frame.
    /// </summary>
    IEnumerator RefreshTextureC()
    {
        tex.Release();
		cam.enabled = true;
        yield return null;
        yield return null;
        cam.enabled = false;
    }

    void OnDisable()
    {
        if (cam != null)
        {
            cam.targetTexture = null;
        }
        gameObject.GetComponent<UITexture>().mainTexture = null;
        // The texture is made in OnEnable, so it is destroyed here and cleared on the camera and
        // widget first.
        GameObject.Destroy(tex);
        tex = null;
    }
}
