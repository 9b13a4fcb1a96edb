using UnityEngine;


/// <summary>
/// Base for track pieces; subclasses put the reaction to the car in Collide.
/// </summary>
public abstract class AbsBarrier : MonoBehaviour
{
    protected abstract void Collide(Collider other);

    void OnTriggerEnter(Collider collider)
    {
        // Trigger contacts count only for colliders tagged "Car" (the car's), while solid
        // collisions pass through with no tag check.
        if (collider.tag == "Car") {
            OnCollide (collider);
        }		
    }


	void OnCollisionEnter(Collision collisionInfo)
	{
        OnCollide(collisionInfo.collider);		
	}
    
    void OnCollide(Collider collider)
	{
        Collide(collider);
    }
    
    /// <summary>
    /// Reset the scene, should not transform the scene.
    /// </summary>
    virtual public void Reset()
    {
    }
}
