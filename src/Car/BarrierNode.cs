/*
 * AI node for a row of colored barrier balls, placed at the item's z: a lane is passable when its
 * ball matches the car's color or is ColorState.Null.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Car
{
    public class BarrierNode : BaseAINode
    {
        private LevelSection.BarrierBallItem item;
        /// <summary>
        /// Cleared and refilled by each GetPassableLane call, so a list already returned changes on
        /// the next call.
        /// </summary>
        List<int> passableLane = new List<int>(); 

        public BarrierNode(LevelSection.BarrierBallItem item)
            : base()
        {
            this.item = item;
            z = item.z;
        }

        public override List<int> GetPassableLane(ColorState color, LevelSection.LaneType laneType)
        {
            passableLane.Clear();
            if (Utils.IsSameColor(color, item.leftState) || item.leftState == ColorState.Null)
                passableLane.Add(0);
            if (Utils.IsSameColor(color, item.midState) || item.midState == ColorState.Null)
                passableLane.Add(1);
            if (Utils.IsSameColor(color, item.rightState) || item.rightState == ColorState.Null)
                passableLane.Add(2);
            // The fourth lane (index 3, from rightMost) counts only on four-lane sections.
            if (laneType == LevelSection.LaneType.L4)
            {
                if (Utils.IsSameColor(color, item.rightMost) || item.rightMost == ColorState.Null)
                    passableLane.Add(3);
            }
            return passableLane;
        }
    }
}
