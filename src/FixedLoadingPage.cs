using System;
using DG.Tweening;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Unity.GameObjects;

/// <summary>
/// The loading page, registered as "FixedLoading". SceneSwitcher drives its progress while a scene
/// loads, and Transit hides a mode change behind it.
/// </summary>
public class FixedLoadingPage : FixedUIForm
{
    /// <summary>
    /// Seconds the page stays up before and after the hidden work.
    /// </summary>
    const float CoverTime = 0.1f;

    private UISlider slider;
    private UILabel lbProgress;

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.Normal;
        slider = transform.FindComponent<UISlider>("loading_progress");
        lbProgress = transform.FindComponent<UILabel>("lb_progress");
    }

    /// <summary>
    /// progress runs from 0 to 1; the label shows it as a whole percent.
    /// </summary>
    public void UpdateProgress(float progress)
    {
        slider.value = progress;
        lbProgress.text = string.Format("{0}%", (int)(progress * 100));
    }

    /// <summary>
    /// Covers the screen, runs whileHidden, then uncovers it and runs afterShown. The steps run on
    /// a sequence, so they go on even when whileHidden closes every form.
    /// </summary>
    public void Transit(Action whileHidden, Action afterShown)
    {
        Show();
        UpdateProgress(0);
        DOTween.Sequence().AppendInterval(CoverTime).AppendCallback(() =>
        {
            whileHidden();
            UpdateProgress(1);
        }).AppendInterval(CoverTime).AppendCallback(() =>
        {
            Close();
            afterShown();
        });
    }

    public override void OnClick(GameObject go)
    {
    }
}
