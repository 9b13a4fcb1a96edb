/*
 * Shows the gold total from GameContext, counting the label up toward it, and plays a burst of
 * pooled coin objects that spread from a point and fly to flyTarget. Start builds the pool and
 * listens for gold_count changes, which set isCounting. Update then steps the label each frame.
 * ShowCoin restarts Fly, which spreads the coins along yCurv, waits WaitTime, flies them along
 * xCurv and pulses coinIcon through iTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Cs;
using UnityEngine;
using UnityEngine.Serialization;

public class CoinUI : MonoBehaviour
{

    #region 单例对象
    public static CoinUI Instance;
    #endregion

    #region UI组件

    UILabel CoinCount;
    private int coin;
    #endregion



    private bool isCounting;


    #region 公有UI变量
    public GameObject coinPic;
    #endregion

    #region 金币动画 

    public float Speed = 100;
    public int PooSize = 10;
    public float Dis = 10;
    public float FlyTime = 2f;
    public float StartTime = 1f;
    public float WaitTime = 0.25f;
    [FormerlySerializedAs("kdfjksdlfjl")]
    public Transform flyTarget;
    [FormerlySerializedAs("brarono")]
    public Transform coinIcon;

    #endregion
    
    #region 内部成员

    private List<GameObject> coinList;

    #endregion

    #region 方法体
    void Awake()
    {
        CoinUI.Instance = this;
    }

    public void Start()
    {
   
        CoinCount = transform.FindChild("Coin/CoinIcon/CoinNum").GetComponent<UILabel>();
        coin = Singleton<GameContext>.Instance.gold_count;
        CoinCount.text = coin + string.Empty;
        // Any change to gold_count starts the count-up, so the label lags the real total until
        // Update catches up.
        Singleton<GameContext>.Instance.RegisterKeyListener("gold_count", (a, b) =>
        {
            UpdateCoin();
        });

        coinList = new List<GameObject>();
        for (int i = 0; i < PooSize; i++)
        {
            var clone = Instantiate(coinPic);
            coinList.Add(clone);
            clone.transform.parent = transform;
        }
        // The template joins the pool, so PooSize 10 gives 11 coins, all hidden until ShowCoin.
        coinList.Add(coinPic);

        foreach (var o in coinList)
        {
            o.SetActive(false);
        }
    }

    void UpdateCoin()
    {
        isCounting = true;
        offset = Singleton<GameContext>.Instance.gold_count-coin;
    }
    
    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.K))
        {
            ShowCoin(Vector3.zero);
        }

        if (isCounting)
        {
            // Each frame adds offset * deltaTime * 10, so a 200-coin gap at 60 fps adds 33. When
            // the gap is 20 or less, or the total has dropped, the label snaps to the total and
            // counting stops.
            int offset = Singleton<GameContext>.Instance.gold_count - coin;
            if (coin < Singleton<GameContext>.Instance.gold_count&&offset>20)
            {
                coin += (int)(offset * Time.deltaTime * 10);
            }
            else
            {
                coin = Singleton<GameContext>.Instance.gold_count;
                isCounting = false;
            }

            CoinCount.text = coin + string.Empty;
        }
    }

    private int offset = 0;

    public AnimationCurve yCurv;
    public AnimationCurve xCurv;

    public void ShowCoin(Vector3 center)
    {
        // Coins are placed with localPosition, so the world point is first converted into this
        // transform's space.
        center = transform.InverseTransformPoint(center);
        foreach (var o in coinList)
        {
            o.SetActive(true);
        }
        // Stopping the old Fly keeps two coroutines from moving the same coins.
        if (flyCoroutine!=null)
        {
            StopCoroutine(flyCoroutine);
        }
        
        flyCoroutine = StartCoroutine(Fly(center));
    }


    Coroutine flyCoroutine;
    
    IEnumerator Fly(Vector3 center)
    {
        Dictionary<GameObject, Vector3> startPosDict = new Dictionary<GameObject, Vector3>();
        foreach(var o in coinList)
        {
            // Each coin gets a random spread point up to Dis units from center on x and y, and a
            // random scale from 0.5 to 0.75.
            Vector3 spreadPos = (center + Vector3.left * UnityEngine.Random.Range(-1f, 1f) * (Dis) +
                Vector3.up * UnityEngine.Random.Range(-1f, 1f)*(Dis));
            o.transform.localPosition = center;
            o.transform.localScale = Vector3.one * UnityEngine.Random.Range(.5f, .75f);

            startPosDict.Add(o, spreadPos);
        }
        var timer = 0f;
        // Spread phase: progress is timer / StartTime capped at 1 and mapped through yCurv, and it
        // moves each coin from center toward its spread point.
        while(timer<StartTime)
        {
            timer += Time.deltaTime;
            var progress = timer / StartTime;
            if(progress>=1)
            {
                progress = 1;
            }
            progress = yCurv.Evaluate(progress);
            foreach (var o in coinList)
            {
                o.transform.localPosition = (startPosDict[o] - center) * progress + center;
            }
            yield return null;
        }

        yield return new WaitForSeconds(WaitTime);

        timer = 0f;

        Dictionary<GameObject, float> delayDict=new Dictionary<GameObject, float>();
        foreach (var o in coinList)
        {
            // Random per-coin delay in progress units. With FlyTime 2, a coin can start up to 0.6
            // s later, which staggers the arrivals.
            delayDict.Add(o, UnityEngine.Random.Range(0f, 0.3f));
        }

        // The value is used as a point in this transform's space, so the coins land on flyTarget
        // only when flyTarget's local position is in that same space.
        Vector3 targetPos = flyTarget.localPosition;

        var count = coinList.Count;

        bool dou = false;
        while (count>0)
        {
            timer += Time.deltaTime;

            // dou makes the icon pulse fire once, on the first frame after FlyTime has passed.
            if(timer>FlyTime&&!dou)
            {
                dou = true;
                // Stopping the tween named AAA first keeps repeated bursts from stacking. The icon
                // jumps to 1.35 scale and eases back to 1 over one second.
                iTween.StopByName( coinIcon.gameObject,"AAA");
                coinIcon.localScale = Vector3.one * 1.35f;
                Hashtable args = new Hashtable();
                args.Add("name", "AAA");
                args.Add("x", 1f);
                args.Add("y", 1f);
                args.Add("z", 1f);
                args.Add("time", 1f);
                args.Add("easetype", iTween.EaseType.easeOutElastic);

                iTween.ScaleTo(coinIcon.gameObject, args);
            }

            var progress = timer / FlyTime;
            foreach (var o in coinList)
            {
                if (o.activeInHierarchy)
                {
                    float curveProgress = xCurv.Evaluate(progress - delayDict[o]);
                    // A coin is counted as arrived once xCurv reaches 1, so a curve that ends on 1
                    // lets count reach 0 and ends this loop.
                    if (curveProgress >= 1)
                    {
                        curveProgress = 1;
                        count--;
                        o.SetActive(false);
                    }
                    o.transform.localPosition = (targetPos - startPosDict[o]) * curveProgress + startPosDict[o];
                }
            }
            yield return null;
        }

        foreach (var o in coinList)
        {
            o.SetActive(false);
        }
    }
    #endregion
}
