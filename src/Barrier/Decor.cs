/*
 * A barrier that does nothing on contact; its Reset puts the first child back at zero local
 * position and rotation and sets any SimpleSplinePositioner's _position to -100.
 */
using UnityEngine;
using Dreamteck.Splines;


namespace Barrier
{
public class Decor : AbsBarrier
{

	public bool lod = true;
	Transform child;
	void Awake() {
		child = transform.GetChild(0);
	}

    override protected void Collide(Collider other)
    {
    
    }
    
    public override void Reset()
    {
        base.Reset();
        if (child)
        {
            child.localPosition = Vector3.zero;
            child.localEulerAngles = Vector3.zero;
        }
        var sp = this.GetComponent<SimpleSplinePositioner>();
		if (sp) {
			sp._position = -100;
		}
        
    }
}
}
