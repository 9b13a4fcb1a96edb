/*
 * Steers the car between lanes from a queue of AI nodes kept in the order given to SetAINodes.
 * Play records the car's color and clears the checked set before steering starts. While on, Update
 * proceeds only on ticks where acc.Update() returns true, drops nodes the car has passed, and once
 * the front node is within DIS ahead picks the passable lane closest to the current one and calls
 * SetCarLane.
 */
using UnityEngine;
using brinenor.unity.extension;
using System.Collections;

using System;
using System.Collections.Generic;

namespace Car
{
    public class CarAI : BaseMonoBehaviour
    {
        public CarManager car;

        /// <summary>
        ///  Left as false;
        /// </summary>
        public bool on = false;

        /// <summary>
        /// How far ahead of the car, in follower distance, a node starts being checked.
        /// </summary>
        public const float DIS = 550;

        Queue<BaseAINode> aiNodes = new Queue<BaseAINode>();

		TimeAcc acc = new TimeAcc(0.01f, false);

        /// <summary>
        /// Keys are node hash codes marking nodes already checked; a checked node is handled again
        /// only if the car's color has changed since checkColor was recorded.
        /// </summary>
        Dictionary<int, bool> isCheck = new Dictionary<int, bool>();
        public ColorState checkColor;
        int curLane;

        public void SetAINodes(List<BaseAINode> nodes)
        {
            aiNodes.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                aiNodes.Enqueue(nodes[i]);
            }
        }

        public void Play()
        {
            checkColor = car.apperance.ColorState;
            isCheck.Clear();
            on = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (!on)
                return;
            if (aiNodes.Count == 0)
                return;
			if(!acc.Update()) return;

            BaseAINode node = aiNodes.Peek();
            // A node stays current until the car is 5 units past it; a node at z 100 is dropped
            // once curDistance reaches 105.
            while (car.follower.curDistance >= node.z + 5)
            {
                aiNodes.Dequeue();
                if (aiNodes.Count == 0)
                    return;
                node = aiNodes.Peek();
            }
            int hash = node.GetHashCode();
            if (!isCheck.ContainsKey(hash) || checkColor != car.apperance.ColorState)
            {
                // With curDistance 0 and DIS 550, a node at z 500 is handled now, while one at z
                // 600 waits for later ticks.
                if (car.follower.curDistance + DIS >= node.z)
                {
                    isCheck[hash] = true;
                    checkColor = car.apperance.ColorState;
                    List<int> passableLane = node.GetPassableLane(checkColor, car.curLevelSection.laneType);
                    // Keeps the passable lane nearest curLane; from lane 2 with lanes 0 and 3
                    // passable, lane 3 (distance 1) wins, and ties keep the lower index.
                    int lane = passableLane[0];
                    int distance = Mathf.Abs(curLane - lane);
                    for (int i = 1; i < passableLane.Count; i++)
                    {
                        int dis = Mathf.Abs(curLane - passableLane[i]);
                        if (dis < distance)
                        {
                            distance = dis;
                            lane = passableLane[i];
                        }
                    }
                    curLane = lane;
                    car.SetCarLane(curLane);
                }
            }
        }
    }

}
