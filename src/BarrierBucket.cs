/*
 * A colored bucket barrier: contact passes ColorState to the car, clears isReset and moves the
 * parent to GameConfig.MAX_POS, while Reset re-enables the collider, sets isReset and hides the
 * linked SpecialMiss object.
 */
using UnityEngine;

public class BarrierBucket : AbsBarrier
{
    public ColorState ColorState;
    public SpecialMiss miss;
    public bool isReset = false;
	static int lastBarrierID = -1;
	Transform _child;
	Transform child {
		get {
			if (_child == null) {
				_child = transform.GetChild(0);
			}
			return _child;
		}
	}
    
    override protected void Collide(Collider other)
    {
        if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
        {
            Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnCollideBucket(ColorState);
        }
	    isReset = false;
		transform.parent.localPosition =  GameConfig.MAX_POS;
		
    }
    
    public override void Reset()
    {
        base.Reset();
        // collider is the component shortcut to this object's own Collider.
        collider.enabled = true;
        this.isReset = true;
        if (miss)
            GameObjectHelper.SetActive(miss.transform, false);
    }
}
