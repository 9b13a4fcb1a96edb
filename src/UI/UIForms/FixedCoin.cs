/*
 * Shows the coin counter and plays the flying-coin effect. A gold_count listener makes Update
 * count the label from the old value to the new one over duration seconds, and UpdateUI writes the
 * count directly only while no count is running. Each child of "fly_coin" is wrapped in a CoinInfo
 * that flies along a Bezier path to the coin icon, hides and vibrates on arrival. A click anywhere
 * on the form opens the IAP dialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Song.Unity.UI;
using jalriNor.Cs;
using jalriNor.Unity.GameObjects;
using DG.Tweening;
using Song;
using Control;
using Song.Unity;
using DorraTo.Util.math;
using Barrier;

namespace UI.UIForms
{
    public class FixedCoin : FixedUIForm
    {
        private UILabel lbNumCoin;
        private float[] times;
        private Transform iconCoin;
        private bool showAnimation;
        public bool showReduceAni = true;
        /// <summary>
        /// Start and target values of the running count.
        /// </summary>
        private int curNum, nextNum;

        private List<CoinInfo> flyCoins = new List<CoinInfo>();

        /// <summary>
        /// Seconds used both for the label count and for each coin's flight.
        /// </summary>
        public float duration = 1f;
        private float time;
        public override void Awake()
        {
            base.Awake();
            panel.depth = 112;
            Type.showType = UIFormShowType.Normal;
            lbNumCoin = transform.FindChildRecursive("lb_num_coin").GetComponent<UILabel>();
            GameContext.Instance.RegisterKvListener<int>("gold_count", OnGoldChange);
            iconCoin = transform.FindChildRecursive("icon_jinbi");
            Transform coins = this.transform.Find("fly_coin");
            for (int i = 0; i < coins.childCount; i++)
            {
                flyCoins.Add(new CoinInfo(coins.GetChild(i)));
            }
        }

        public override void Show(params object[] messages)
        {
            // Read before base.Show, so it reports whether the form was closed before this call;
            // only then are leftover flying coins hidden.
            bool hasClosed = IsClose();
            base.Show(messages);
            if(hasClosed)
            {
                for(int i = 0; i < flyCoins.Count; i++)
                {
                    flyCoins[i].SetActive(false);
                }
            }
        }

        public override void UpdateUI()
        {
            base.UpdateUI();
            int coinCount = GameContext.Instance.gold_count;
            if (!showAnimation)
            {
                lbNumCoin.text = coinCount.ToString();
            }
        }

        [ContextMenu("fly coin")]
        public void FlyCoins()
        {
            FlyCoins(null);
        }


        public void FlyCoins(Transform fromTrans)
        {
            // Shows the form first; with no fromTrans the coins start at this form's local origin.
            Show();
            Vector3 startPosition = Vector3.zero;
            if(fromTrans != null)
            {
                // The coins start here; they fly to the coin icon.
                startPosition = transform.InverseTransformPoint(fromTrans.position);
            }
            for (int i = 0; i < flyCoins.Count; i++)
            {
                flyCoins[i].Play(startPosition, iconCoin.localPosition, this.duration);
            }
        }



        void OnGoldChange(string key, int oldValue, int newValue, params object[] messages)
        {
            // Gains always animate; losses animate only when showReduceAni is set, otherwise the
            // label jumps and a running count-up stops.
            if (showReduceAni || newValue > oldValue)
            {
                // Restarting from oldValue means a new change during a count makes the label jump
                // to that old value.
                curNum = oldValue; nextNum = newValue; showAnimation = true; time = 0;
            }
            else
            {
                lbNumCoin.text = newValue.ToString();
                showAnimation = false;
            }
        }

        void Update()
        {
            if (showAnimation)
            {
                int num = curNum;
                time += Time.deltaTime;
                if (time < duration)
                {
                    // Linear count with truncation, e.g. 100 to 200 with duration 1 at time 0.25
                    // gives 125, and 200 to 100 at 0.25 gives 175.
                    num = curNum + (int)((nextNum - curNum) / duration * time);
                }
                else
                {
                    // The last frame snaps to the exact target and stops the count.
                    num = nextNum;
                    showAnimation = false;
                }
                lbNumCoin.text = num.ToString();
            }
        }

        /// <summary>
        /// Any click on this form opens the IAP dialog.
        /// </summary>
        public override void OnClick(GameObject go)
        {
            UIManager.Instance.Show(UIConfig.DlgIAP);
        }

        /// <summary>
        /// Wraps one flying coin and its two DOTween sequences, so a coin can be restarted or
        /// stopped at any time.
        /// </summary>
        class CoinInfo
        {
            public Transform go;

            private Sequence seqFly;
            private Sequence seqScale;

            public CoinInfo(Transform go)
            {
                this.go = go;
                // Turns off the SelfRotate component on the coin's children.
                go.GetComponentInChildren<SelfRotate>().enabled = false;
            }

            public void Play(Vector3 from, Vector3 to, float duration)
            {
                go.localPosition = from;
                // Each flight starts at scale 0.4 and grows to 1 over the first third of duration
                // after the delay.
                go.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                // kill
                KillSeq();
                // The old sequences were killed just above, so a coin replayed mid-flight is not
                // driven twice; every path point's z is then set to -10.
                Vector3 [] path = DorraTo.Util.math.Bezier.GenBezierPath(from, to, 100f, 100);
                for(int i = 0; i < path.Length; i++)
                {
                    path[i].z = -10;
                }
                // The delay is between 0 and 0.5 seconds and the flight takes duration minus
                // delay, so each coin lands duration seconds after Play, e.g. duration 1 and delay
                // 0.3 gives a 0.7 second flight.
                float delay = UnityEngine.Random.Range(0f, 0.5f) ;
                // scale
                seqScale = DOTween.Sequence().AppendInterval(delay).AppendCallback(()=> {
                    GameObjectHelper.SetActive(go, true);
                }).Append(go.DOScale(Vector3.one, duration / 3f));
                seqFly = DOTween.Sequence().AppendInterval(delay).Append(go.DOLocalPath(path, duration - delay)).AppendCallback(() =>
                {
                    // On arrival the coin is hidden, which also kills both sequences.
                    SetActive(false);
                    DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);            //震动反馈
                });
            }

            public void SetActive(bool active)
            {
                GameObjectHelper.SetActive(go, active);
                // Killing the sequences on hide stops a pending scale callback from showing the
                // coin again.
                if(!active)
                {
                    KillSeq();
                }
            }

            private void KillSeq()
            {
                if (seqFly != null)
                {
                    seqFly.Kill();
                    // Setting the fields to null makes a later KillSeq do nothing.
                    seqFly = null;
                }
                if(seqScale != null)
                {
                    seqScale.Kill();
                    seqScale = null;
                }
            }
        }
    }
}
