/*
 * Derives a rectangle from the game camera's orthographic size once at start, then each frame
 * compares the object's position with it and returns early when the object is outside.
 */
using UnityEngine;

public class MoveLimit : MonoBehaviour {
    [SerializeField]
    private Camera m_GameCamera;

    /// <summary>
    /// 坐标x,y表示无需移动x,y的坐标系之内
    /// </summary>
    private Vector2 m_LimitPosition = Vector2.zero;
	// Use this for initialization
	void Start () {
        //修改一次位移范围
        float lengthX = (m_GameCamera.orthographicSize+1) * 0.5f;
        // With orthographicSize 5 the half-width is (5 + 1) * 0.5 = 3 and the half-height is 5, so
        // the bounds are x in [-3, 3] and y in [-5, 5].
        float lengthY = (m_GameCamera.orthographicSize);
        m_LimitPosition.x = lengthX;
        m_LimitPosition.y = lengthY;
        Debug.Log(" limit x : " + lengthX + "  limit y :" + lengthY);
	}
	
	// Update is called once per frame
	void Update () {
        if ( transform.position.x < -m_LimitPosition.x || transform.position.x > m_LimitPosition.x)
        {
            return;
        }
        if (transform.position.y > m_LimitPosition.y || transform.position.y < -m_LimitPosition.y)
        {
            return;
        }
	}
}
