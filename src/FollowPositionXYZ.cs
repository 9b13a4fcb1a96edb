/*
 * Copies chosen world axes of the target's position onto this object each frame; axes not followed
 * are set to 0 rather than kept.
 */
using UnityEngine;
using brinenor.unity.extension;

public class FollowPositionXYZ : BaseMonoBehaviour
{
	public Transform target;
	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;
	
	private Vector3 pos;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(target)
		{
			pos.Set(0,0,0);
			if(followX) { pos.x = target.position.x; }
			if(followY) { pos.y = target.position.y; }
			if(followZ) { pos.z = target.position.z; }
			cachedTransform.position = pos;
		}
	}
}
