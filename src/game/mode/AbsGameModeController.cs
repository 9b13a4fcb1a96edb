using System.Collections;
using System.Collections.Generic;
using Control;
using Dreamteck.Splines;
using jalriNor.Cs;
using jalriNor.Excel;
using Song.Unity;
using Song.Unity.GameObjects;
using UnityEngine;

namespace game.mode
{
    /// <summary>
    /// One kind of run. A controller sits on the GameManager's object. Enter lays the run's maps
    /// (prefabs "Prefabs/Map/{name}") end to end, two at a time: the car's and the next one, and
    /// puts the car at the start. The controller scores the run from the game events and ends it
    /// through GameManager.
    /// </summary>
    public abstract class AbsGameModeController : MonoBehaviour
    {
        /// <summary>
        /// The car starts this far along the first road.
        /// </summary>
        const float StartDistance = 10f;

        public LinkedList<Map> loadedMap = new LinkedList<Map>();

        string[] mapNames;

        /// <summary>
        /// Index of the next map to load; it keeps counting when the maps repeat.
        /// </summary>
        int nextMapIdx;

        protected float gameTime;

        public virtual int MissionScore { get { return 0; } }
        public virtual float MissionTime { get { return 0; } }
        public float GameTime { get { return gameTime; } }

        /// <summary>
        /// Whether the maps start over after the last one; otherwise its end ends the run.
        /// </summary>
        protected virtual bool Loop { get { return false; } }

        protected CarManager Car { get { return SingletonScript<GameManager>.Instance.Car; } }

        protected static T GetInstance<T>(ref T instance) where T : AbsGameModeController
        {
            if (instance == null)
            {
                instance = SingletonScript<GameManager>.Instance.gameObject.AddMissingComponent<T>();
            }
            return instance;
        }

        public abstract void Enter();

        public virtual void Enter(ClassicLevel level)
        {
            Enter();
        }

        public abstract void ShowInGameUI();

        public virtual void Exit()
        {
            foreach (Map map in loadedMap)
            {
                map.LevelSection.ReleaseAllBarrierItems();
                Destroy(map.gameObject);
            }
            loadedMap.Clear();
        }

        /// <summary>
        /// Starts a fresh run on these maps: the car reset at the start of the first, in the blue
        /// theme.
        /// </summary>
        protected void LoadMaps(string[] names)
        {
            Exit();
            mapNames = names;
            nextMapIdx = 0;
            gameTime = 0;
            Car.Reset();
            LoadNextMap();
            LoadNextMap();
            Car.CurSplineComputer = loadedMap.First.Value.Road;
            Car.follower.SetDistance(StartDistance);
            ColorThemeManager.Instance.SetTheme(ColorState.BLUE);
            Car.apperance.ChangeColorState(ColorState.BLUE);
        }

        void LoadNextMap()
        {
            if (!Loop && nextMapIdx >= mapNames.Length)
            {
                return;
            }
            string path = string.Format("Prefabs/Map/{0}", mapNames[nextMapIdx % mapNames.Length]);
            GameObject mapObj = SingletonScript<ObjectPoolMgr>.Instance.LoadGo(path, true);
            mapObj.SetActiveRecursively(true);
            NGUITools.SetLayer(mapObj, LayerMask.NameToLayer("map"));
            Map map = mapObj.GetComponent<Map>();
            map.Road.gameObject.layer = LayerMask.NameToLayer("up");
            AddMapToLast(loadedMap, map);
            map.LevelSection.PreLoad(nextMapIdx);
            if (!Loop && nextMapIdx == mapNames.Length - 1)
            {
                map.LevelSection.LoadEndPoint();
            }
            map.SetRoadSkin(Singleton<GameContext>.Instance.road_config);
            ++nextMapIdx;
        }

        /// <summary>
        /// Turns and moves the map so its road starts where the last map's road ends, then appends
        /// it.
        /// </summary>
        public static void AddMapToLast(LinkedList<Map> loadedMap, Map map)
        {
            if (loadedMap.Count > 0)
            {
                SplineComputer last = loadedMap.Last.Value.Road;
                SplineComputer road = map.Road;
                map.transform.rotation = Quaternion.FromToRotation(road.Evaluate(0).forward, last.Evaluate(1).forward) * map.transform.rotation;
                map.transform.position += last.EvaluatePosition(1) - road.EvaluatePosition(0);
            }
            loadedMap.AddLast(map);
        }

        /// <summary>
        /// Every road's end counts a circle. The car goes on to the next map, and one more map is
        /// laid after it; with no next map the run ends.
        /// </summary>
        public virtual void OnRoadEndReach()
        {
            ++Singleton<GameContext>.Instance.level_circle;
            if (loadedMap.Count < 2)
            {
                OnLevelEnd();
                return;
            }
            StartCoroutine(DestroyMapC(loadedMap.First.Value));
            loadedMap.RemoveFirst();
            Car.CurSplineComputer = loadedMap.First.Value.Road;
            Car.follower.autoFollow = true;
            LoadNextMap();
            // The new map takes the colours of the current theme.
            ColorThemeManager.Instance.SetTheme(Car.apperance.ColorState);
        }

        /// <summary>
        /// The passed map stays half a second, so it does not vanish under the camera.
        /// </summary>
        IEnumerator DestroyMapC(Map map)
        {
            yield return new WaitForSeconds(0.5f);
            map.LevelSection.ReleaseAllBarrierItems();
            Destroy(map.gameObject);
        }

        /// <summary>
        /// The end point of the last map, or the end of its road, is reached.
        /// </summary>
        protected virtual void OnLevelEnd()
        {
            SingletonScript<GameManager>.Instance.OnWin();
        }

        public virtual void OnGameEvent(GameEvent gameEvent)
        {
            switch (gameEvent)
            {
                case GameEvent.CollideRed:
                case GameEvent.CollideBlue:
                case GameEvent.CollideYellow:
                case GameEvent.CollideSpecialRed:
                case GameEvent.CollideSpecialBlue:
                case GameEvent.CollideSpecialYellow:
                case GameEvent.CollideScoreEmtpy:
                    OnScore();
                    break;
                case GameEvent.OnEndPoint:
                    OnLevelEnd();
                    break;
            }
        }

        /// <summary>
        /// A barrier of the car's colour hit, or a lone one of another colour passed, scores one.
        /// </summary>
        protected virtual void OnScore()
        {
            ++Singleton<GameContext>.Instance.level_score;
        }

        protected virtual void Update()
        {
            if (SingletonScript<GameManager>.Instance.currentGameMode == this && Car.IsPlaying)
            {
                gameTime += Time.deltaTime;
            }
        }

        public void SetRoadSkin()
        {
            foreach (Map map in loadedMap)
            {
                map.SetRoadSkin(Singleton<GameContext>.Instance.road_config);
            }
        }

        public void SetMapColor(Vector3 buildingScale, Color roadColor)
        {
            foreach (Map map in loadedMap)
            {
                map.LevelSection.SetBuildingColor(buildingScale);
                map.LevelSection.SetRoadColor(roadColor);
            }
        }

        public void ReloadBarrierBall()
        {
            foreach (Map map in loadedMap)
            {
                map.LevelSection.ReloadBarrierBall();
            }
        }
    }
}
