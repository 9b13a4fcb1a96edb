/*
 * Drives one level-select button: it shows a classic level's number, greys the button out while
 * the level is locked, and on click opens the challenge info dialog for that level only if it is
 * unlocked. Awake caches the label and child objects and hooks the click event. UpdateButton reads
 * the ClassicLevel from the NGUIClick's obj and stores it. The click handler reads that stored
 * level too, so UpdateButton must run after obj is set and before any click.
 */
using Song.Unity;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Excel;

public class ClassicLevelButton : MonoBehaviour
{
    private ClassicLevel classicLevel;
    private UILabel lbIndex;
    private GameObject goUnlock;
    private GameObject goLock;
    private GameObject goStar;

    private void Awake()
    {
        GetComponent<NGUIClick>().onClick += ButtonClick;
        lbIndex = UnityHelper.FindTheChildNode(gameObject, "Label_guanka").GetComponent<UILabel>();
        goUnlock = UnityHelper.FindTheChildNode(gameObject, "juxing_huang").gameObject;
        goStar = UnityHelper.FindTheChildNode(gameObject, "xingxing").gameObject;
    }

    private void ButtonClick(GameObject go, object obj)
    {
        if (IsUnlock(classicLevel))
        {
            UIManager.Instance.Show("DlgChallengeInfo", classicLevel);
        }
    }

    /// <summary>
    /// A level is open when the global unlock flag is set or its index is at most one past the
    /// completed count. For example, with 3 levels complete, levels 1 to 4 are open and level 5 is
    /// locked.
    /// </summary>
    bool IsUnlock(ClassicLevel level)
    {
        return Release.unlockAllLevel || !(level.levelIndex > GameContext.Instance.classic_complete_count + 1);
    }

    public void UpdateButton()
    {
        foreach (UIAnchor anchor in GetComponentsInChildren<UIAnchor>())
        {
            anchor.rePosition();
        }
        foreach (UIStretch stretch in GetComponentsInChildren<UIStretch>())
        {
            stretch.Resize();
        }
        classicLevel = (ClassicLevel) (GetComponent<NGUIClick>().obj);
        lbIndex.text = classicLevel.levelIndex.ToString();
        // The star is hidden first, so a locked level never shows it. An unlocked level shows it
        // only while the level is not yet complete.
        goStar.SetActive(false);
        if (IsUnlock(classicLevel))
        {
            SetUnlock();
            goStar.SetActive(!classicLevel.complete);
        }
        else
        {
            SetLock();
        }
    }

    public void SetLock()
    {
        goUnlock.SetActive(false);
        // Each channel is divided by 255 because Unity's Color takes values from 0 to 1.
        lbIndex.color = new Color(166f / 255, 190f / 255, 196f / 255, 255f / 255);
        lbIndex.effectStyle = UILabel.Effect.None;
    }

    public void SetUnlock()
    {
        goUnlock.SetActive(true);
        lbIndex.color = Color.white;
        lbIndex.effectStyle = UILabel.Effect.Outline;
    }
}
