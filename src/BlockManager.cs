using System.Collections.Generic;

/// <summary>
/// The authored road-block layouts: entry p blocks the lane pair (p, p + 1).
/// </summary>
public class BlockManager : SingletonComponent<BlockManager>
{
    public List<DecorMap> maps = new List<DecorMap>();

    public DecorMap Get(int pairIndex)
    {
        return maps[pairIndex];
    }
}
