/*
 * Loads three config sheets (cars, tails and endless levels) into a global singleton and adds
 * map-list building for endless levels. Init, called from Awake, builds each sheet from its
 * TechConfig resource path once and keeps the car and tail bean lists. Each sheet subclass only
 * supplies Equals, which matches a bean to a key by its ID string or id int for the base
 * AbsExcelSheet. GetMaps turns an endless level id into map names: it reads them from the sheet
 * when the id is below Count() and generates them otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

namespace Config.JsonConfig
{
    public class CarJsonConfig : Config.Sheet.AbsExcelSheet<CarBean, string>
    {
        public CarJsonConfig(string fileName) : base(fileName)
        {

        }
        protected override bool Equals(CarBean bean, string key)
        {
            return bean.ID == key;
        }
    }
    public class EndlessJsonConfig : Config.Sheet.AbsExcelSheet<EndlessBean, int>
    {
        public EndlessJsonConfig(string fileName) : base(fileName)
        {

        }
        protected override bool Equals(EndlessBean bean, int key)
        {
            return bean.id == key;
        }
        /// <summary>
        /// Negative ids throw. Ids below Count() use the trimmed levelInfo of that bean, and larger
        /// ids get a generated list.
        /// </summary>
        public string[] GetMaps(int id)
        {
            if (id < 0)
            {
                throw new Exception(string.Format("id={0}超出范围[{1},{2})", id, 0, this.Count()));
            }
            string levelInfo = string.Empty;
            if (id < this.Count())
            {
                levelInfo = this.GetBean(id).levelInfo.Trim();
            }
            else
            {
                // For id 27, levelCount is 6 and index % 5 gives tiers 0,1,2,3,4,0. The result is
                // Map0_r,Map1_r,Map2_r,Map3_r,Map4_r,Map0_r, where each r is 1 or 2 because the
                // int upper bound of Random.Range is exclusive.
                int levelCount = id / 5 + 1;//根据关卡ID计算出有多少个5的倍数
                System.Text.StringBuilder levelInfoBuilder = new System.Text.StringBuilder();
                string mape = "Map";
                for (int index = 0; index < levelCount; index++)
                {
                    int intLevel = index % 5;
                    // Only index 0 is written without a leading comma; every later entry starts
                    // with one, so the string stays comma-separated.
                    if (index == 0)
                    {
                        levelInfoBuilder.Append(string.Format("{0}0_{1}",mape,UnityEngine.Random.Range(1,3)));
                    }
                    else if (intLevel == 4)
                    {
                        // Tier 4 is formatted as "Map4_n", like the other tiers.
                        levelInfoBuilder.Append(string.Format(",{0}4_{1}", mape, UnityEngine.Random.Range(1, 3)));
                    }
                    else
                    {
                        levelInfoBuilder.Append(string.Format(",{0}{1}_{2}",mape,intLevel,UnityEngine.Random.Range(1,3)));
                    }
                }
                levelInfo = levelInfoBuilder.ToString();
            }
            // The comma-joined string is handed to Split2StringTrim with ',' as the separator.
            return player.Util.StringHelper.Split2StringTrim(levelInfo ,',');
        }
    }
    public class JsonConfig : GlobalSingletonScript<JsonConfig>
    {
        bool isInit = false;
        public CarJsonConfig carJson;
        public TailJsonConfig tailJson;
        public EndlessJsonConfig endlessJson;

        public List<TailBean> tailList;
        public List<CarBean> carList;

        protected override void Awake()
        {
            base.Awake();
            this.Init();
        }

        /// <summary>
        /// The isInit flag turns repeat calls into no-ops, so the sheets load only once even if
        /// Init runs before Awake.
        /// </summary>
        public void Init()
        {
            if (this.isInit)
            {
                return;
            }
            this.isInit = true;
            carJson = new CarJsonConfig("TechConfig/#Car");
            tailJson = new TailJsonConfig("TechConfig/#Tail");
            endlessJson = new EndlessJsonConfig("TechConfig/#Endless");
            tailList = tailJson.listBean;
            carList = carJson.listBean;
        }
    }
    public class TailJsonConfig : Config.Sheet.AbsExcelSheet<TailBean, string>
    {
        public TailJsonConfig(string fileName) : base(fileName)
        {

        }
        protected override bool Equals(TailBean bean, string key)
        {
            return bean.ID == key;
        }
    }
}
