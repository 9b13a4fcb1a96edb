/*
 * Gathers the follower, the spline positioner and the child named "CarTrans" in Awake, and keeps
 * distance counters that Reset restores. Update has an empty body, so the component does no work
 * each frame.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Cs;
using Dreamteck.Splines;
using System.Collections.Generic;
using Car;

namespace Car
{
    public class SkidMarkManager : MonoBehaviour
    {
        const int MaxSize = 10;

        MyFollower follower;

        SimpleSplinePositioner positioner;

        Transform carTrans;

        Queue<GameObject> queue = new Queue<GameObject>();

        float passDis = 0;

        float lastDis = -1;

        Vector3 offsetY = new Vector3(0, 0.1f, 0);

        void Awake()
        {
            follower = GetComponent<MyFollower>();
            positioner = GetComponent<SimpleSplinePositioner>();
            carTrans = transform.Find("CarTrans");
            Reset();
        }

        void Update()
        {
        }

        public void Reset()
        {
            // -1 in lastDis marks that no distance has been recorded yet.
            lastDis = -1;
            passDis = 0;
        }
    }
}
