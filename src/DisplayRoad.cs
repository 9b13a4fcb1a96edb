/*
 * Builds a preview of a road-and-tail skin. It combines a pooled road model, a pooled car of the
 * chosen colour under containerCar, and one or two tail renderers that share a material tinted
 * with that colour's start and end colours. LoadRoadTail releases the previous preview and loads
 * the tail, then the road, then the car. It next caches the colour helpers of the car and road,
 * tints everything black if the skin is locked, and shows it. Release restores the original
 * colours and returns the road and car to the pool. SetRoadActive toggles visibility and reapplies
 * the tint.
 */
using System.Linq.Expressions;
using Song.Unity;
using Song.Unity.GameObjects;
using DorraTo.UnityExtension;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using Car;

public class DisplayRoad : MonoBehaviour
{
    public Transform displayTrans;

    public Transform containerCar;

    public Renderer tailRendererMid;

    public Renderer tailRendererLeft;

    public Renderer tailRendererRight;

    public Car.CachedMaterialColor[] cachedTail;

    public GameObject road;

    public GameObject car;

    private Car.CachedMaterialColor cachedCar;

    private Car.CachedMaterialColor cachedRoad;

    private RoadTailConfig roadTailConfig;

    private TailBean tailBean;
    private CarBean carBean;

    private void Awake()
    {
        // Falls back to this object's own transform when no display parent is assigned.
        if (displayTrans == null)
        {
            displayTrans = this.transform;
        }
    }

    public void LoadRoadTail(RoadTailConfig config, CarConfig carConfig, ColorState carColor)
    {
        roadTailConfig = config;
        // Release must run before loading; otherwise the previous road and car would never return
        // to the pool and could keep a black tint.
        Release();
        RoadConfig roadConfig = SingletonScript<GameModel>.Instance.GetRoad(config.roadID);
        LoadTail(SingletonScript<GameModel>.Instance.GetTail(config.tailID), roadConfig, carConfig.id, carColor);
        LoadRoad(roadConfig);
        LoadCar(carConfig, carColor);
        // These lookups must follow LoadRoad and LoadCar, because they read the objects those
        // calls just fetched.
        cachedCar = car.GetComponentInChildren<CachedMaterialColor>();
        cachedRoad = road.GetComponentInChildren<CachedMaterialColor>();
        RefreshColor(config);
        SetRoadActive(true);
    }

    private void RefreshColor(RoadTailConfig config)
    {
        // The car, the road and every cached tail helper get the same treatment: black when
        // locked, original colours otherwise.
        if (!global::Release.IsSkinUnlock(config))
        {
            cachedCar.SetBlack();
            cachedRoad.SetBlack();
            for (int i = 0; i < cachedTail.Length; i++)
            {
                cachedTail[i].SetBlack();
            }
        }
        else
        {
            cachedCar.SetOrigin();
            cachedRoad.SetOrigin();
            for (int i = 0; i < cachedTail.Length; i++)
            {
                cachedTail[i].SetOrigin();
            }
        }
    }

    void LoadTail(TailConfig config, RoadConfig roadConfig, string carID, ColorState colorState)
    {
        // The tail bean's count chooses between one centred tail and two side tails. The car bean
        // supplies the side offsets used for two tails.
        tailBean = GlobalSingletonScript<Config.JsonConfig.JsonConfig>.Instance.tailJson.GetBean(config.id);
        carBean = GlobalSingletonScript<Config.JsonConfig.JsonConfig>.Instance.carJson.GetBean(carID);
        Material mat = ObjectPoolMgr.Instance.LoadRes<Material>(string.Format("Materials/ui_tail/{0}",config.id), true);
        Color start = ThemeColorConfig.Instance.GetUITailColorStart(colorState);
        Color end = ThemeColorConfig.Instance.GetUITailColorEnd(colorState);
        SetTailColor(mat, start, end);
        // All three renderers share one material, so the start and end colours set above apply to
        // every tail.
        tailRendererMid.material = tailRendererLeft.material = tailRendererRight.material = mat;
        // A count of 1 shows only the middle tail. A count of 2 shows left and right tails scaled
        // by ui_scale_x and mirrored on x; for example, ui_x 0.5 puts the left tail at 0.5 and the
        // right at -0.5. Any other count leaves the renderers as they were.
        if (tailBean.count == 1)
        {
            tailRendererLeft.enabled = tailRendererRight.enabled = false;
            tailRendererMid.enabled = true;
        }
        else if (tailBean.count == 2)
        {
            tailRendererLeft.enabled = tailRendererRight.enabled = true;
            tailRendererMid.enabled = false;
            tailRendererLeft.transform.localScale = tailRendererRight.transform.localScale = new Vector3((float)tailBean.ui_scale_x, 1, 1);
            tailRendererLeft.transform.localPosition = new Vector3((float)carBean.ui_x, 0, (float)carBean.ui_z);
            tailRendererRight.transform.localPosition = new Vector3(-(float)carBean.ui_x, 0, (float)carBean.ui_z);
        }
        // This runs after the new material is assigned and before RefreshColor, so the tail
        // helpers work against the current material.
        for (int i = 0; i < cachedTail.Length; i++)
        {
            cachedTail[i].ReCache();
        }
    }

    void SetTailColor(Material mat, Color start, Color end)
    {
        mat.SetColor("_StartColor", start);
        mat.SetColor("_EndColor", end);
    }

    void LoadCar(CarConfig config, ColorState color)
    {
        // The car prefab name and path are chosen by the colour state, not only by the car config.
        car = ObjectPoolMgr.Instance.GetObj(Utils.GetCarName(color),Utils.GetCarPath(color,config));
        Animator animator = car.GetComponent<Animator>();
        animator.Play("chedong");
        car.SetActiveRecursively(true);
        GameObjectHelper.SetLayer(car.transform, LayerMask.NameToLayer("skin"), true);
        car.transform.SetParent(containerCar);
        car.transform.localPosition = Vector3.zero;
        car.transform.localScale = Vector3.one;
        car.transform.localRotation = Quaternion.identity;
        // Lens flares are switched off in this preview.
        foreach (LensFlare flare in car.GetComponentsInChildren<LensFlare>())
        {
            flare.enabled = false;
        }
        Transform trans_tuowei = car.FindChildRecursive("tuowei_zhanshi");
        if (trans_tuowei)
        {
            // The trail child is hidden and its local height is set to 0.1.
            trans_tuowei.SetActive(false);
            Vector3 pos = trans_tuowei.localPosition;
            pos.y = 0.1f;
            trans_tuowei.localPosition = pos;
        }
        for (int i = 1; i <= 4; i++)
        {
            Transform wheel = car.transform.Find(string.Format("lun{0}", i));
            if (wheel)
            {
                SpeedCarWheel wheelScript = NGUITools.AddMissingComponent<SpeedCarWheel>(wheel.gameObject);
                wheelScript.speed = 400f;
                // The wheels are enabled here, so they spin at speed 400 while the preview is
                // shown.
                wheelScript.enabled = true;
            }
        }
    }

    void LoadRoad(RoadConfig config)
    {
        road = ObjectPoolMgr.Instance.GetObj(config.uiPath);
        road.SetActive(true);
        road.SetActiveRecursively(true);
        // The road always starts with the blue theme's road colour, whatever colour was chosen for
        // the car.
        road.GetComponent<Renderer>().GetMaterial().color = SingletonComponent<ThemeColorConfig>.Instance.roadBlue;
        road.transform.SetParent(displayTrans);
        road.transform.localPosition = Vector3.zero;
        // The road is fixed at a scale of 45 by 50 by 55.
        road.transform.localScale = new Vector3(45,50,55);
        road.transform.localEulerAngles = Vector3.zero;
        GameObjectHelper.SetLayer(road, LayerMask.NameToLayer("ui_road"), true);
        // DisplayAnimation is removed from the pooled road, so it does not animate in this
        // preview.
        road.RemoveComponent<DisplayAnimation>();
    }

    public void Release()
    {
        // The null checks let Release run safely before anything has been loaded.
        if (cachedCar)
        {
            cachedCar.SetOrigin();
        }
        if (cachedRoad)
        {
            cachedRoad.SetOrigin();
        }
        if (cachedTail != null)
        {
            for(int i = 0;i<cachedTail.Length;i++)
            {
                cachedTail[i].SetOrigin();
            }
        }
        ObjectPoolMgr.Instance.ReleaseObj(road);
        ObjectPoolMgr.Instance.ReleaseObj(car);
        // References are cleared, so a later Release does not restore or pool these objects a
        // second time.
        cachedCar = cachedRoad = null;
        road = null;
        car = null;
    }

    public void SetRoadActive(bool active)
    {
        if (road)
        {
            road.SetActive(active);
        }
        if (car)
        {
            car.SetActive(active);
        }
        // Showing restores the tail layout from tailBean.count, as in LoadTail; hiding turns off
        // all three tails. Showing needs LoadRoadTail to have run first, since it reads tailBean
        // and roadTailConfig.
        if (active)
        {
            if (tailBean.count == 1)
            {
                tailRendererMid.enabled = true;
                tailRendererLeft.enabled = tailRendererRight.enabled = false;
            }
            else if (tailBean.count == 2)
            {
                tailRendererMid.enabled = false;
                tailRendererLeft.enabled = tailRendererRight.enabled = true;
            }
        }
        else
        {
            tailRendererLeft.enabled = tailRendererMid.enabled = tailRendererRight.enabled = false;
        }
        if (active)
        {
            RefreshColor(roadTailConfig);
        }
    }
}
