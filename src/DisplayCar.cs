/*
 * Shows one car model for preview. LoadCar takes a car from the object pool and tints it black if
 * its skin is locked. It starts the rotating animation, moves the car onto the given layer under
 * displayTrans with a reset transform, and fits its wheels with spinners that stay disabled. Run
 * switches to the run-out animation. Release restores the original colours and returns the car to
 * the pool. SetCarActive reapplies the lock tint whenever the car is shown again.
 */
using Car;
using Song.Unity.GameObjects;
using DorraTo.UnityExtension;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

public class DisplayCar : MonoBehaviour
{
    public Transform displayTrans;

    public CarConfig carConfig;

    private GameObject car;
    
    private Animator carAnimator;

    private Color originColor;

    private CachedMaterialColor cachedMaterialColor;

    private void Awake()
    {
        // Falls back to this object's own transform when no display parent is assigned.
        if (displayTrans == null)
        {
            displayTrans = this.transform;
        }
    }

    public void LoadCar(CarConfig config, bool isBlueCar = false, string layerName = "skin")
    {
        carConfig = config;
        // The previous car goes back to the pool before a new one is fetched, so this component
        // holds at most one car.
        Release();
        if (isBlueCar)
        {
            car = ObjectPoolMgr.Instance.GetObj(carConfig.pathGreen,null,false);
        }
        else
        {
            car = ObjectPoolMgr.Instance.GetObj(carConfig.id);
        }
        cachedMaterialColor = car.GetComponentInChildren<CachedMaterialColor>();
        RefreshColor(config);
        carAnimator = car.GetComponent<Animator>();
        carAnimator.Play("xuanzhuanui");
        car.SetActiveRecursively(true);
        GameObjectHelper.SetLayer(car.transform, LayerMask.NameToLayer(layerName), true);
        car.transform.SetParent(displayTrans);
        car.transform.localPosition = Vector3.zero;
        car.transform.localScale = Vector3.one;
        car.transform.localRotation = Quaternion.identity;
        foreach (LensFlare flare in car.GetComponentsInChildren<LensFlare>())
        {
            flare.enabled = true;
        }
        Transform trans_tuowei = car.FindChildRecursive("tuowei_zhanshi");
        if (trans_tuowei)
        {
            trans_tuowei.SetActive(false);
        }
        // Children named lun1 to lun4 get a SpeedCarWheel with speed 400 that is left disabled, so
        // the wheels stay still here. Any missing wheel is skipped.
        for (int i = 1; i <= 4; i++)
        {
            Transform wheel = car.transform.Find(string.Format("lun{0}", i));
            if (wheel)
            {
                SpeedCarWheel wheelScript = NGUITools.AddMissingComponent<SpeedCarWheel>(wheel.gameObject);
                wheelScript.speed = 400f;
                wheelScript.enabled = false;
            }
        }
    }

    private void RefreshColor(CarConfig config)
    {
        if (!global::Release.IsSkinUnlock(config))
        {
            cachedMaterialColor.SetBlack();
        }
        else
        {
            cachedMaterialColor.SetOrigin();
        }
    }

    public void Run()
    {
        carAnimator.enabled = true;
        carAnimator.Play("paochu");
    }

    public void Release()
    {
        // Original colours are restored before pooling, so the next user of the pooled car does
        // not receive the black tint.
        if (car && cachedMaterialColor)
        {
            cachedMaterialColor.SetOrigin();
            cachedMaterialColor = null;
        }
        ObjectPoolMgr.Instance.ReleaseObj(car);
        car = null;
    }

    public void SetCarActive(bool active)
    {
        if (car)
        {
            car.SetActive(active);
            if (active)
            {
                // Unlock status is checked again each time the car is shown, so the tint matches
                // the current status.
                RefreshColor(carConfig);
            }
        }
    }
}
