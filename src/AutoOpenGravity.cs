/*
 * When IsOpen is true and this object collides with something on layer 8 or layer 0, it sets its
 * Rigidbody2D's gravity scale to 1, so a body that starts without gravity begins to fall.
 */
using UnityEngine;

public class AutoOpenGravity : MonoBehaviour
{
    private Rigidbody2D m_Rigid;

    [HeaderAttribute("默认开启碰道物体就会打开重力")]
    public bool IsOpen = true;

    // Start is called before the first frame update
    void Start()
    {
        m_Rigid = GetComponent<Rigidbody2D>();
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (IsOpen)
        {
            if (collision.gameObject.layer == 8 || collision.gameObject.layer == 0)
            {
                Debug.Log("碰到了玩家，开启重力。");
                // The Rigidbody2D is looked up again here in case a collision arrives before Start
                // has stored it.
                if (m_Rigid == null)
                {
                    m_Rigid = GetComponent<Rigidbody2D>();
                    m_Rigid.gravityScale = 1;
                }
                else
                {
                    m_Rigid.gravityScale = 1;
                }
            }
        }
    }
}
