/*
 * Keeps the camera at a fixed offset from Target, recorded at Start or by SetTarget, while forcing
 * z to 10 every frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform Target;
    private Vector3 m_Offset = Vector3.zero;

    private void Start()
    {
        if (Target != null)
        {
            m_Offset = transform.position - Target.position;
        }
    }

    void Update()
    {
        if (Target != null)
        {
            var _position = Target.position + m_Offset;
            _position.z = 10f;
            transform.position = _position;
        }
    }

    public void SetTarget(Transform target)
    {
        Target = target;
        // SetTarget needs a non-null target, because the offset is read from it at once.
        m_Offset = transform.position - Target.position;
        Debug.Log(" offset : " + m_Offset);
    }

}
