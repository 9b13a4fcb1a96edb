/*
 * Spins the object about its local Y axis at speed degrees per second.
 */
using UnityEngine;

namespace Barrier
{
public class SelfRotate : MonoBehaviour {
	public float speed = 60;
	void Update () {
		transform.Rotate(0, speed * Time.deltaTime, 0);	
	}
}
}
