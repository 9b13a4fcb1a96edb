/*
 * Builds lists of PreAlloc entries, each holding a prefab name, a resource path and a
 * preAllocSize. GetJsonData appends fixed groups of barrier, change, fence, end-point, effect and
 * road-culling prefabs. It also adds entries for every CarConfig, RoadConfig and TailConfig row
 * that GameModel's model returns. GetJsonDataOld instead reads the barrier, special-barrier,
 * change and speed-up configs whose ids GameContext holds, plus every WordConfig row. Entries are
 * appended in order with no check for repeats.
 */
using System;
using System.Collections.Generic;
using Song.Unity;
using Song.Unity.GameObjects;
using jalriNor.Cs;
using jalriNor.Excel;

public class PreloadConfig
{

    /// <summary>
    /// The fixed part adds 62 entries whose preAllocSize values sum to 331. Each CarConfig row adds
    /// 4 more, and each RoadConfig or TailConfig row adds 1.
    /// </summary>
    public static List<PreAlloc> GetJsonData()
    {
        List<PreAlloc> pool = new List<PreAlloc>();

        // This folder serves the first two groups; later groups pass their own.
        string prePath = "Prefabs/Barrier/";

        string[] names = new string[]{
            "redBarrier",
            "yellowBarrier",
            "blueBarrier" ,
            "redBarrier_candy",
            "yellowBarrier_candy",
            "blueBarrier_candy"
            ,"redBarrier_penqi",
            "yellowBarrier_penqi",
          "blueBarrier_penqi",
            "coin" ,
            "jiantou"
            ,
            "blueGas"
            ,
            "redGas",
            "yellowGas"
        };
        // 14 names, each with size 15.
        AddPool(pool, names, prePath, 15);


        names = new string[]{
            "redBarrierSpecial",
            "yellowBarrierSpecial",
            "blueBarrierSpecial" ,
            "redBarrierSpecial_cake",
            "yellowBarrierSpecial_cake",
            "blueBarrierSpecial_cake",
            "speedUp",
            "EmptyBarrier",
            "EmptyBarrier_car"
        };
        // 9 names, each with size 5.
        AddPool(pool, names, prePath, 5);

        // A single hudun entry from Prefabs/CarComp/.
        AddPool(pool, new string[]{
          "hudun"
      }, "Prefabs/CarComp/", 1);

        names = new string[]{
            "redChange",
            "yellowChange",
            "greenChange" ,
            "redChange4",
            "yellowChange4",
            "greenChange4",
            "redChange_new",
            "yellowChange_new",
            "greenChange_new" ,
            "redChange4_new",
            "yellowChange4_new",
            "greenChange4_new"
        };
        // 12 change prefabs from Prefabs/Change/, each with size 3.
        AddPool(pool, names, "Prefabs/Change/", 3);


        //添加围栏
        for (int i = 2; i <= 6; i++)
        {
            // The loop runs i = 2 to 6 inclusive, adding Fence2 through Fence6 with size 2 and
            // path Prefabs/Block/FenceN.
            pool.Add(new PreAlloc
            {
                preAllocSize = 2,
                name = "Fence" + i,
                path = "Prefabs/Block/Fence" + i
            });
        }

        //添加终点
        AddPool(pool, new string[]{
            "EndPoint"
        }, "Prefabs/Barrier/", 1);

        //特效
        AddPool(pool, new string[] {
      "luodi",
      "jiasu",
      "jiasuxian",
      "penshe",
      "kongzhongtuowei",
      "boom",
      "fx_shengli",
      "jinbilizi",
      "kaixiangzi",
      "endless_win",
      "lizi_change_hong",
      "lizi_change_huang",
      "lizi_change_lan",
      "lizi_change_hong_new",
      "lizi_change_huang_new",
      "lizi_change_lan_new"
    }, "Prefabs/Effect/", 1);

        // The three collision effects get size 3, while the effect group just above gets size 1.
        AddPool(pool, new string[] {
      "lizi_zhuangji_hong",
      "lizi_zhuangji_huang",
      "lizi_zhuangji_lan"
    }, "Prefabs/Effect/", 3);

        // Car prefabs use their configured path string as both name and path, so each name is the
        // full path.
        List<CarConfig> list = GameModel.Instance.model.SelectAll<CarConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            CarConfig info = list[i];

            pool.Add(
                new PreAlloc
                {
                    preAllocSize = 1,
                    name = info.pathGreen,
                    path = info.pathGreen
                });
            pool.Add(
                new PreAlloc
                {
                    preAllocSize = 1,
                    name = info.pathRed,
                    path = info.pathRed
                });
            pool.Add(
                new PreAlloc
                {
                    preAllocSize = 1,
                    name = info.pathYellow,
                    path = info.pathYellow
                });
            // The UI car entry is named by id and loaded from Prefabs/UICar/ plus that id.
            pool.Add(
                new PreAlloc
                {
                    preAllocSize = 1,
                    name = info.id,
                    path = "Prefabs/UICar/" + info.id
                });
        }

        List<RoadConfig> roadList = GameModel.Instance.model.SelectAll<RoadConfig>();
        for (int i = 0; i < roadList.Count; i++)
        {
            RoadConfig info = roadList[i];
            // Road UI prefabs use uiPath as both name and path.
            pool.Add(
                 new PreAlloc
                 {
                     preAllocSize = 1,
                     name = info.uiPath,
                     path = info.uiPath
                 });
        }

        List<TailConfig> tailList = GameModel.Instance.model.SelectAll<TailConfig>();
        for (int i = 0; i < tailList.Count; i++)
        {
            TailConfig info = tailList[i];
            // Tail entries use the config id as the name but a separate path, with size 2.
            pool.Add(
                 new PreAlloc
                 {
                     preAllocSize = 2,
                     name = info.id,
                     path = info.path
                 });
        }

        // This path has no folder prefix, unlike the other fixed entries.
        pool.Add(
            new PreAlloc
            {
                preAllocSize = 3,
                name = "CullFrontRoad",
                path = "CullFrontRoad"
            });
        return pool;
    }

    /// <summary>
    /// The path is prePath + name with no separator added, so prePath must end in '/'. An empty
    /// names array adds nothing.
    /// </summary>
    static void AddPool(List<PreAlloc> pool, String[] names, String prePath, int size)
    {
        for (int i = 0; i < names.Length; i++)
        {
            pool.Add(new PreAlloc
            {
                preAllocSize = size,
                name = names[i],
                path = prePath + names[i]
            });
        }
    }

    /// <summary>
    /// Unlike GetJsonData this is an instance method, and every size comes from config rows.
    /// </summary>
    public List<PreAlloc> GetJsonDataOld()
    {
        List<PreAlloc> pool = new List<PreAlloc>();
        // Each lookup uses an id held by the GameContext singleton, and one preAllocSize covers
        // all three colors of that config.
        BarrierConfig config = GameModel.Instance.GetBarrier(Singleton<GameContext>.Instance.barrier_config);

        pool.Add(
            new PreAlloc
            {
                preAllocSize = config.preAllocSize,
                name = config.redName,
                path = config.redPath
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = config.preAllocSize,
                name = config.yellowName,
                path = config.yellowPath
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = config.preAllocSize,
                name = config.greenName,
                path = config.greenPath
            });

        SpecialBarrierConfig configSp = GameModel.Instance.GetSpecialBarrier(Singleton<GameContext>.Instance.special_config);
        pool.Add(
            new PreAlloc
            {
                preAllocSize = configSp.preAllocSize,
                name = configSp.redName,
                path = configSp.redPath
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = configSp.preAllocSize,
                name = configSp.yellowName,
                path = configSp.yellowPath
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = configSp.preAllocSize,
                name = configSp.greenName,
                path = configSp.greenPath
            });

        // Adds nine entries: short, double and long variants for each of red, yellow and green.
        ChangeConfig changeConfig = GameModel.Instance.GetChange(Singleton<GameContext>.Instance.change_config);
        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.redNameShort,
                path = changeConfig.redPathShort
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.redNameDouble,
                path = changeConfig.redPathDouble
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.redNameLong,
                path = changeConfig.redPathLong
            });

        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.yellowNameShort,
                path = changeConfig.yellowPathShort
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.yellowNameDouble,
                path = changeConfig.yellowPathDouble
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.yellowNameLong,
                path = changeConfig.yellowPathLong
            });

        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.greenNameShort,
                path = changeConfig.greenPathShort
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.greenNameDouble,
                path = changeConfig.greenPathDouble
            });
        pool.Add(
            new PreAlloc
            {
                preAllocSize = changeConfig.preAllocSize,
                name = changeConfig.greenNameLong,
                path = changeConfig.greenPathLong
            });

        SpeedUpConfig speedConfig = GameModel.Instance.GetSpeedUp(Singleton<GameContext>.Instance.speedup_config);
        pool.Add(
            new PreAlloc
            {
                preAllocSize = speedConfig.preAllocSize,
                name = speedConfig.prefabName,
                path = speedConfig.prefabPath
            });

        // Each WordConfig row adds three entries, one per color.
        List<WordConfig> list = GameModel.Instance.model.SelectAll<WordConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            WordConfig info = list[i];

            pool.Add(
                new PreAlloc
                {
                    preAllocSize = info.preAllocSize,
                    name = info.redName,
                    path = info.redPath
                });
            pool.Add(
                new PreAlloc
                {
                    preAllocSize = info.preAllocSize,
                    name = info.yellowName,
                    path = info.yellowPath
                });
            pool.Add(
                new PreAlloc
                {
                    preAllocSize = info.preAllocSize,
                    name = info.greenName,
                    path = info.greenPath
                });
        }
        return pool;
    }
}
