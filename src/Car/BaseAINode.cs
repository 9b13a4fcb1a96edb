/*
 * Base for car AI nodes: each has a track distance z and reports which lane indices the car may
 * take there.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace Car
{
    public abstract class BaseAINode : IComparable<BaseAINode>
    {
        public float z;

        public abstract List<int> GetPassableLane(ColorState color, LevelSection.LaneType laneType);

        #region IComparable Members

        /// <summary>
        /// Orders nodes by z ascending, so a sort puts the nearest first.
        /// </summary>
        public int CompareTo(BaseAINode other)
        {
            if (this.z > other.z)
                return 1;
            else if (this.z < other.z)
                return -1;
            else
                return 0;
        }

        #endregion
    }
}
