using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Internal, so only this assembly can reach it. It is never set in this class.
    /// </summary>
    internal Rigidbody2D rigid;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
