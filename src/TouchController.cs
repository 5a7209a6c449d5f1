/*
 * While GameManager.isRunning is true, moves a Rigidbody2D toward a target point set by touch or
 * mouse drag. Every frame, it also turns the object's up axis away from the world origin. OnDown
 * records the pointer's position relative to the camera and the body's local position, and OnDrag
 * adds the drag distance to that start to set original_pos. calculatePos then sets a velocity of
 * UpVelocity plus a pull toward original_pos. When hasSlowMode is on, OnUp and OnDown also change
 * the physics step.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{

    private Rigidbody2D m_Rigid;
    /// <summary>
    /// These fields are static, so the values are shared by every TouchController.
    /// </summary>
    public static bool hasSlowMode;  // 减速模式打开 
    public static float delay = 0;               //以一定时间停在空中.  

    private Vector3 my_pos;
    float desired_speed = 1;                       //减速后的速度
    Vector3 original_pos = Vector3.forward * 10;  //原来位置的备份
    Vector3 firsTouch_Pos = Vector3.zero;         //手指落下的位置
    Vector3 lastTouch_Pos = Vector3.zero;         //手指离开的位置






    Vector3 m_offset = Vector3.zero;              //目标与手指的偏移
    Vector3 dist = Vector3.zero;

    public Vector2 UpVelocity = Vector2.up * 1.5f;
    private Vector2 m_Limit = Vector2.zero;


    private void Awake()
    {
        m_Rigid = GetComponent<Rigidbody2D>();
        original_pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.isRunning)
        {
            calculatePos();
        }

        // Subtracting 90 degrees points the up axis along the direction from the origin to the
        // object. At (1, 0), atan2 gives 0 and z is -90, so up points along +x. At (0, 1), z is 0.
        float angle = Mathf.Atan2(transform.position.y, transform.position.x);
        angle *= Mathf.Rad2Deg;
        angle = -(90 - angle);
        transform.rotation = Quaternion.Euler(0, 0, angle);

    }

    private void calculatePos()
    {
        my_pos = transform.localPosition;
        Vector2 followV = original_pos - my_pos;
        // The pull is 0.6 of the gap divided by the frame time. For example, a gap of 1 unit at 60
        // fps (deltaTime ≈ 0.0167) adds about 36 units/s to UpVelocity.
        m_Rigid.velocity = UpVelocity + (0.6f * followV) / Time.deltaTime;

    }

    public  void OnChange()
    {
    }

    //手指落下
    public void OnDown()
    {
        if (!GameManager.isRunning)
        {
            return;
        }
        
        m_offset = transform.localPosition;
        //计算按下的初次位置
        Vector3 screenPos = Input.mousePosition;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
        worldPos.z = 0;
        // Subtracting the camera position makes the point relative to the camera, so camera
        // movement between touch-down and drag does not count as drag distance.
        firsTouch_Pos = worldPos - Camera.main.transform.position;
        lastTouch_Pos = firsTouch_Pos;

        if (hasSlowMode)
        {
            speedUp(false);
        }
    }
    //手指离开
    public void OnUp()
    {
        if (!GameManager.isRunning)
        {
            return;
        }
        m_offset = transform.localPosition;
        if (hasSlowMode)
        {
            slowDown();
        }
    }

    public  void OnDrag()
    {
        if (!GameManager.isRunning)
        {
            return;
        }
        
        Vector3 screenPos = Input.mousePosition;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
        worldPos.z = 0; 
        lastTouch_Pos = worldPos - Camera.main.transform.position;

       
        dist = lastTouch_Pos - firsTouch_Pos ; 
        // The target is the body's position at touch-down plus the pointer's travel since then.
        // For example, touching down at x = 0 with the body at x = 2, then dragging to x = 1.5,
        // gives a target x of 3.5.
        original_pos = dist + m_offset;
        






        lastTouch_Pos = firsTouch_Pos;
    }

    //减速
    public void slowDown()
    {
        if (!GameManager.isRunning)
        {
            return;
        }

        desired_speed = 0.1f;
        // Each call cuts the physics step to a fifth of its current value, so repeated calls
        // without speedUp keep shrinking it. speedUp restores a fixed 0.01 s.
        Time.fixedDeltaTime = Time.fixedDeltaTime * 0.2f;
    }
    //恢复原来的速度  
    public void speedUp(bool isFast = false)
    {
        if (!GameManager.isRunning)
        {
            return;
        }

        desired_speed = 1;
        Time.fixedDeltaTime = 0.01f;
    }



}
