/*
 * Finds an Animator ancestor on enable, then on a layer 8 collision moves under that ancestor's
 * parent and sets its gravity scale to 0.5.
 */
using UnityEngine;

public class AutoSetParent : MonoBehaviour {

    public Transform Parents;
    int times;
    Rigidbody2D m_Rigid;

    void OnEnable () {
        Parents = transform;
        times = 0;
        FindParent();
        m_Rigid = GetComponent<Rigidbody2D>();
    }

    void FindParent()
    {
        times++;
        Parents = Parents.parent;
        if (Parents.GetComponent<Animator>() == null)
        {
            // After five levels without an Animator the search stops, leaving Parents at the fifth
            // ancestor.
            if (times > 4)
            {
                return;
            }
            FindParent();
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 8)
        {
            transform.parent = Parents.parent;
            m_Rigid.gravityScale = 0.5f;
        }
    }
}
