/*
 * Ends the game on any collision outside layer 8 and disables the collider so later contacts are
 * ignored; EnableCollider turns it back on and resets the brain sprite to full opacity and 0.25
 * scale.
 */
using UnityEngine;

public class BrainCtrl : MonoBehaviour {

    public CircleCollider2D m_Collider;
    public SpriteRenderer m_Brain;

    // Use this for initialization
    void Start () {
        m_Collider = GetComponent<CircleCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer != 8)
        {
            NewGameCtrl.Instance.GameOverShow();
            m_Collider.enabled = false;
        }
    }

    public void EnableCollider()
    {
        m_Collider.enabled = true;
        Color _color = m_Brain.color;
        _color.a = 1f;
        m_Brain.color = _color;
        this.transform.localScale = Vector3.one * 0.25f;
    }
}
