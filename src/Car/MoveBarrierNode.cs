/*
 * AI node for a moving ball item, placed at the item's z; it reports no passable lanes, returning
 * a fresh empty list on every call.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Car
{
    public class MoveBarrierNode : BaseAINode
    {
        private LevelSection.MoveBallItem item;

        public MoveBarrierNode(LevelSection.MoveBallItem item)
            : base()
        {
            this.item = item;
            z = item.z;
        }

        public override List<int> GetPassableLane(ColorState color, LevelSection.LaneType laneType)
        {
            return new List<int>();
        }
    }
}
