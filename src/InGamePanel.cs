/*
 * The in-game HUD, which scores a run by elapsed time. OnEnter starts the game through NewGameCtrl
 * and resets the counters. FixedUpdate then waits CountDownTime seconds before calling
 * NormalModelMove once, and while the state is not Over it adds 0.1 to the score every m_GameFrame
 * fixed steps. When the state becomes Over, it sends the score to SetGameInfo once, guarded by
 * m_SetScore. The back button returns to the main menu.
 */
using SimpleUIFrame;
using UnityEngine;
using UnityEngine.UI;

public class InGamePanel : BasePanel
{
    public Button BackToMain;
    Canvas m_Canvas;

    public Text TextScore;
    public float Score;

    private float m_Record;
    private bool m_Start;
    public Text LevelText;
    public float CountDownTime = 2f;

    void Awake()
    {
        m_OrderInLayer = 2;

        m_Canvas = GetComponent<Canvas>();
        m_Canvas.renderMode = RenderMode.ScreenSpaceCamera;
        m_Canvas.worldCamera = Camera.main;
        m_Canvas.sortingOrder = m_OrderInLayer;
    }

    // Use this for initialization
    void Start()
    {
        BackToMain.onClick.AddListener(BackToMainUI);
        // Integer division makes m_GameFrame a tenth of the target frame rate. For example, 60
        // gives 6, so the score gains 0.1 every 6 fixed steps.
        m_GameFrame = Application.targetFrameRate;
        m_GameFrame = m_GameFrame / 10;
    }

    void BackToMainUI()
    {
        NewGameCtrl.Instance.BackToMain();
        UIManager.Instance.PopPanel();
        UIManager.Instance.PushPanel(UIPanelType.MainMenu);
    }

    private bool m_SetScore = false;
    /// <summary>
    /// This default of 50 is replaced in Start.
    /// </summary>
    int m_GameFrame = 50;

    void FixedUpdate()
    {
        if (m_Start)
        {
            CountDownTime -= Time.fixedDeltaTime;
            if (CountDownTime <= 0f)
            {
                NewGameCtrl.Instance.NormalModelMove();
                // Resets the countdown to 2 and clears m_Start, so NormalModelMove runs only once
                // per OnEnter.
                CountDownTime = 2f;
                m_Start = false;
            }
        }

        if (NewGameCtrl.Instance.GameState != GameState.Over)
        {
            m_Record++;

            // m_Record counts fixed steps as a float, and this test passes on every m_GameFrame-th
            // step.
            if ((m_Record % m_GameFrame == 0))
            {
                Score += 0.1f;
                TextScore.text = Score.ToString("0.0");
            }
        }
        else if (NewGameCtrl.Instance.GameState == GameState.Over && m_SetScore == false)
        {
            // The flag is set before reporting so later Over steps skip the call; OnEnter clears
            // it for the next run.
            m_SetScore = true;
            NewGameCtrl.Instance.SetGameInfo(Score);
        }
    }

    public void SetLevelShow(int level)
    {
        // Shows the level against a fixed total of 50, so level 7 reads 7/50.
        LevelText.text = level + "/50";
    }

    public override void OnEnter()
    {
        base.OnEnter();

        NewGameCtrl.Instance.StartGame();
        m_Start = true;
        m_Record = 0f;
        Score = 0f;
        TextScore.text = "0";
        m_SetScore = false;
        LevelText.text = "0/50";

        NewGameCtrl.Instance.SetPlayerDefaultPosition();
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
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        base.OnExit();
    }
}
