using UnityEngine;

public class AutoRotation : MonoBehaviour
{

    Rigidbody2D m_Rigid;

    public bool m_Start;
    public float m_Torque = 10f;

    private void Awake()
    {
        m_Rigid = GetComponent<Rigidbody2D>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_Start)
        {
            // Torque is added every rendered frame, so spin-up depends on frame rate.
            m_Rigid.AddTorque(m_Torque);
        }
    }
}
