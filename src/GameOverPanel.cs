/*
 * Shows the game-over screen. On entry it plays a sound, sets the game to Idle, clears the level
 * and counts finished games in stored settings, playing an interstitial ad every third game.
 * ShowOverInfo writes the run's time and the stored best, and replaces the best when the run beats
 * it. The restart button goes through NewGameCtrl; the close button resets game data and swaps
 * this panel for the main menu. Awake puts the canvas in front of the main camera, and OnExit
 * hides the object and blanks both texts.
 */
using SimpleUIFrame;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : BasePanel
{
    public Text Score;
    public Text Time;

    public Button CloseBtn;

    public Image OverImg;
    public Image TimeImg;
    public Image ScoreImg;
    public Image ReturnImg;

    private Canvas m_Canvas;

    public Button RestartBtn;
    void Awake()
    {
        // Order 5 is higher than the 2 that InGamePanel uses, so this canvas sorts above the
        // in-game HUD.
        m_OrderInLayer = 5;

        m_Canvas = GetComponent<Canvas>();
        m_Canvas.renderMode = RenderMode.ScreenSpaceCamera;
        m_Canvas.worldCamera = Camera.main;
        m_Canvas.sortingOrder = m_OrderInLayer;
    }

    // Use this for initialization
    void Start()
    {
        CloseBtn.onClick.AddListener(CloseOverUI);
        RestartBtn.onClick.AddListener(RestartGameFunc);
        // Every sprite comes from LocationCtrl, so NewGameCtrl.Instance and its LocationCtrl must
        // exist before Start runs.
        RestartBtn.GetComponent<Image>().sprite = NewGameCtrl.Instance.LocationCtrl.m_RestartSp;
        OverImg.sprite = NewGameCtrl.Instance.LocationCtrl.Over;
        TimeImg.sprite = NewGameCtrl.Instance.LocationCtrl.Time;
        ScoreImg.sprite = NewGameCtrl.Instance.LocationCtrl.Best_02;
        ReturnImg.sprite = NewGameCtrl.Instance.LocationCtrl.TapToReturn;

        OverImg.SetNativeSize();
        TimeImg.SetNativeSize();
        ScoreImg.SetNativeSize();
        ReturnImg.SetNativeSize();
    }

    private void RestartGameFunc()
    {
        NewGameCtrl.Instance.RestartGame();
    }

    private void CloseOverUI()
    {
        // Game data is reset before this panel is popped, and only then is the main menu pushed.
        NewGameCtrl.Instance.ResetGameData();
        UIManager.Instance.PopPanel();
        UIManager.Instance.PushPanel(UIPanelType.MainMenu);
    }

    public override void OnEnter()
    {
        NewGameCtrl.Instance.AudioCtrl.PlaySFX("Game over");
        NewGameCtrl.Instance.ChangeState(GameState.Idle);
        NewGameCtrl.Instance.ClearCurrentLevel();


        // The count persists between sessions. For example, a stored 5 becomes 6, and 6 % 3 == 0
        // plays the ad; the next game makes 7 and plays none.
        int count = CommonValue.GetInt("GameCountSSA", 0);
        count++;
        CommonValue.SetIntValue("GameCountSSA", count);
        if (count % 3 == 0)
        {
            UpSdkMgr.Instance().PlayIntersitialAd();
        }

        base.OnEnter();
    }

    public override void OnPause()
    {
        base.OnPause();
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    public override void OnExit()
    {
        base.OnExit();
        // Hides the object and empties the texts so old results are gone when the panel is next
        // entered.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }

        Score.text = string.Empty;
        Time.text = string.Empty;
    }

    public void ShowOverInfo(float time)
    {
        Time.text = time.ToString("0.0") + "s";

        float best = CommonValue.GetFloat("BestScore", 0f);

        // Example: with best 12.0 and time 15.3, it stores 15.3 and shows 15.3s; with time 9.0 it
        // keeps 12.0 and shows 12.0 with no s suffix.
        if (best < time)
        {
            CommonValue.SetFloatValue("BestScore", time);
            Score.text = time.ToString("0.0") + "s";
        }
        else
        {
            Score.text = best.ToString("0.0");
        }
    }
}
