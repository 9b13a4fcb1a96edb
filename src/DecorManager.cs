using System.Collections.Generic;

/// <summary>
/// The authored roadside decor layouts, one list per lane type; a section picks one at random and
/// tiles it along its road.
/// </summary>
public class DecorManager : SingletonComponent<DecorManager>
{
    public List<DecorMap> mapsL3 = new List<DecorMap>();
    public List<DecorMap> mapsL4 = new List<DecorMap>();

    List<DecorMap> GetMaps(LevelSection.LaneType laneType)
    {
        return laneType == LevelSection.LaneType.L3 ? mapsL3 : mapsL4;
    }

    public int RandomIdx(LevelSection.LaneType laneType)
    {
        return UnityEngine.Random.Range(0, GetMaps(laneType).Count);
    }

    public DecorMap GetMap(int idx, LevelSection.LaneType laneType)
    {
        return GetMaps(laneType)[idx];
    }
}
