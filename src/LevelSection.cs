/*
 * Builds and streams the contents of one road section laid along a Dreamteck spline: pooled
 * barrier balls, colour-change gates, moving balls, speed pads, fence blocks, gas, roadside decor,
 * and start and end pieces. PreLoad must run first; it may swap red and yellow in Endless mode,
 * wraps each serialized item list in a LevelItemUpdate tracker, and loads what lies near the road
 * start. After that Update, gated by a timer, loads items and decor ahead of the car and hands
 * passed ones back to the ObjectPoolMgr while the car follows this section. Placed objects go
 * through PlaceBarrier, which binds a SimpleSplinePositioner to this section.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Control;
using Song.Unity.GameObjects;
using Car;
using jalriNor.Cs;
using jalriNor.Unity;
using Song.Unity;
using Level;
using DorraTo.UnityExtension;
using jalriNor.Unity.GameObjects;
using Barrier;
using Dreamteck.Splines;

/// <summary>
/// One road segment that owns its serialized level data and the pooled objects created from it, and
/// serves as the spline user for their positioners.
/// </summary>
public class LevelSection : SimpleSplineUser
{
    /// <summary>
    /// Decor windows loaded up front by PreLoad (indices 0, 1 and 2). Update then loads the window
    /// two past the car's current one, so the car's window and the next two are loaded.
    /// </summary>
    private const int PreLoadDecorMapNum = 3;

	/// <summary>
	/// Lateral offsets of the left and right lanes on a three-lane road, passed as offsetX to
	/// PlaceBarrier; four-lane placements use their own literal offsets.
	/// </summary>
	private const float LEFT_OFFSET = -2.0f;
	private const float RIGHT_OFFSET = 2.0f;
	/// <summary>
	/// Bridge sections skip decor, the start piece and Update streaming; PreLoad loads all their
	/// speed pads at once and gives them fixed boost values.
	/// </summary>
	public bool isBridge;
	public LaneType laneType;

    /// <summary>
    /// One row of up to four coloured balls at distance z, one slot per lane; a lane whose state is
    /// NONE gets no object. The GameObject slots are filled by LoadBarrierBall or LoadGas and
    /// cleared by Reset before each load.
    /// </summary>
    [Serializable]
    public class BarrierBallItem : IRecycleObj<BarrierBallItem>
    {
        [HideInInspector]
        public GameObject barrierBallLeft;
        [HideInInspector]
        public GameObject barrierBallMid;
        [HideInInspector]
        public GameObject barrierBallRight;
        [HideInInspector]
        public GameObject barrierRightMost;
        [HideInInspector]
        public Vector3 pos;
        [HideInInspector]
        public Vector3 dir;
		[HideInInspector]
		public GameObject objArrow;
        public ColorState leftState;
        public ColorState midState;
        public ColorState rightState;
        public ColorState rightMost;
        public bool arrow;
        public float z;

        public void Reset()
        {
            // Clearing every slot keeps objects from an earlier load out of this one; lanes left
            // empty stay null, and SetMissEnable and the pool release calls then receive null for
            // them.
            barrierBallLeft = barrierBallRight = barrierBallMid = barrierRightMost = objArrow = null;
        }

        public override bool Release(float carDis)
        {
            // Example: with z = 300 the row stays out until the car distance passes 300 +
            // PassReleaseDis; returning true reports the row as released.
            if (carDis > z + GameConfig.PassReleaseDis)
            {
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(barrierBallLeft);
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(barrierBallMid);
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(barrierBallRight);
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(barrierRightMost);
				SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(objArrow);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Orders rows by z ascending, from the road start towards its end; equal distances compare
        /// as 0.
        /// </summary>
        public override int CompareTo(BarrierBallItem other)
        {
            if (z > other.z)
            {
                return 1;
            }
            if (z < other.z)
            {
                return -1;
            }
            return 0;
        }
    }
    /// <summary>
    /// A colour-change gate at distance z; isLoaded keeps LoadChange from creating it a second
    /// time.
    /// </summary>
    [Serializable]
    public class BarrierChangeItem : IRecycleObj<BarrierChangeItem>
    {
        [HideInInspector]
        public bool isLoaded;
        [HideInInspector]
        public GameObject barrierChange;
        public ColorState change;
        public float z;
        [HideInInspector]
        public Vector3 pos;
        [HideInInspector]
        public Vector3 dir;

        public override bool Release(float carDis)
        {
            isLoaded = false;
            if (carDis > z + GameConfig.PassReleaseDis)
            {
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(barrierChange);
                return true;
            }
            return false;
        }

        public override int CompareTo(BarrierChangeItem other)
        {
            if (z > other.z)
            {
                return 1;
            }
            if (z < other.z)
            {
                return -1;
            }
            return 0;
        }
    }
    /// <summary>
    /// A single ball animated sideways across the road by MoveAnimation; x is its starting lateral
    /// offset, and a speed of 0 is replaced by GameConfig.Default_Move_Speed on load. Coin items
    /// use this type as well.
    /// </summary>
    [Serializable]
    public class MoveBallItem : IRecycleObj<MoveBallItem>
    {
        [HideInInspector]
        public GameObject moveBall;
        public ColorState ColorState;
        public float x;
        public float z;
        public bool isLeft;
        [HideInInspector]
        public Vector3 pos;
        [HideInInspector]
        public Vector3 dir;
        public float speed = 4.5f;

        public override bool Release(float carDis)
        {
            if (carDis > z + GameConfig.PassReleaseDis)
            {
                // An item whose colour is none got no object to stop.
                if (moveBall)
                {
                    // The animation is stopped before the object goes back to the pool.
                    moveBall.GetComponentInChildren<MoveAnimation> ().Stop ();
                }
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(moveBall);
                return true;
            }
            return false;
        }

        public override int CompareTo(MoveBallItem other)
        {
            if (z > other.z)
            {
                return 1;
            }
            if (z < other.z)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// A row of speed pads at distance z; each bool asks for a pad in that lane, and right_most is
    /// honoured only on four-lane roads. Reset clears the slots before each load.
    /// </summary>
    [Serializable]
    public class SpeedItem : IRecycleObj<SpeedItem>
    {
        [HideInInspector]
        public GameObject speedLeft;
        [HideInInspector]
        public GameObject speedMid;
        [HideInInspector]
        public GameObject speedRight;
        [HideInInspector]
        public GameObject speedRightMost;
        public bool left;
        public bool mid;
        public bool right;
        public bool right_most;
        public float z;
        [HideInInspector]
        public Vector3 pos;
        [HideInInspector]
        public Vector3 dir;
        public float speedUp = 5f;
        public float speedUpTime = 2f;

        public void Reset()
        {
            speedLeft = speedMid = speedRight = speedRightMost = null;
        }

        public override bool Release(float carDis)
        {
            if (carDis > z + GameConfig.PassReleaseDis)
            {
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(speedLeft);
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(speedMid);
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(speedRight);
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(speedRightMost);
                return true;
            }
            return false;
        }

        public override int CompareTo(SpeedItem other)
        {
            if (z > other.z)
            {
                return 1;
            }
            if (z < other.z)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Only Fence exists; RoadBlockItem.type holds it.
    /// </summary>
    public enum BlockType
    {
        Fence,
    };
    /// <summary>
    /// Fence blocks at distance z. The six flags p0 to p5 must include at least one adjacent pair
    /// that is set for LoadRoadBlocks to pick a layout; blocks holds the pooled objects of the
    /// current load.
    /// </summary>
    [Serializable]
    public class RoadBlockItem : IRecycleObj<RoadBlockItem>
    {
        public BlockType type;
        public float z;
        public bool p0;
        public bool p1;
        public bool p2;
        public bool p3;
        public bool p4;
        public bool p5;
        [HideInInspector]
        public List<GameObject> blocks = new List<GameObject>(6);
        public ColorState color = ColorState.RED;

        public override bool Release(float carDis)
        {
            if (carDis > z + GameConfig.PassReleaseDis)
            {
                for (int i = 0; i < blocks.Count; ++i)
                {
                    SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(blocks[i]);
                }
                // Emptied so the same item can be filled again on a later load.
                blocks.Clear();
                return true;
            }
            return false;
        }

        public override int CompareTo(RoadBlockItem other)
        {
            if (z > other.z)
            {
                return 1;
            }
            if (z < other.z)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// L3 is three lanes, L4 four; the lane type picks lateral offsets, change-gate resource names,
    /// the decor map, the end-piece scale and the road width.
    /// </summary>
    public enum LaneType
    {
        L3,
        L4
    }
    /// <summary>
    /// roadSpeed is handed to the LevelSpeed component in LoadLevelSpeed.
    /// </summary>
    public float roadLength = 1200;
    public float roadSpeed = 50;

    /// <summary>
    /// Serialized level data, one list per item kind. PreLoad wraps each in a tracker below, and
    /// UpdateRoad caches spline position and direction for these four lists.
    /// </summary>
    public List<BarrierBallItem> listBuckets;
    public List<BarrierChangeItem> listChanges;
    public List<MoveBallItem> listMoveBuckets;
    public List<SpeedItem> listSpeed;

    public List<RoadBlockItem> listBlocks;
    /// <summary>
    /// Created by InitRecycleItemUpdate; they stay null until PreLoad, which is why
    /// ReleasePassedItems and ReloadBarrierBall test them before use.
    /// </summary>
    private Level.LevelItemUpdate<BarrierBallItem> barrierBallUpdate;
    private Level.LevelItemUpdate<BarrierChangeItem> changeUpdate;
    private Level.LevelItemUpdate<MoveBallItem> moveBallUpdate;
    private Level.LevelItemUpdate<SpeedItem> speedUpdate;
    private Level.LevelItemUpdate<RoadBlockItem> roadBlockUpdate;
    /// <summary>
    /// Single pieces owned by the section, set to null after ReleaseAllBarrierItems hands them back
    /// to the pool.
    /// </summary>
    private GameObject levelSpeed;
    private GameObject levelEnd;
    private GameObject levelStart;
    private GameObject endPoint;

    public List<MoveBallItem> listCoins;
    public List<BarrierBallItem> listGas;
    /// <summary>
    /// Filled only in Race mode by InitAINode.
    /// </summary>
    public List<BaseAINode> aiNodes = new List<BaseAINode>();
    private Level.LevelItemUpdate<MoveBallItem> coinsUpdate;
    private Level.LevelItemUpdate<BarrierBallItem> gasUpdate;

    /// <summary>
    /// Parent for barrier balls and moving balls once placed, created in Awake as a child of this
    /// section.
    /// </summary>
    private GameObject containerBall;
    /// <summary>
    /// Remembers a placed decor object and its distance along the road so ReleasePassedItems can
    /// return it to the pool 10 units after the car passes it.
    /// </summary>
    public class LoadedDecorItem
    {
        public GameObject go;
        public float distance;
        public LoadedDecorItem(GameObject go, float distance)
        {
            this.go = go;
            this.distance = distance;
        }
    }
    /// <summary>
    /// Decor placed so far, in load order; entries leave it only in ReleasePassedItems.
    /// </summary>
    private LinkedList<LoadedDecorItem> loadedDecorItems = new LinkedList<LoadedDecorItem>();
    /// <summary>
    /// One flag per decor window of GameConfig.DecorMapLength; window indices outside 0..99 are
    /// never loaded.
    /// </summary>
    private bool[] loadedDecorMap = new bool[100];
    /// <summary>
    /// Decor map picked at random for this lane type in PreLoad and used for every window of the
    /// section.
    /// </summary>
    private int decorIdx;

    private void Awake()
    {
        // computer is the spline that this section's positioners follow.
        computer = GetComponent<Dreamteck.Splines.SplineComputer>();

        // The container is made only when absent, placed at zero local position and rotation under
        // the section.
        if (containerBall == null)
        {
            containerBall = new GameObject("ContainerBall");
            containerBall.transform.parent = transform;
            containerBall.transform.ZeroLocalPosRot();
        }
    }

    /// <summary>
    /// Position of this section in the run; 0 marks the first section, the only one that gets the
    /// start piece and tutorial arrows.
    /// </summary>
    public int mapIdx;

    /// <summary>
    /// Sets a section up for play and may run again when a section is reused. Order matters: the
    /// colour swap runs before the trackers and AI nodes are built, so both see the swapped
    /// colours, and the decor flags are cleared before the first windows load.
    /// </summary>
    public void PreLoad(int mapIdx)
    {
        this.mapIdx = mapIdx;
        InitSample();
        if (SingletonScript<GameManager>.Instance.gameMode == GameMode.Endless)
        {
            // The swap changes the serialized lists in place, so a reused section preloaded again
            // in Endless mode may swap back.
            SwapRedYellowColor();
        }
        InitRecycleItemUpdate();
        InitAINode();
        LoadLevelSpeed();
        // Reset so a reused section loads its decor windows again.
        for (int i = 0; i < loadedDecorMap.Length; ++i)
        {
            loadedDecorMap[i] = false;
        }
        if (!isBridge)
        {
            decorIdx = SingletonComponent<DecorManager>.Instance.RandomIdx(laneType);
            for (int i = 0; i < PreLoadDecorMapNum; ++i)
            {
                LoadDecor(i);
            }
        }
        if (isBridge)
        {
            // int.MaxValue as the car distance makes item.z - carDistance negative for every pad,
            // so all of them load now; Update returns early for bridges, so nothing on a bridge is
            // streamed later.
            LoadSpeed(int.MaxValue);
            // Every SpeedUp under a bridge gets the same boost: +75 speed, capped at 140, for 3
            // seconds.
            SpeedUp[] ups = GetComponentsInChildren<SpeedUp>();
            for (int i = 0; i < ups.Length; ++i)
            {
                ups[i].speedAdd = 75f;
                ups[i].speedMax = 140f;
                ups[i].speedDuration = 3f;
                ups[i].isBridge = true;
            }
        }
        else
        {
            if (mapIdx == 0)
            {
                LoadLevelStart();
            }
            // Loads only items within GameConfig.LOAD_DISTANCE of the road start; the rest are
            // loaded by Update as the car advances.
            DoLoadItems(0);
        }
    }

    /// <summary>
    /// Hands every barrier-ball and moving-ball object back to the pool regardless of distance,
    /// rebuilds those two trackers from their lists and loads again from distance 0, so only items
    /// within LOAD_DISTANCE of the start reappear. A kind whose tracker does not exist yet is
    /// skipped.
    /// </summary>
    public void ReloadBarrierBall()
    {
        if (barrierBallUpdate != null)
        {
            barrierBallUpdate.Release(int.MaxValue);
            barrierBallUpdate = new Level.LevelItemUpdate<BarrierBallItem>(listBuckets);
            LoadBarrierBall(0);
        }
        if(moveBallUpdate!=null)
        {
            moveBallUpdate.Release(int.MaxValue);
            moveBallUpdate = new LevelItemUpdate<MoveBallItem>(listMoveBuckets);
            LoadMoveBall(0);
        }
    }

	/// <summary>
	/// New trackers on each PreLoad. Gas and coins get trackers too, though DoLoadItems loads gas
	/// but not coins.
	/// </summary>
	private void InitRecycleItemUpdate()
    {
        barrierBallUpdate = new Level.LevelItemUpdate<BarrierBallItem>(listBuckets); 
        changeUpdate = new Level.LevelItemUpdate<BarrierChangeItem>(listChanges);
        moveBallUpdate = new Level.LevelItemUpdate<MoveBallItem>(listMoveBuckets);
        speedUpdate = new Level.LevelItemUpdate<SpeedItem>(listSpeed);
        roadBlockUpdate = new Level.LevelItemUpdate<RoadBlockItem>(listBlocks);

        coinsUpdate = new Level.LevelItemUpdate<MoveBallItem>(listCoins);
        gasUpdate = new Level.LevelItemUpdate<BarrierBallItem>(listGas);
    }

    //交换red yellow颜色
    private void SwapRedYellowColor()
    {
        // Random.Range with int arguments returns 0..99, so the values 0..50 pass: a 51 in 100
        // chance of swapping.
        bool toSwap = UnityEngine.Random.Range(0, 100) <= 50;
        if (!toSwap)
        {
            return;
        }
        // Only barrier balls, change gates and moving balls are swapped; gas and coin items keep
        // their colours.
        for(int i=0;i<listBuckets.Count;i++)
        {
            BarrierBallItem item = listBuckets[i];
            item.leftState = SwapColor(item.leftState);
            item.midState = SwapColor(item.midState);
            item.rightState = SwapColor(item.rightState);
            item.rightMost = SwapColor(item.rightMost);
        }
        for(int i=0;i<listChanges.Count;i++)
        {
            BarrierChangeItem item = listChanges[i];
            item.change = SwapColor(item.change);
        }
        for(int i=0;i<listMoveBuckets.Count;i++)
        {
            MoveBallItem item = listMoveBuckets[i];
            item.ColorState = SwapColor(item.ColorState);
        }
    }

    /// <summary>
    /// Red and yellow trade places, each together with its special variant; every other state comes
    /// back unchanged.
    /// </summary>
    private ColorState SwapColor(ColorState color)
    {
        switch (color)
        {
            case ColorState.RED:
                return ColorState.YELLOW;
            case ColorState.YELLOW:
                return ColorState.RED;
            case ColorState.RED_SPECIAL:
                return ColorState.YELLOW_SPECIAL;
            case ColorState.YELLOW_SPECIAL:
                return ColorState.RED_SPECIAL;
            default:
                return color;
        }
    }

    private void InitAINode()
    {
        // AI nodes are built only in Race mode; in other modes the list keeps whatever it held.
        if (SingletonScript<GameManager>.Instance.gameMode != GameMode.Race)
        {
            return;
        }

        // A reused section is preloaded again, so the nodes of the earlier load go first.
        aiNodes.Clear();
        for (int i = 0; i < listBuckets.Count; ++i )
        {
            aiNodes.Add(new BarrierNode(listBuckets[i]));
        }
        for (int i = 0; i < listSpeed.Count; ++i)
        {
            aiNodes.Add(new SpeedNode(listSpeed[i]));
        }
        // Sorted by the nodes' own comparison, merging barrier and speed nodes into a single list.
        aiNodes.Sort();
    }

    /// <summary>
    /// The start piece sits at percent 0 facing forward, whereas LoadLevelEnd uses percent 1 turned
    /// 180 degrees.
    /// </summary>
    void LoadLevelStart()
    {
        DoLoadLevelEndNew(out levelStart, 0, 0);
    }

    /// <summary>
    /// Places the EndPoint object near the end of the road. PlaceBarrier sets distance 0 first,
    /// then the positioner is switched to RoadDistance - 15; a road of 1200 gives 1185.
    /// </summary>
    public void LoadEndPoint()
    {
        endPoint = SingletonScript<ObjectPoolMgr>.Instance.GetObj("EndPoint");
        this.AddLod(endPoint);
        Transform t = endPoint.transform.GetChild(0);
        t.ZeroLocalPosRot();
        PlaceBarrier(endPoint, 0, 0);
        Dreamteck.Splines.SimpleSplinePositioner ssp = endPoint.GetComponent<Dreamteck.Splines.SimpleSplinePositioner>();
        ssp.user = this;
        ssp.mode = Dreamteck.Splines.SplinePositioner.Mode.Distance;
        ssp.position = RoadDistance - 15;
    }

    /// <summary>
    /// Places the decor of one window: the entries of the chosen decor map, shifted along the road
    /// by index times DecorMapLength.
    /// </summary>
    private void LoadDecor(int index)
    {
        if (!Release.loadRoadBuilding)
        {
            return;
        }
        // Windows outside the flag array are ignored, as are repeat calls for a window already
        // loaded.
        if(index < 0 || index >= loadedDecorMap.Length)
        {
            return;
        }
        if(SingletonComponent<DecorManager>.Instance == null)
        {
            return;
        }
        if(loadedDecorMap[index])
        {
            return;
        }
        // The flag is set before placing, so a window is filled at most once per PreLoad even when
        // some of its objects are missing from the pool.
        loadedDecorMap[index] = true;
        var map = SingletonComponent<DecorManager>.Instance.GetMap(decorIdx, laneType);
        var roadDistance = RoadDistance;
        for (int j=0; j<map.list.Count; ++j)
        {
            var di = map.list[j];
            // Entries lying past one window length are skipped so neighbouring windows do not
            // overlap.
            if (di.distance > GameConfig.DecorMapLength)
            {
                continue;
            }
            // Example with a window length of 100: index 2 and an entry at 30 give 230; anything
            // at or past RoadDistance is dropped.
            var dis = index * GameConfig.DecorMapLength + di.distance;
            if(dis >= roadDistance)
            {
                continue;
            }
            // A missing pool object is logged and skipped; the rest of the window still loads.
            GameObject dObj = SingletonScript<ObjectPoolMgr>.Instance.GetObj(di.name);
			if (dObj == null) {
				Debug.LogError (string.Format ("缺少建筑: {0}", di.name));
				continue;
			}
            this.AddLod(dObj);
            PlaceBarrier(dObj, dis, 0);
            Transform objChild = dObj.transform.GetChild(0);
            Dreamteck.Splines.SimpleSplinePositioner ssp = dObj.GetComponent<Dreamteck.Splines.SimpleSplinePositioner>();
            ssp.mode = Dreamteck.Splines.SplinePositioner.Mode.Distance;
            ssp.user = this;
            ssp.position = dis;
            // The building colour scale follows the player's car colour through ThemeColorConfig;
            // only the first renderer gets it here, while SetBuildingColor later reaches all of an
            // object's renderers.
            Vector3 colorScale = SingletonComponent<ThemeColorConfig>.Instance.GetBuildingColorScale(SingletonScript<GameManager>.Instance.Car.apperance.ColorState);

            Renderer render = dObj.GetComponentInChildren<Renderer>();
            render.GetMaterial().SetFloat("_FirstScale", colorScale.x);
            render.GetMaterial().SetFloat("_SecondScale", colorScale.y);
            render.GetMaterial().SetFloat("_ThirdScale", colorScale.z);

            if (objChild)
            {
                // The entry's z is zeroed because distance along the road comes from the
                // positioner; the change stays in the shared map data.
                di.position.z = 0;
                objChild.localPosition = di.position;
                Vector3 pos = objChild.localPosition;
                objChild.localPosition = pos;
                objChild.localEulerAngles = di.rotaion;
                objChild.localScale = di.scale;
            }

            // Recorded with its distance so ReleasePassedItems can return it to the pool.
            loadedDecorItems.AddLast(new LinkedListNode<LoadedDecorItem>
                ( 
                    new LoadedDecorItem(dObj, dis)
                ));
        }
    }


    /// <summary>
    /// Adds a two-level LODGroup so distant objects are culled. Objects that already carry one, or
    /// whose Decor component has lod turned off, are left as they are.
    /// </summary>
    private void AddLod(GameObject obj)
    {
        var lodGroup = obj.GetComponent<LODGroup>();
        if (lodGroup != null)
        {
            return;
        }
        var decor = obj.GetComponent<Decor>();
        bool needLod = true;
        if (decor && !decor.lod)
        {
            needLod = false;
        }
        if (!needLod){
            return;
        }
        lodGroup = obj.AddComponent<LODGroup>();
        if (lodGroup)
        {
            Renderer[] renderers = lodGroup.GetComponentsInChildren<Renderer>();
            // Both levels use the same renderers, so nothing changes between them; the object is
            // hidden once its relative screen height, measured with size 2, falls below 0.006.
            lodGroup.size = 2;
            lodGroup.SetLODS(new LOD[]{
                new LOD(0.994f, renderers),
                new LOD(0.006f, renderers),
                });
        }
    }

    /// <summary>
    /// Runs the loaders with the same car distance; each loads only its items within LOAD_DISTANCE
    /// ahead. Coins are not loaded here.
    /// </summary>
    private void DoLoadItems(float carDistance = 0f)
    {
        LoadBarrierBall(carDistance);
        LoadChange(carDistance);
        LoadMoveBall(carDistance);
        LoadSpeed(carDistance);
        LoadRoadBlocks(carDistance);
        LoadGas(carDistance);
    }

    /// <summary>
    /// Gas uses the three centre lanes at -2, 0 and 2 and only normal colours, named by
    /// Utils.GetGasName; barrierRightMost stays null after Reset.
    /// </summary>
    void LoadGas(float carDistance)
    {
        gasUpdate.Load(delegate(BarrierBallItem item)
            {
                if(item.z - carDistance > GameConfig.LOAD_DISTANCE)
                {
                    return false;
                }
                item.Reset();

                if (Utils.IsNormalColor(item.leftState))
                {
                    item.barrierBallLeft = CreateBarrierOnRoad(Utils.GetGasName(item.leftState), item.z, LEFT_OFFSET);
                }
                if (Utils.IsNormalColor(item.midState))
                {
                    item.barrierBallMid = CreateBarrierOnRoad(Utils.GetGasName(item.midState), item.z, 0);
                }
                if (Utils.IsNormalColor(item.rightState))
                {
                    item.barrierBallRight = CreateBarrierOnRoad(Utils.GetGasName(item.rightState), item.z, RIGHT_OFFSET);
                }

                // Gas objects are activated with their SpecialMiss child hidden; null slots are
                // passed over by SetMissEnable.
                SetMissEnable(item.barrierBallLeft, false,false);
                SetMissEnable(item.barrierBallMid,false,false);
                SetMissEnable(item.barrierBallRight,false,false);
                SetMissEnable(item.barrierRightMost,false,false);
                return true;
            });
    }

    /// <summary>
    /// Same steps as the moving-ball loader, but with the coin resource and no colour check.
    /// </summary>
    void LoadCoins(float carDistance)
    {
        coinsUpdate.Load(delegate(MoveBallItem item)
            {
                if(item.z - carDistance > GameConfig.LOAD_DISTANCE)
                {
                    return false;
                }
                item.moveBall = CreateBarrierOnRoad("coin", item.z, item.x);

                Transform objChild = item.moveBall.transform.GetChild(0);
                // Prefabs with several children keep the moving part in a child named "item".
                if (item.moveBall.transform.childCount > 1)
                {
                    objChild = item.moveBall.transform.Find("item");
                }
                
                MoveAnimation script = objChild.gameObject.AddMissingComponent<MoveAnimation>();
                // A speed of 0 means default, and the default is written back into the item so
                // later loads reuse it.
                if (item.speed == 0)
                {
                    item.speed = GameConfig.Default_Move_Speed;
                }
                script.Play(item.isLeft, item.speed, GetRoadWidth());
                return true;
            });
    }

    /// <summary>
    /// Places the pooled LevelSpeed object half a unit above the section origin with zero rotation
    /// and gives it roadSpeed.
    /// </summary>
    void LoadLevelSpeed()
    {
        levelSpeed = SingletonScript<ObjectPoolMgr>.Instance.GetObj(Utils.GetLevelSpeedName(), Utils.GetLevelSpeedPath(), true);
        levelSpeed.transform.SetParent(transform);
        levelSpeed.transform.localPosition = new Vector3(0, 0.5f, 0);
        levelSpeed.transform.localEulerAngles = Vector3.zero;
        LevelSpeed script = levelSpeed.GetComponentInChildren<LevelSpeed>();
        script.speed = roadSpeed;
    }

    void LoadLevelEnd()
    {
        DoLoadLevelEndNew(out levelEnd, 1, 180);
    }

    /// <summary>
    /// Loads a start or end piece named from the road config and sets it at the given percent of
    /// the spline, turned y degrees. The config id is road_config after its first four characters,
    /// so a shorter string throws. Four-lane roads stretch the piece to 1.4 in x, and the piece
    /// then takes on the section's material and colour.
    /// </summary>
    private void DoLoadLevelEndNew(out GameObject reference, float percent, float y)
    {
        string road_config = GameContext.Instance.road_config;
        string configId = road_config.Substring(4);
        string duanqiaoName = string.Format("duanqiao_{0}", configId);
        string path = string.Format("Prefabs/Other/{0}", duanqiaoName);
        reference = SingletonScript<ObjectPoolMgr>.Instance.GetObj(duanqiaoName, path, true);
        this.AddLod(reference);
        Transform child = reference.transform.GetChild(0);
        child.localEulerAngles = new Vector3(0, y, 0);
        if (laneType == LevelSection.LaneType.L3)
        {
            child.localScale = Vector3.one;
        }
        else
        {
            child.localScale = new Vector3(1.4f,1,1);
        }
        PlaceBarrier(reference, 0 , 0);
        Dreamteck.Splines.SimpleSplinePositioner ssp = reference.GetComponent<Dreamteck.Splines.SimpleSplinePositioner>();
        ssp.user = this;
        // Percent mode replaces the distance that PlaceBarrier set, so percent 0 is the road start
        // and 1 its end.
        ssp.mode = Dreamteck.Splines.SplinePositioner.Mode.Percent;
        ssp.position = percent;

        child.renderer.sharedMaterial = this.renderer.GetMaterial();
        SetRoadColor(this.renderer.GetMaterial().color);
    }

    /// <summary>
    /// Creates the balls of each row within LOAD_DISTANCE ahead. Three-lane rows use offsets -2, 0
    /// and 2 and may add a tutorial arrow; four-lane rows use -3, -1, 1 and 3, and only they place
    /// the right-most ball. cnt counts the balls created.
    /// </summary>
    private void LoadBarrierBall(float curCarDistance = 0f)
    {
        barrierBallUpdate.Load(delegate(BarrierBallItem item)
            {
                if (item.z - curCarDistance > GameConfig.LOAD_DISTANCE)
                {
                    return false;
                }
                item.Reset();
                int cnt = 0;

                //根据不同的赛道创造不同的障碍物
                if(item.leftState!=ColorState.NONE)
                {
                    ++cnt;
                    if (laneType == LaneType.L3)
                    {
                        //左道不在最左边
                        item.barrierBallLeft = CreateBarrierOnRoad(Utils.GetBarrierName(item.leftState), item.z, LEFT_OFFSET);
                        LoadArrow(item.leftState, item, LEFT_OFFSET);
                    }
                    else
                    {
                        item.barrierBallLeft = CreateBarrierOnRoad(Utils.GetBarrierName(item.leftState), item.z, -3f);
                    }

                }
                if (item.midState != ColorState.NONE)
                {
                    ++cnt;
                    if (laneType == LaneType.L3)
                    {
                        item.barrierBallMid = CreateBarrierOnRoad(Utils.GetBarrierName(item.midState), item.z, 0);
                        LoadArrow(item.midState, item);
                    }
                    else
                    {
						item.barrierBallMid = CreateBarrierOnRoad(Utils.GetBarrierName(item.midState), item.z, -1f);
                    }
                }
                if (item.rightState != ColorState.NONE)
                {
                    ++cnt;
                    if (laneType == LaneType.L3)
                    {
                        item.barrierBallRight = CreateBarrierOnRoad(Utils.GetBarrierName(item.rightState), item.z, RIGHT_OFFSET);
                        LoadArrow(item.rightState, item, RIGHT_OFFSET);
                    }
                    else
                    {
                        item.barrierBallRight = CreateBarrierOnRoad(Utils.GetBarrierName(item.rightState), item.z, 1f);
                    }

                }
                if (item.rightMost != ColorState.NONE && laneType == LaneType.L4)
                {
                    ++cnt;
                    item.barrierRightMost = CreateBarrierOnRoad(Utils.GetBarrierName(item.rightMost), item.z, 3);
                }

                // A row with one ball shows its miss marker with avoidScore set. With several
                // balls every marker is hidden first, then special colours get theirs back without
                // avoidScore. A row with no balls creates nothing and sets nothing.
                if (cnt == 1)
                {
                    SetMissEnable(item.barrierBallLeft, true, true);
                    SetMissEnable(item.barrierBallMid, true, true);
                    SetMissEnable(item.barrierBallRight, true, true);
                    SetMissEnable(item.barrierRightMost, true, true);
                }
                else if (cnt > 1)
                {
                    SetMissEnable(item.barrierBallLeft, false, false);
                    SetMissEnable(item.barrierBallMid, false, false);
                    SetMissEnable(item.barrierBallRight, false, false);
                    SetMissEnable(item.barrierRightMost, false, false);
                    if (Utils.IsSpecialColor(item.leftState))
                    {
                        SetMissEnable(item.barrierBallLeft, true, false);
                    }
                    if (Utils.IsSpecialColor(item.midState))
                    {
                        SetMissEnable(item.barrierBallMid, true, false);
                    }
                    if (Utils.IsSpecialColor(item.rightState))
                    {
                        SetMissEnable(item.barrierBallRight, true, false);
                    }
                    if (Utils.IsSpecialColor(item.rightMost))
                    {
                        SetMissEnable(item.barrierRightMost, true, false);
                    }
                }

                // Balls move under containerBall after PlaceBarrier parented them to the section;
                // arrows stay directly under the section.
                if (item.barrierBallLeft) {
					item.barrierBallLeft.transform.parent = containerBall.transform;
				}

				if (item.barrierBallMid) {
					item.barrierBallMid.transform.parent = containerBall.transform;
				}

				if (item.barrierBallRight) {
					item.barrierBallRight.transform.parent = containerBall.transform;
				}
                if (item.barrierRightMost)
                {
					item.barrierRightMost.transform.parent = containerBall.transform;
                }
				
                return true;
            });
    }

	/// <summary>
	/// An arrow is placed only for a blue ball flagged arrow, on the first section, while the
	/// tutorial is unfinished; otherwise objArrow stays null from Reset.
	/// </summary>
	private void LoadArrow(ColorState color, BarrierBallItem item, float offsetX = 0)
    {
		if (!item.arrow || color != ColorState.BLUE) {
			return;
		}
		if(GameContext.Instance.IsTutorFinished()) {
			return;
		}
        if (mapIdx != 0)
        {
            return;
        }
		item.objArrow = CreateBarrierOnRoad("jiantou", item.z, offsetX);
    }

    //avoid score 和 miss gameObject 的状态，都用这个函数设置

    void SetMissEnable(GameObject obj, bool active, bool avoidScore)
    {
        // Null slots are allowed, so callers can pass every lane without checking which were
        // created.
        if (obj == null)
        {
            return;
        }
        // The whole object is activated first, so a pooled object comes back visible whatever
        // state it was released in; only then is its SpecialMiss child switched.
        obj.SetActiveRecursively(true);
        SpecialMiss miss = obj.GetComponentInChildren<SpecialMiss>();
        if (miss)
        {
            miss.gameObject.SetActive(active);
            miss.avoidScore = avoidScore;
        }
    }

    /// <summary>
    /// Creates the barrier bucket.
    /// </summary>
    /// <returns>The barrier bucket.</returns>
    /// <param name="color">Color.</param>
    /// <param name="dir">Dir.</param>
    /// <param name="offset">Offset.</param>
    private GameObject CreateBarrierBucket(ColorState color, Vector3 dir, Vector3 offset)
    {
        // Sets a coloured barrier at BARRIER_HEIGHT plus offset in the section's local space and
        // faces it along dir, with no spline positioner involved.
        GameObject barrier = SingletonScript<ObjectPoolMgr>.Instance.GetObj(Utils.GetBarrierName(color));
        barrier.transform.parent = this.transform;

        barrier.transform.localPosition = new Vector3(0, GameConfig.BARRIER_HEIGHT, 0) + offset;
        barrier.transform.forward = dir;

        return barrier;
    }

    /// <summary>
    /// Takes the pooled resource, activates it with all children and places it through PlaceBarrier
    /// at the given distance and lateral offset.
    /// </summary>
    private GameObject CreateBarrierOnRoad(string resID, float distance, float offsetX = 0)
    {
        GameObject barrier = SingletonScript<ObjectPoolMgr>.Instance.GetObj(resID);
        barrier.SetActiveRecursively(true);
        SpecialMiss miss = barrier.GetComponentInChildren<SpecialMiss>();
        PlaceBarrier(barrier, distance, offsetX);
        return barrier;
    }

    /// <summary>
    /// Parents the object to the section, shifts its model sideways and binds it to this spline by
    /// distance. The model is the first child, or the child named "item" when there are several;
    /// only its local x changes. The positioner is added only if missing, so pooled objects reuse
    /// theirs.
    /// </summary>
    private void PlaceBarrier(GameObject obj, float distance, float offsetX)
    {
        obj.transform.parent = this.transform;
        if (obj.transform.childCount > 0)
        {
            Transform child = obj.transform.GetChild(0);
            if (obj.transform.childCount > 1)
            {
                child = obj.transform.Find("item");
            }
            Vector3 vec = child.localPosition;
            child.localPosition = new Vector3(offsetX, vec.y, vec.z);
        }

        var ssp = obj.AddMissingComponent<Dreamteck.Splines.SimpleSplinePositioner>();
        ssp.mode = Dreamteck.Splines.SplinePositioner.Mode.Distance;
        ssp.user = this;
        ssp.SetDistance(distance);
    }

    private void LoadChange(float curCarDistance = 0f)
    {
        changeUpdate.Load(delegate(BarrierChangeItem item)
            {
                // isLoaded keeps a gate already created from being built again while it is
                // tracked.
                if (item.isLoaded || item.z - curCarDistance > GameConfig.LOAD_DISTANCE)
                {
                    return false;
                }
                // A NONE gate creates no object but is still marked loaded, so it is not tried
                // again.
                if (item.change != ColorState.NONE)
                {
                    // The gate resource depends on both the colour and the lane type.
                    string resName = Utils.GetChangeName(item.change, laneType);
                    item.barrierChange = CreateBarrierOnRoad(resName, item.z);
                }
                item.isLoaded = true;
                return true;
            });
    }

    private void LoadMoveBall(float curCarDistance = 0f)
    {
        moveBallUpdate.Load(delegate(MoveBallItem item)
            {
                if (item.z - curCarDistance > GameConfig.LOAD_DISTANCE)
                {
                    return false;
                }
                if (item.ColorState != ColorState.NONE)
                {
                    item.moveBall = CreateBarrierOnRoad(Utils.GetBarrierName(item.ColorState), item.z, item.x);
                    var bucket = item.moveBall.GetComponentInChildren<BarrierBucket>();
                    // Every moving ball shows its miss marker with avoidScore set, whatever its
                    // colour.
                    if (bucket.miss)
                    {
                        bucket.miss.gameObject.SetActive(true);
                        bucket.miss.avoidScore = true;
                    }

                    Transform objChild = item.moveBall.transform.GetChild(0);
                    if (item.moveBall.transform.childCount > 1)
                    {
                        objChild = item.moveBall.transform.Find("item");
                    }
                    
                    MoveAnimation script = objChild.gameObject.AddMissingComponent<MoveAnimation>();
                    if (item.speed == 0)
                    {
                        item.speed = GameConfig.Default_Move_Speed;
                    }
                    script.Play(item.isLeft, item.speed, GetRoadWidth());
                }
                if (item.moveBall)
                {
                    item.moveBall.transform.parent = containerBall.transform;
                }
                return true;
            });
    }

    /// <summary>
    /// Three-lane rows use offsets -2.1, 0 and 2.1; four-lane rows use -3.3, -1.1, 1.1 and 3.3, and
    /// only four-lane rows place the right-most pad.
    /// </summary>
    private void LoadSpeed(float curCarDistance = 0f)
    {
        speedUpdate.Load(delegate(SpeedItem item)
            {
                if (item.z - curCarDistance > GameConfig.LOAD_DISTANCE)
                {
                    return false;
                }
                item.Reset();
                float begin = 2.1f;
                if (item.left)
                {
                    if (laneType == LevelSection.LaneType.L3)
                    {
                        item.speedLeft = CreateBarrierOnRoad(Utils.GetSpeedUp(), item.z, -begin);
                    }
                    else
                    {
                        item.speedLeft = CreateBarrierOnRoad(Utils.GetSpeedUp(), item.z, -3.3f);
                    }
                }

                if (item.mid)
                {
                    if (laneType == LevelSection.LaneType.L3)
                    {
                        item.speedMid = CreateBarrierOnRoad(Utils.GetSpeedUp(), item.z, 0);
                    }
                    else
                    {
                        item.speedMid = CreateBarrierOnRoad(Utils.GetSpeedUp(), item.z, -1.1f);
                    }
                }

                if (item.right)
                {
                    if (laneType == LevelSection.LaneType.L3)
                    {
                        item.speedRight = CreateBarrierOnRoad(Utils.GetSpeedUp(), item.z, begin);
                    }
                    else
                    {
                        item.speedRight = CreateBarrierOnRoad(Utils.GetSpeedUp(), item.z, 1.1f);
                    }
                }

                 if (item.right_most && laneType == LaneType.L4)
                {
                    item.speedRightMost = CreateBarrierOnRoad(Utils.GetSpeedUp(), item.z, 3.3f);
                }   

                return true;
            }); 
    }

    private void LoadRoadBlocks(float carDistance = 0f)
    {
        // One flag buffer serves every item in this call and is overwritten for each.
        bool[] pArray = new bool[6];
        roadBlockUpdate.Load(delegate(RoadBlockItem item)
            {
                // This loader uses >=, so unlike the others an item exactly LOAD_DISTANCE ahead
                // waits for a later pass.
                if (item.z - carDistance >= GameConfig.LOAD_DISTANCE)
                {
                    return false;
                }
                pArray[0] = item.p0;
                pArray[1] = item.p1;
                pArray[2] = item.p2;
                pArray[3] = item.p3;
                pArray[4] = item.p4;
                pArray[5] = item.p5;

                item.blocks.Clear();
                int pairIndex = -1;
                // Scans the adjacent pairs (p, p+1) for p in 0..4 and keeps the first pair where
                // both flags are set. That pair index picks the block layout from BlockManager.
                // Example: p2 and p3 set gives pairIndex = 2.
                for (int p = 0; p <= 4; ++p)
                {
                    bool lp = pArray[p];
                    bool rp = pArray[p + 1];
                    if (lp && rp)
                    {
                        pairIndex = p;
                        break;
                    }
                }
                // When no adjacent pair is set, pairIndex stays -1 and is still passed to
                // BlockManager.Get after the error is logged.
                if (pairIndex == -1)
                {
                    Debug.LogError("检查LevelSection，障碍物设置错误！");
                }
                DecorMap decorMap = SingletonComponent<BlockManager>.Instance.Get(pairIndex);
                for (int i = 0; i < decorMap.list.Count; ++i)
                {
                    DecorInfo di = decorMap.list[i];
                    GameObject blockObj = SingletonScript<ObjectPoolMgr>.Instance.GetObj(di.name);
                    // Each block sits at the row's distance with its lateral offset taken from the
                    // layout entry's x; rotation and scale come from the entry too.
                    PlaceBarrier(blockObj, item.z, di.position.x);
                    Transform objChild = blockObj.transform.GetChild(0);
                    if (objChild)
                    {
                        objChild.localEulerAngles = di.rotaion;
                        objChild.localScale = di.scale;
                    }
                    item.blocks.Add(blockObj);
                }
                return true;
            });
    }

    /// <summary>
    /// Gate for Update's streaming work, built with 0.2f.
    /// </summary>
    private TimeAcc updateAcc = new TimeAcc(0.2f);
    void Update()
    {
        // Bridges load everything in PreLoad and are never streamed.
        if (isBridge)
        {
            return;
        }
        CarManager manager = SingletonScript<GameManager>.Instance.Car;
        if (updateAcc.Update() && manager.IsPlaying)
        {
            Car.MyFollower follower = manager.follower;
            // Only the section the car's follower is currently on does any streaming.
            if (follower.HasSplineUser && (follower.UserTransform == transform))
            {
                var curDist = manager.follower.curDistance;
                // Example: a car at 2.5 window lengths gives window 2, so window 4 is loaded; the
                // current window and the next two are then present.
                LoadDecor((int)(curDist / GameConfig.DecorMapLength) + PreLoadDecorMapNum - 1);
                UpdateLoadLevelItems(curDist);
                if(follower.autoFollow)
                {
                    // Passed items are released only while the follower moves on its own.
                    ReleasePassedItems(curDist);
                }
            }
        }
    }
    /// <summary>
    /// Loads nearby items only while the car's follower is on this section and moves on its own;
    /// otherwise it does nothing.
    /// </summary>
    public void UpdateLoadLevelItems(float carDistance = 0)
    {
        CarManager manager = SingletonScript<GameManager>.Instance.Car;
        if (manager && manager.follower && manager.follower.HasSplineUser)
        {
            Car.MyFollower follower = manager.follower;
            if ((follower.UserTransform == transform) && follower.autoFollow)
            {
                DoLoadItems(carDistance);
            }
        }
    }

    /// <summary>
    /// Returns passed objects of every kind: each tracker applies its items' own PassReleaseDis
    /// test, while decor uses a fixed margin of 10 units past its distance.
    /// </summary>
    public void ReleasePassedItems(float carDistance)
    {
        var extraDist = 10f;

        if (barrierBallUpdate != null)
        {
            barrierBallUpdate.Release(carDistance);
        }
        if (changeUpdate != null)
        {
            changeUpdate.Release(carDistance);
        }
        if (moveBallUpdate != null)
        {
            moveBallUpdate.Release(carDistance);
        }
        if (speedUpdate != null)
        {
            speedUpdate.Release(carDistance);
        }
        if (roadBlockUpdate != null)
        {
            roadBlockUpdate.Release(carDistance);
        }
        if (gasUpdate != null)
        {
            gasUpdate.Release(carDistance);
        }
        if (coinsUpdate != null)
        {
            coinsUpdate.Release(carDistance);
        }

        // Removal waits until enumeration ends, because changing a LinkedList while enumerating it
        // throws.
        List<LoadedDecorItem> toRemoveList = new List<LoadedDecorItem>();
        var e = loadedDecorItems.GetEnumerator();
        while (e.MoveNext())
        {
            var loadedItem = e.Current;
            if (carDistance >= loadedItem.distance + extraDist)
            {
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(loadedItem.go);
                toRemoveList.Add(loadedItem);
            }
        }
        for(int i=0;i<toRemoveList.Count;++i)
        {
            loadedDecorItems.Remove(toRemoveList[i]);
        }
    }

    /// <summary>
    /// Hands back the single pieces and clears their references, then passes int.MaxValue so any
    /// item and decor object on the road is released.
    /// </summary>
    public void ReleaseAllBarrierItems()
    {
        SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(levelSpeed);
        SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(levelEnd);
        SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(levelStart);
        SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(endPoint);
        levelSpeed = levelEnd = levelStart = endPoint = null;
        ReleasePassedItems(int.MaxValue);
    }

    /// <summary>
    /// Applies the colour scale to every renderer of each loaded decor object, where LoadDecor set
    /// only the first.
    /// </summary>
    public void SetBuildingColor(Vector3 buildingScale)
    {
        var e = loadedDecorItems.GetEnumerator();
        while (e.MoveNext())
        {
            var loadedItem = e.Current;
            Renderer[] renderres = loadedItem.go.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderres.Length; ++i)
            {
                 renderres[i].GetMaterial().SetFloat("_FirstScale", buildingScale.x);
                renderres[i].GetMaterial().SetFloat("_SecondScale", buildingScale.y);
                renderres[i].GetMaterial().SetFloat("_ThirdScale", buildingScale.z);
            }
        }
    }

    /// <summary>
    /// Sets the section's material colour and copies it to the start and end pieces when they
    /// exist.
    /// </summary>
    public void SetRoadColor(Color color)
    {
        this.renderer.GetMaterial().color = color;
        if (levelStart)
        {
           levelStart.GetComponentInChildren<Renderer>().GetMaterial().color = color;
        }
        if (levelEnd)
        {
            levelEnd.GetComponentInChildren<Renderer>().GetMaterial().color = color;
        }
    }

    /// <summary>
    /// Inspector menu helper that caches spline position and direction at each z for barrier balls,
    /// change gates, moving balls and speed pads; gas, coin and block items are left untouched.
    /// </summary>
    [ContextMenu("Update Road")]
    public void UpdateRoad()
    {
        SplineRoad spline = GetComponent<SplineRoad>();
        for (int i = 0; i < listBuckets.Count; ++i)
        {
            BarrierBallItem item = listBuckets[i];
            item.pos = spline.GetPosition(item.z);
            item.dir = spline.GetDirection(item.z);
        }

        for (int i = 0; i < listChanges.Count; ++i)
        {
            BarrierChangeItem item = listChanges[i];
            item.pos = spline.GetPosition(item.z);
            item.dir = spline.GetDirection(item.z);
        }

        for (int i = 0; i < listMoveBuckets.Count; ++i)
        {
            MoveBallItem item = listMoveBuckets[i];
            item.pos = spline.GetPosition(item.z);
            item.dir = spline.GetDirection(item.z);
        }

        for (int i = 0; i < listSpeed.Count; ++i)
        {
            SpeedItem item = listSpeed[i];
            item.pos = spline.GetPosition(item.z);
            item.dir = spline.GetDirection(item.z);
        }
    }

    /// <summary>
    /// Inspector menu entry that runs InitSample on its own.
    /// </summary>
    [ContextMenu("InitSample")]
    public void ContextInitSample()
    {
        InitSample();
    }

    /// <summary>
    /// Inspector menu entry that initialises the pool and loads every item by passing int.MaxValue
    /// as the distance; it relies on the trackers, so PreLoad must have run.
    /// </summary>
    [ContextMenu("加载障碍物")]
    public void LoadLevelItem()
    {
        InitSample();
        SingletonScript<ObjectPoolMgr>.Instance.Init();
        DoLoadItems(int.MaxValue);
    }

    /// <summary>
    /// The new material keeps the current road colour and becomes the shared material of the start
    /// and end pieces; the section's own renderer is not changed here.
    /// </summary>
    public void SetRoadSkin(Material material)
    {
        material.color = renderer.GetMaterial().color;

        if (levelStart)
        {
            Renderer render = levelStart.GetComponentInChildren<Renderer>();
            render.sharedMaterial = material;
        }
        if (levelEnd)
        {
            Renderer render = levelEnd.GetComponentInChildren<Renderer>();
            render.sharedMaterial = material;
        }
    }

    /// <summary>
    /// A three-lane half width is 2.25; four lanes give 2.25 * 3 / 2 = 3.375, so full widths are
    /// 4.5 and 6.75.
    /// </summary>
    public float GetHalfRoadWidth()
    {
        if (laneType == LevelSection.LaneType.L3)
        {
            return GetHalfL3Width();
        }
        return GetHalfL3Width() * 3 / 2;
    }

    public float GetHalfL3Width()
    {
        return 2.25f;
    }

    /// <summary>
    /// Passed to MoveAnimation.Play as the width a moving ball crosses.
    /// </summary>
    public float GetRoadWidth()
    {
        return GetHalfRoadWidth()*2;
    }

    /// <summary>
    /// Base of the level item types: Release reports true once the item's objects are back in the
    /// pool, and CompareTo orders items, which each item here does by z.
    /// </summary>
    public abstract class IRecycleObj<T> : System.IComparable<T>
    {
        abstract public bool Release(float carDis);
        abstract public int CompareTo(T other);

    }
}
