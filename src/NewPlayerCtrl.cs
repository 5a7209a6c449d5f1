/*
 * Moves the player's 2D rigidbody toward a target point on every physics step, and points it
 * outward from the world origin. Pointer callbacks (called by ClickFunc) set the target as the
 * player's position at press plus the drag distance since press, both measured relative to the
 * camera. While the game is not over, the position and target are clamped to a rectangle. Slow
 * mode, gated by TouchController.hasSlowMode, shortens Time.fixedDeltaTime on release and restores
 * it on press, which also changes NewGameCtrl's tick rate.
 */
using UnityEngine;

public class NewPlayerCtrl : MonoBehaviour
{
    public static bool hasSlowMode;
    private Vector3 my_pos;
    /// <summary>
    /// The target the body is pulled toward; drag, clamping and SetDefaultPosition all write it.
    /// </summary>
    private Vector3 original_pos = new Vector3(0, -1.28f, 0);
    public Camera m_GameCamera;
    private float desired_speed = 1;
    private Vector3 firsTouch_Pos = Vector3.zero;
    private Vector3 lastTouch_Pos = Vector3.zero;
    private Vector3 m_offset = Vector3.zero;
    public static float delay = 0;
    private Vector3 dist = Vector3.zero;
    private Vector2 UpVelocity = Vector2.zero;
    private Rigidbody2D m_Rigid;
    public Vector2 m_Limit = Vector2.zero;
    void Awake()
    {
        m_Rigid = GetComponent<Rigidbody2D>();
    }
    // Use this for initialization
    void Start()
    {
        // The player is kept within x in [-3.8, 3.8] and y in [-7, 7]; the very large angular drag
        // suppresses physics spin because the rotation is set directly each step.
        m_Limit.x = 3.8f;
        m_Limit.y = 7f;
        m_Rigid.angularDrag = 100000;
    }

    /// <summary>
    /// 设置默认位置
    /// </summary>
    public void SetDefaultPosition()
    {
        // z = 10 matches the depth at which NewGameCtrl spawns levels, and resetting the target as
        // well stops the body from moving away again.
        original_pos = new Vector3(0, -1.28f, 10);
        this.transform.position = new Vector3(0, -1.28f, 10);

    }

    public void SetCamera(Camera camera)
    {
        m_GameCamera = camera;
    }
    private Vector3 temp = Vector3.zero;
    void FixedUpdate()
    {
        // Clamping and movement are skipped after game over, but the rotation below is still
        // applied.
        if (NewGameCtrl.Instance.GameState != GameState.Over)
        {
            //进行判断，如果超过台子设置回默认位置
            if (this.transform.position.x > m_Limit.x)
            {
                // The target is clamped together with the position, so the body stops pushing past
                // the edge, e.g. x = 4.2 becomes 3.8.
                temp = this.transform.position;
                temp.x = m_Limit.x;
                this.transform.position = temp;
                original_pos = temp;

            }
            if (this.transform.position.x < -m_Limit.x)
            {
                temp = this.transform.position;
                temp.x = -m_Limit.x;
                this.transform.position = temp;
                original_pos = temp;
            }
            if (this.transform.position.y > m_Limit.y)
            {
                temp = this.transform.position;
                temp.y = m_Limit.y;
                this.transform.position = temp;
                original_pos = temp;
            }
            if (this.transform.position.y < -m_Limit.y)
            {
                temp = this.transform.position;
                temp.y = -m_Limit.y;
                this.transform.position = temp;
                original_pos = temp;
            }
            if ((this.transform.position.x > m_Limit.x) || (this.transform.position.x < -m_Limit.x) || (this.transform.position.y > m_Limit.y) || (this.transform.position.y < -m_Limit.y))
            {
                SetDefaultPosition();
            }

            calculatePos();
        }

        //旋转
        float rad = Mathf.Atan2(this.transform.position.y, this.transform.position.x);
        float angle = rad * Mathf.Rad2Deg;
        // The angle from the origin is turned into a rotation with the sprite's up axis pointing
        // away from it, e.g. at (0, -1.28) atan2 gives -90 and the angle becomes -180; at (1, 0)
        // it becomes -90.
        angle = -(90 - angle);
        this.transform.rotation = Quaternion.Euler(0, 0, angle);
    }
    private void calculatePos()
    {
       
            my_pos = this.transform.localPosition;
            Vector2 direction = (Vector2)(original_pos - my_pos);
            // Dividing the offset by the step time sets a velocity that covers 0.6 of the
            // remaining distance in one step, e.g. 1 unit away with a 0.02 s step gives 30
            // units/s.
            m_Rigid.velocity = UpVelocity + 0.6f * direction / Time.deltaTime;
        
    }
    public void OnChange()
    {
    }
    /// <summary>
    /// 鼠标或手指按下时
    /// </summary>
    public void OnDown()
    {
        // Input is ignored unless GameManager.isRunning is set.
        if (!GameManager.isRunning)
            return;
        // The press records the player's current position as the base, so the drag moves the
        // player relative to where it was rather than snapping it to the finger.
        m_offset = this.transform.localPosition;
        //取得鼠标在屏幕的位置「X Y」，z为近裁剪面的距离
        Vector3 mousePos = Input.mousePosition;
        //鼠标按下时转换成世界坐标
        Vector3 touchPos = Camera.main.ScreenToWorldPoint(mousePos);
        touchPos.z = 0;
        // Touch positions are stored relative to the camera, so camera movement during a drag does
        // not count as finger movement.
        firsTouch_Pos = touchPos - Camera.main.transform.position;
        lastTouch_Pos = firsTouch_Pos;
        //启动加速效果
        if (TouchController.hasSlowMode)
        {
            speedUp();
        }
    }
    /// <summary>
    /// 鼠标或手指松开时
    /// </summary>
    public void OnUp()
    {
        if (!GameManager.isRunning)
            return;
        //记录下这段位置,下次再开始按下做相对移动
        m_offset = this.transform.localPosition;
        if (TouchController.hasSlowMode)
        {
            slowDown();
        }
    }
    /// <summary>
    /// 鼠标或手指拖动时
    /// </summary>
    public void OnDrag()
    {
        if (!GameManager.isRunning)
            return;
        Vector3 mousePos = Input.mousePosition;
        Vector3 lastPos = Camera.main.ScreenToWorldPoint(mousePos);
        lastPos.z = 0;
        lastTouch_Pos = lastPos - Camera.main.transform.position;

        dist = lastTouch_Pos - firsTouch_Pos;
        // Example: press at (1, 2) with the player at (0, -1.28), drag to (2, 3); dist is (1, 1)
        // and the target becomes (1, -0.28) with the player's z unchanged.
        original_pos = dist + m_offset;
        lastTouch_Pos = firsTouch_Pos;
    }
    /// <summary>
    /// 慢速
    /// </summary>
    public void slowDown()
    {
        if (!GameManager.isRunning)
            return;
        this.desired_speed = 0.1f;
        // Multiplies the fixed step by 0.2, e.g. 0.01 becomes 0.002; repeated calls compound,
        // while speedUp sets the step back to an absolute 0.01.
        Time.fixedDeltaTime *= 0.2f;
    }
    /// <summary>
    /// 加速
    /// </summary>
    public void speedUp(bool isFast = false)
    {
        if (!GameManager.isRunning)
            return;
        this.desired_speed = 1f;
        Time.fixedDeltaTime = 0.01f;
    }
}
