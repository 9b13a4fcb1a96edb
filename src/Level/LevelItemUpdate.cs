using System;
using System.Collections.Generic;

namespace Level
{
    /// <summary>
    /// Streams a section's items by distance: the items are sorted by z, Load hands them to the
    /// loader in order until it declines one, and Release hands loaded items back, in the same
    /// order, until one is not yet passed.
    /// </summary>
    public class LevelItemUpdate<T> where T : LevelSection.IRecycleObj<T>
    {
        List<T> items;
        int loadIdx;
        int releaseIdx;

        public LevelItemUpdate(List<T> items)
        {
            this.items = items;
            items.Sort();
        }

        public void Load(Func<T, bool> loader)
        {
            while (loadIdx < items.Count && loader(items[loadIdx]))
            {
                ++loadIdx;
            }
        }

        public void Release(float carDistance)
        {
            while (releaseIdx < loadIdx && items[releaseIdx].Release(carDistance))
            {
                ++releaseIdx;
            }
        }
    }
}
