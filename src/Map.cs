/*
 * Wraps one map segment made of a road spline, its LevelSection and optional mountains. The Road
 * and LevelSection properties and GetLevelSection fall back to the first matching child component
 * when no serialized reference is set, and they cache what they find. SetRoadSkin loads the
 * material of the road chosen in GameContext and applies it to the spline's renderer and the
 * section. Release returns the section's barrier items and the front-road object to the pool.
 */
using Dreamteck.Splines;
using UnityEngine;
using Song.Unity.GameObjects;
using jalriNor.Excel;

public class Map : MonoBehaviour
{
    [SerializeField]
    private SplineComputer road;

    [SerializeField]
    private LevelSection levelSection;

    public Transform mountains;

    public bool isBridge = false;
    /// <summary>
    /// The child lookup runs only while the field is null, and its result is cached in the field.
    /// </summary>
    public SplineComputer Road
    {
        get
        {
            if (road == null)
            {
                road = GetComponentInChildren<SplineComputer>();
            }
            return road;
        }
    }

    public LevelSection LevelSection
    {
        get 
        {
            if (levelSection == null)
            {
                levelSection = GetComponentInChildren<LevelSection>();
            }
            return levelSection;
        }
    }

    private GameObject cullFrontRoad;

    void Awake()
    {
        if (road == null)
        {
            road = GetComponentInChildren<SplineComputer>();
        }
        if (levelSection == null)
        {
            levelSection = GetComponentInChildren<LevelSection>();
        }
    }

    public LevelSection GetLevelSection()
    {
        if (levelSection == null)
        {
            levelSection = GetComponentInChildren<LevelSection>();
        }
        return levelSection;
    }

    public void SetRoadSkin(string id)
    {
        // The road config comes from GameContext.road_config.
        var road = Song.Unity.SingletonScript<GameModel>.Instance.GetRoad(GameContext.Instance.road_config);
        var renderer = Road.GetComponent<Renderer>();
        var mat = Song.Unity.SingletonScript<ObjectPoolMgr>.Instance.LoadRes<Material>(road.mPath, false);

        if (isBridge)
        {
            renderer.sharedMaterial = mat;
        }
        else
        {
            renderer.sharedMaterial = mat;
        }
        // This uses the field directly, so it relies on Awake or an earlier lookup having filled
        // levelSection.
        levelSection.SetRoadSkin(mat);
    }

    public void Set()
    {
    }

    public void Disable()
    {
        // Deactivates this map's whole hierarchy.
        this.transform.gameObject.SetActiveRecursively(false);
    }

    public void Release()
    {
        levelSection.ReleaseAllBarrierItems();

        Song.Unity.SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(cullFrontRoad);
    }

    public void Init()
    {
    }

    public enum AdaptType
    {
        _33,
        _34,
        _43
    }
}
