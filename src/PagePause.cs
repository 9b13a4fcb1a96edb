/*
 * Pause screen shown in ReverseChange mode. Showing it resets finger input so no touch carries
 * over. Its buttons either resume the run or restore normal time scale, request an interstitial ad
 * and leave for home or challenges. The back key is ignored.
 */
using Control;
using Song.Doodle;
using Song.Unity.UI;
using SpeedCar.FingerInput;
using UnityEngine;

public class PagePause : FullScreenUIForm
{
    public PagePause()
    {
    }
    
    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        SpeedCarFingerInput.Instance.Reset();
    }

    public override void ClickBackKey()
    {
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "pause_home":
            {
                // Time scale is set back to 1 before leaving, so the next screen does not run
                // frozen.
                Time.timeScale = 1f;
                UnityHandler.Instance.ShowIntervalAds(null);
                // Endless and Race both return home; any other mode returns to the challenge
                // screen.
                if (GameManager.Instance.gameMode == GameMode.Endless)
                {
                    GameManager.Instance.ReturnHome();
                }
                else if (GameManager.Instance.gameMode == GameMode.Race)
                {
                    GameManager.Instance.ReturnHome();
                }
                else
                {
                    GameManager.Instance.ReturnChallenge();
                }
                break;
            }
            case "pause_play":
            {
                // Goes back to the previous form, then lets the game continue.
                UIManager.Instance.Last();
                GameManager.Instance.OnContinue();
                break;
            }
            default:
            {
                break;
            }
        }
    }

    public override void OnDrag(GameObject go, Vector2 delta)
    {
    }

    public override void OnPress(GameObject go, bool pressed)
    {

    }

    public override void OnHover(GameObject go, bool isOver)
    {

    }
}
