using UnityEngine;
using DG.Tweening;
using Song.Unity.UI;
using jalriNor.Cs;
using jalriNor.Unity.GameObjects;

namespace UI.UIForms
{
    /// <summary>
    /// Score text over the HUD: each gain of level_score pops "+n" on "lb_score_effect" for a
    /// moment.
    /// </summary>
    public class FixedScoreTextEffect : FixedUIForm
    {
        private UILabel lbScore;
        private Sequence seq;

        public override void Awake()
        {
            base.Awake();
            Type.showType = UIFormShowType.Normal;
            lbScore = transform.FindComponent<UILabel>("lb_score_effect");
            lbScore.gameObject.SetActive(false);
            Singleton<GameContext>.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
        }

        void OnDestroy()
        {
            Singleton<GameContext>.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
        }

        /// <summary>
        /// A reset to 0 between runs shows nothing; only gains pop.
        /// </summary>
        void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
        {
            if (newValue <= oldValue)
                return;
            if (seq != null)
                seq.Kill();
            lbScore.text = "+" + (newValue - oldValue);
            lbScore.gameObject.SetActive(true);
            lbScore.transform.localScale = Vector3.one;
            seq = DOTween.Sequence().Append(lbScore.transform.DOScale(1.5f, 0.3f))
                .AppendCallback(() => lbScore.gameObject.SetActive(false));
        }

        public override void OnClick(GameObject go)
        {
        }
    }
}
