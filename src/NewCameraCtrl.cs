/*
 * Pins the camera to x = 0 with no rotation on each physics step while the game is running, and
 * lets callers stop it or read its Rigidbody2D velocity.
 */
using UnityEngine;

public class NewCameraCtrl : MonoBehaviour
{
    Rigidbody2D m_Rigid;
    // Use this for initialization
    void Start()
    {
        m_Rigid = GetComponent<Rigidbody2D>();
    }
	
    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if (NewGameCtrl.Instance.GameState == GameState.Running)
        {
            transform.rotation = Quaternion.identity;
            Vector3 pos = transform.position;
            pos.x = 0f;
            transform.position = pos;
        }
    }

    public void StartMove()
    {
    }

    /// <summary>
    /// m_Rigid is set in Start, so StopMove and GetCameraVelocity need Start to have run first.
    /// </summary>
    public void StopMove()
    {
        m_Rigid.velocity = Vector2.zero;
    }

    public Vector2 GetCameraVelocity()
    {
        return m_Rigid.velocity;
    }
}
