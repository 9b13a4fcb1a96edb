/*
 * Copies the target's local position onto this object every frame and then adds offset.
 */
using UnityEngine;
using brinenor.unity.extension;

public class FollowLocalPosition : BaseMonoBehaviour
{
	public Transform target;
	public Vector3 offset;
	
	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;
	
	private Vector3 pos;

	// Update is called once per frame
	void Update ()
	{
		if(target)
		{
			// Starting from zero means an axis not followed ends up as just its offset component,
			// not this object's previous value.
			pos = Vector3.zero;
			if(followX) { pos.x = target.localPosition.x; }
			if(followY) { pos.y = target.localPosition.y; }
			if(followZ) { pos.z = target.localPosition.z; }
			
			pos += offset;
			
			cachedTransform.localPosition = pos;
		}
	}
}
