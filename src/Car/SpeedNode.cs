/*
 * AI node for a speed item at its z: lanes whose item flags (left, mid, right, right_most) are set
 * count as passable.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Car
{
    public class SpeedNode : BaseAINode
    {
        private LevelSection.SpeedItem item;
        /// <summary>
        /// Cleared and refilled by each call, so a list already returned changes on the next call.
        /// </summary>
        List<int> passableLane = new List<int>(); 
        public SpeedNode(LevelSection.SpeedItem item)
            : base()
        {
            this.item = item;
            z = item.z;
        }

        public override List<int> GetPassableLane(ColorState color, LevelSection.LaneType laneType)
        {
            passableLane.Clear();
            if (item.left)
                passableLane.Add(0);
            if (item.mid)
                passableLane.Add(1);
            if (item.right)
                passableLane.Add(2);
            // right_most maps to lane 3 and is read only on four-lane sections.
            if (laneType == LevelSection.LaneType.L4)
            {
                if (item.right_most)
                    passableLane.Add(3);
            }
            return passableLane;
        }
    }
}
