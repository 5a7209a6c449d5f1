/*
 * A tuning rig for 2D physics. Start copies the inspector friction and bounciness values into
 * three shared PhysicsMaterial2D assets, sets each child Rigidbody2D's gravity scale and records
 * each body's starting position. Pressing Space applies the material values again and returns
 * every body to its recorded position with velocity, spin and rotation cleared. Material values
 * edited during play therefore take effect on the next reset, but gravity scale is applied only in
 * Start.
 */
using UnityEngine;

public class TestChangeValue : MonoBehaviour
{
    public PhysicsMaterial2D Physic_1;
    public PhysicsMaterial2D Physic_2;
    public PhysicsMaterial2D PlayerMaterial;

    [Header("[第一个材质球的摩擦力]")]
    [Tooltip("弹力会影响在碰到其他物体的时候的弹的力度大小，摩擦力则会影响在拥有相同材质的物体移动阻力，重力越大，下落速度越快。")]
    public float p1_Friction = 0.5f;

    [Header("[第一个球的弹力]")]
    public float p1_Bounciness = 1.0f;

    [Header("[第二个材质球的摩擦力]")]
    public float p2_Friction = 1.5f;
    [Header("[第二个球的弹力]")]
    public float p2_Bounciness = 2.0f;

    [Header("[玩家的弹力]")]
    public float p_Friction = 2.0f;

    [Header("[玩家材质球的摩擦力]")]
    public float p_Bounciness = 0.5f;

    [Header("下落物体的重力，会影响下落速度")]
    public float m_Gravity = 0.5f;
    private Vector3[] m_AllChild;
    private Rigidbody2D[] m_AllBody;

    // Use this for initialization
    void Start()
    {
        Physic_1.friction = p1_Friction;
        Physic_1.bounciness = p1_Bounciness;
        Physic_2.friction = p2_Friction;
        Physic_2.bounciness = p2_Bounciness;
        PlayerMaterial.friction = p_Friction;
        PlayerMaterial.bounciness = p_Bounciness;

        // GetComponentsInChildren also returns a Rigidbody2D on this object itself. m_AllChild is
        // filled by the same index, so the two arrays stay aligned.
        m_AllBody = transform.GetComponentsInChildren<Rigidbody2D>();
        m_AllChild = new Vector3[m_AllBody.Length];

        for (int i = 0; i < m_AllBody.Length; i++)
        {
            m_AllBody[i].gravityScale = m_Gravity;
            m_AllChild[i] = m_AllBody[i].transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.LogError("重置了位置数据。");
            ResetInfo();
        }
    }

    void ResetInfo()
    {
        Physic_1.friction = p1_Friction;
        Physic_1.bounciness = p1_Bounciness;
        Physic_2.friction = p2_Friction;
        Physic_2.bounciness = p2_Bounciness;
        PlayerMaterial.friction = p_Friction;
        PlayerMaterial.bounciness = p_Bounciness;

        for (int i = 0; i < m_AllBody.Length; i++)
        {
            m_AllBody[i].velocity = Vector2.zero;
            m_AllBody[i].angularVelocity = 0;
            m_AllBody[i].rotation = 0;
            // Moves the transform directly, using the position saved for this same index in Start.
            m_AllBody[i].transform.position = m_AllChild[i];
        }
    }
}
