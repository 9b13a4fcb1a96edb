/*
 * Grays out or restores every child renderer through the shader properties _GrayColor and
 * _GrayAmount; the renderer list is collected once, on Start or first use, and ReCache makes the
 * next call collect it again.
 */
using UnityEngine;
using brinenor.unity.extension;

namespace Car
{
public class CachedMaterialColor : BaseMonoBehaviour
{
	bool isCached = false;
	public Color grayColor = new Color (107f / 255, 149f / 255, 155f / 255);
	public float grayScale = 0.8f;
	// Use this for initialization
	void Start ()
	{
		CacheColor ();
	}
	public void ReCache ()
	{
		isCached = false;
	}
	Renderer[] renderers;
	void CacheColor ()
	{
		if (isCached)
			return;
		isCached = true;
		renderers = GetComponentsInChildren<Renderer> ();
	}
	public void SetBlack ()
	{
		CacheColor ();
		for (int i = 0; i < renderers.Length; i++) {
			// Reading .material gives each renderer its own material instance, so shared materials
			// are left unchanged.
			if (renderers [i].material.HasProperty ("_GrayColor")) {
				renderers [i].material.SetColor ("_GrayColor", grayColor);
			}
			if (renderers [i].material.HasProperty ("_GrayAmount")) {
				renderers [i].material.SetFloat ("_GrayAmount", grayScale);
			}            
		}
	}
	public void SetOrigin ()
	{
		CacheColor ();
		for (int i = 0; i < renderers.Length; i++) {
			renderers [i].material.SetFloat ("_GrayAmount", 0);
		}
	}
}
}
