/*
 * Extension and static helpers for Unity transforms and NGUI widgets. They place objects under
 * parents, measure distance on the x-z ground plane, walk and clear descendants, and set layer,
 * tag and active state across hierarchies. Several helpers build on getAllChildren here and on
 * GetComponentOrNew from the GameObjects extensions. Button wiring replaces any earlier click
 * handlers with one that runs the callback and then plays a sound chosen by BtnType. Fading runs
 * 50 steps 0.02 s apart on the shared TimeHandler, then restores full alpha and deactivates the
 * object.
 */
using System;
using UnityEngine;
using jalriNor.Devs;
using jalriNor.Unity.GameObjects;
using Random=UnityEngine.Random;

public static class GameObjectHelper
{
	/// <summary>
	/// Reparents the transform, then zeroes its local position and rotation; local scale is left as
	/// it was.
	/// </summary>
	public static void SetParentZero(this Transform a, Transform p)
	{
		a.parent = p;
		a.ZeroLocalPosRot();
	}
	public static void SetPos2Rot(this Transform a, Transform b)
	{
		a.position = b.position;
		a.rotation = b.rotation;
	}
	public static void SetPos2Rot(this Transform a, Vector3 pos, Vector3 rot)
	{
		a.position = pos;
		a.eulerAngles = rot;
	}
	/// <summary>
	/// Distance on the x-z plane with height ignored: positions (0,5,0) and (3,0,4) give 5.
	/// </summary>
	public static float Dist2DFrom(this Transform a, Transform b)
	{
		return Vector2.Distance(new Vector2(a.position.x, a.position.z), 
			new Vector2(b.position.x, b.position.z));
	}
	/// <summary>
	/// Distance of the world position from the origin on the x-z plane; y is ignored.
	/// </summary>
	public static float Magnitude2D(this Transform t)
	{
		return Mathf.Sqrt(t.position.x * t.position.x + t.position.z * t.position.z);
	}

	static public void print(string message)
	{
		Logger.D(message);
	}
	
	public enum BtnType
	{
		Normal,
		Back,
		SwitchPage,
		SwitchItem,
		Play,
		Locked,
		None,
	}
	
	// NOT include self
	public static Transform[] getAllChildren (this Transform parent)
	{
		// GetComponentsInChildren includes the parent itself, so the result array is one shorter
		// and the parent is skipped when copying. Inactive objects are listed too, so the parent
		// is there even when it is inactive.
		var allChildren = parent.GetComponentsInChildren<Transform>(true);
		var allChildrenWithoutMySelf = new Transform[allChildren.Length - 1];
		int idx = 0;
		
		// idx advances only for entries other than the parent, so it ends equal to the result
		// length; a transform with no children gives an empty array.
		for (int i = 0; i < allChildren.Length; i++) {
			if (allChildren[i] != parent) {
				allChildrenWithoutMySelf [idx++] = allChildren[i];	
			}
		}
		return allChildrenWithoutMySelf;
	}
	


	/// <summary>
	/// Destroys each descendant, at any depth, whose name contains any of the given substrings;
	/// with no substrings nothing is removed. The list is taken once before the loop, so destroying
	/// a child also takes its descendants out of the scene.
	/// </summary>
	public static void ClearChildren (this Transform p, params string[] contains)
	{
		Transform[] children = p.getAllChildren();
		
		for (int i = 0; i < children.Length; i++) {
			
			// A descendant of a child destroyed earlier in the loop is already gone; reading its
			// name would throw.
			if (children[i] == null)
				continue;
			bool shouldClear = false;
			
			for (int c = 0; c < contains.Length; ++c)
			{
				if (children[i].name.Contains(contains[c]))
				{
				
					shouldClear = true;
					break;
				}
				
			}
			if (!shouldClear)
				continue;
			// DestroyImmediate removes the object at once, with its descendants.
			UnityEngine.Object.DestroyImmediate(children[i].gameObject);
			
		}
	}
	
	/// <summary>
	/// Searches all descendants but not the transform itself for an exact name match, and returns
	/// the first one in GetComponentsInChildren order, or null.
	/// </summary>
	public static Transform FindFromAllChildren(Transform transform, string name)
	{
		var children = transform.getAllChildren();
		
		if (children == null)
			return null;
		foreach (Transform child in children) {
			if (child.name == name)
				return child;
		}
		
		return null;
	}

	public static void SetActiveAll(Transform root,bool active)
	{
		// Sets every descendant, inactive ones included, as well as the root, so each object's
		// own active flag ends up equal to the argument.
		var joints = root.GetComponentsInChildren<Transform>(true);
		foreach (Transform  joint in joints) 
		{
			joint.gameObject.active = active;
		}
		
		root.gameObject.active = active;
	}
	
	/// <summary>
	/// Reparents and resets local scale to one and local position and rotation to zero;
	/// SetParentZero does the same but keeps the scale.
	/// </summary>
	public static void AddChild(Transform parent, Transform child)
	{
		child.parent = parent;
		child.localScale = Vector3.one;
		child.localPosition = Vector3.zero;
		child.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// With isRecursive, every active descendant is set too; GetComponentsInChildren without true
	/// skips inactive objects, so their layer stays as it was.
	/// </summary>
	public static void SetLayer(this Transform obj, int layer, bool isRecursive)
	{
		obj.gameObject.layer = layer;

		if (isRecursive) {
			var children = obj.GetComponentsInChildren<Transform>();
			for (int i = 0; i < children.Length; i++) {
				if (children[i] != null) {
					children[i].gameObject.layer = layer;
				}
			}
		}
	}
	
	
	public static void SetLayer(this GameObject obj, int layer, bool isRecursive)
	{
		obj.transform.SetLayer(layer, isRecursive);
	}
	
	public static void SetLayer(this Transform obj, string layerName, bool isRecursive)
	{
		obj.SetLayer(LayerMask.NameToLayer(layerName), isRecursive);
	}
	
	/// <summary>
	/// Recursion works as in SetLayer, reaching only active descendants.
	/// </summary>
	public static void SetTag(this Transform obj, string tag, bool isRecursive)
	{
		obj.tag = tag;
		
		if (isRecursive) {
			var children = obj.GetComponentsInChildren<Transform>();
			for (int i = 0; i < children.Length; i++) {
				if (children[i] != null) {
					children[i].tag = tag;
				}
			}
		}
	}
	
	/// <summary>
	/// Attachs the button script.
	///</summary>
	/// <returns>
	/// The button script.
	/// </returns>
	public static UIButton AddButtonScript(this GameObject obj, EventDelegate.Callback callback, BtnType type = BtnType.Normal, bool clearColor = false, bool enableColorTween = true, bool buttonScale = false)
	{
		
		// The object must already carry a UIWidget. Collider auto-resizing is turned on, and a
		// BoxCollider is added if absent before ResizeCollider is called.
		UIWidget w = obj.GetComponent<UIWidget>();
		w.autoResizeBoxCollider = true;
		var collider = obj.GetComponentOrNew<BoxCollider>();
		w.ResizeCollider(true);
		
		var ui = obj.GetComponentOrNew<UIButton>();
		
		// The wrapper runs the caller's callback first, then plays the page-switch sound for
		// SwitchPage and the standard button sound for every other type.
		EventDelegate.Callback proxyCallback = () => {

			callback();
			if(type == BtnType.SwitchPage)
				Song.Unity.SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_SWITCH_PAGE,true);
			else	
			Song.Unity.SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_BUTTON,true);
		};
		
		// AddWithClear empties onClick first, so calling this again on the same object replaces
		// the handler instead of stacking a second one.
		EventDelegate.AddWithClear(ui.onClick, proxyCallback);
		
		// Sets the hover, pressed, disabled and default colours all to white.
		if(clearColor)
		{
			ui.hover = ui.pressed = ui.disabledColor = ui.defaultColor = Color.white;
			ui.defaultColor = Color.white;
		}
		
		
		// Adds or reuses a UIButtonScale on the widget with a pressed scale of 0.9 on each axis.
		if(buttonScale)
		{
			UIButtonScale s = w.gameObject.GetComponentOrNew<UIButtonScale>();
			s.tweenTarget = w.transform;
			s.PressedScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		
		return ui;
	}
	

	/// <summary>
	/// Calls the named method through SendMessage on every scene object of the given type, whether
	/// it is a component or a GameObject.
	/// </summary>
	public static void SendMessageToSceneObjects(Type type, string method)
	{
		foreach (var obj in GameObject.FindSceneObjectsOfType(type)) {
			
			if( obj is Component )
				((Component)obj).SendMessage(method);
			else if (obj is GameObject)
				((GameObject)obj).SendMessage(method);
		}
	}
	
	/// <summary>
	/// Sets the active state of the object and all its descendants, then calls onFinished at once
	/// in the same call.
	/// </summary>
	public static void SetActive(this Transform obj, bool active, Action onFinished = null)
	{
		
		obj.gameObject.SetActiveRecursively(active);
		
		if (onFinished != null)
			onFinished();
		
		
	}
	
	public static void FadeHide(this Transform obj, Action onFinished = null)
	{
		var ws = obj.GetComponentsInChildren<UISprite>();
		
		// The sprite list is taken once at call time. Each of the 50 ticks 0.02 s apart sets every
		// sprite's alpha to (totTime - time) / totTime; for example, time 25 of totTime 50 gives
		// 0.5.
		Song.Unity.SingletonScript<Util.TimeHandler>.Instance.Default.Schedule(0.02f, 50, (time, totTime) => {
			
			for (int i = 0 ; i < ws.Length; ++i) {
				Color c = ws[i].color;
				c.a = (float)(totTime - time) / totTime;
				ws[i].color = c;
			}
			
		}, null, () => {
			
			// Alpha goes back to 1 before the object is deactivated, so the sprites are fully
			// opaque the next time it is shown.
			for (int i = 0 ; i < ws.Length; ++i) {
				Color c = ws[i].color;
				c.a = 1;
				ws[i].color = c;
			}
			
			obj.gameObject.SetActiveRecursively(false);
			
			if (onFinished != null)
				onFinished();
		});
		
		
	}
	
	/// <summary>
	/// Finds a child by relative path, activates it and its descendants, then attaches the button
	/// with colour tweening and scaling at their defaults; returns null when the path matches
	/// nothing.
	/// </summary>
	public static UIButton AddButtonScriptInChild(this Transform obj, string path, EventDelegate.Callback callback, BtnType type = BtnType.Normal, bool clearColor = false)
	{
		Transform trans  = obj.Find(path);
		if(trans != null)
		{
			trans.SetActive(true);
			NGUITools.SetActive(trans.gameObject, true);
			return trans.gameObject.AddButtonScript(callback, type, clearColor);
		}
		return null;
	}
	
	
	/// <summary>
	/// Uses the transform's own UIWidget as the slider's foreground.
	/// </summary>
	public static UISlider AddSlider(this Transform t)
	{
		UISlider slider = t.gameObject.GetComponentOrNew<UISlider>();
		slider.foregroundWidget = t.GetComponent<UIWidget>();
		return slider;
	}
	
	public static void UIHide(this GameObject t)
	{
		t.transform.UIHide();
	}
	
	/// <summary>
	/// Activates the object with all its descendants, then each ancestor up to the root, so the
	/// object ends up active in the hierarchy; the ancestors' other children are left as they were.
	/// </summary>
	public static void UIShow(this Transform t)
	{
		t.gameObject.SetActiveRecursively(true);

		var p = t.parent;
		while (p != null) {
			p.gameObject.SetActive(true);
			p = p.parent;
		}
	}
	
	/// <summary>
	/// Deactivates only the object and its descendants; its ancestors stay active.
	/// </summary>
	public static void UIHide(this Transform t)
	{
		t.gameObject.SetActiveRecursively(false);
	}
	
	public static void UIShow(this GameObject t)
	{
		t.transform.UIShow();
	}
}
