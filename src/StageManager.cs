/*
 * Keeps a linked list of live map segments built from random prefabs and moves the player along
 * them. PreInitiateMap creates two maps, puts the player on the first map's road at distance 10,
 * starts it unless the game came from launch, and applies the blue theme. GenerateMap appends a
 * new map. GetNextMap drops the front map, destroys it after a delay and returns the new front.
 * Other scripts reach this object through Instance, which is set in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Control;
using Dreamteck.Splines;
using game.mode;
using UnityEngine;

public class StageManager : MonoBehaviour
{
    public CarManager player;

    [HideInInspector]
    public LinkedList<Map> loadedMap = new LinkedList<Map>();

    public GameObject[] mapPrefab;

    public static StageManager Instance;

    private bool isFirstMap = true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // When the game comes from launch, map setup is left to the game mode.
        if (!Game.GlobalData.Instance.isFromLaunch)
        {
            PreInitiateMap();
        }
    }

    public void PreInitiateMap()
    {
        // Two maps are created, so the list already holds the following map when GetNextMap is
        // first called.
        GenerateMap();
        GenerateMap();

        if (player)
        {
            player.CurSplineComputer = loadedMap.First.Value.Road;
            player.follower.SetDistance(10f);
            if (!Game.GlobalData.Instance.isFromLaunch)
            {
                player.follower.autoFollow = true;
                player.Play();
            }
            
            ColorState nextColor = ColorState.BLUE;
            ColorThemeManager.Instance.SetTheme(nextColor);
            GameManager.Instance.Car.apperance.ChangeColorState(nextColor);
        }
    }

    public void GenerateMap()
    {
        // Random.Range with integers excludes the upper bound, so any index from 0 to Length - 1
        // can be picked.
        var mapObj = (GameObject)Instantiate(mapPrefab[UnityEngine.Random.Range(0, mapPrefab.Length)], Vector3.zero, Quaternion.identity);
        mapObj.SetActiveRecursively(true);
        NGUITools.SetLayer(mapObj, LayerMask.NameToLayer("map"));
        LevelSection nextSection = mapObj.GetComponentInChildren<LevelSection>();
        Map map = mapObj.GetComponent<Map>();
        // The whole map goes on the "map" layer first; then only the road object is moved to "up".
        map.Road.gameObject.layer = LayerMask.NameToLayer("up");
        AbsGameModeController.AddMapToLast(loadedMap, map);

        // The first map preloads at once with argument 0. Every later map preloads with argument 1
        // after a delay.
        if (isFirstMap)
        {
            isFirstMap = false;
            nextSection.PreLoad(0);
        }
        else
        {
            StartCoroutine(PreLoadLevel(nextSection));
        }
    }

    IEnumerator PreLoadLevel(LevelSection section)
    {
        // Waits five frames and then two seconds before preloading.
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        yield return new WaitForSeconds(2f);
        section.PreLoad(1);
    }

    public Map GetNextMap()
    {
        // The old map leaves the list at once but is destroyed 0.5 seconds later. The list needs
        // at least two entries, or First is null after the removal.
        StartCoroutine(DestoryMapC(loadedMap.First.Value.gameObject));
       
        loadedMap.RemoveFirst();
        return loadedMap.First.Value;
    }

    IEnumerator DestoryMapC(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);

        // Barrier items are released before the map object is destroyed.
        LevelSection levelSection = obj.GetComponentInChildren<LevelSection>();
        levelSection.ReleaseAllBarrierItems();
        Destroy(obj);
    }

    public void SetMapColor(Vector3 buildingScale, Color roadColor)
    {
        // Applies the building scale and road colour to every loaded map.
        foreach (Map section in loadedMap)
        {
            LevelSection seg = section.GetComponentInChildren<LevelSection>();
            seg.SetBuildingColor(buildingScale);
            seg.SetRoadColor(roadColor);
        }
    }
}
