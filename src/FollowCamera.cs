/*
 * Each LateUpdate, unless playAni is set, places the camera distance units behind the target along
 * its forward axis plus offset and aims it at a point 10 units ahead of the target.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
    public Vector3 offset = new Vector3(0, 3, 0);
	public float distance = 9;
	public Transform target;
	public bool playAni = false;
	
	private Vector3 pos;
	private Vector3 lookAtPos;

	void LateUpdate () {
		UpdateCamera();
	}
    
    public void Reset()
    {
        UpdateCamera();
    }
    
    void UpdateCamera()
    {
        if (playAni)
            return;
        lookAtPos = target.position + Vector3.Normalize(target.transform.forward) * 10;
        transform.position = target.position - Vector3.Normalize(target.transform.forward) * distance + offset;
        transform.LookAt(lookAtPos);
    }
}
