/*
 * Moves this object forward by moveOffset on any frame where it has fallen more than maxDistance
 * behind the target along z.
 */
using UnityEngine;

public class AutoMoveRoad : MonoBehaviour {

    public Transform targetTrans;

    public float maxDistance;

    public Vector3 moveOffset;

    void Update() {
        var pos = transform.position;
        if (pos.z - targetTrans.position.z < -maxDistance) {
            transform.position = transform.position + moveOffset;
        }
    }
}
