using UnityEngine;

/// <summary>
/// Holds a reference to the player body and a speed, but none of its per-frame methods move
/// anything yet.
/// </summary>
public class TargetController : MonoBehaviour
{
    private Rigidbody2D m_Rigidbody;

    [SerializeField]
    private Rigidbody2D m_Player;

    public float Speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
        
    }

    // Update is called once per frame
    void Update()
    {
        

    }

    private void FixedUpdate()
    {
        
        
    }
}
