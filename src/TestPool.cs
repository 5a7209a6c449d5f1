/*
 * Each U press takes a Cube from ObjectPool and places it one unit further left than the last,
 * with identity rotation and unit scale.
 */
using UnityEngine;

public class TestPool : MonoBehaviour
{
    private int index = 0;
    private Vector3 pos = Vector3.left;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            index++;
            GameObject obj = ObjectPool.GetInstance().GetObj("Cube");
            // index is incremented before use, so the first press puts the cube at (-1,0,0) and
            // the third at (-3,0,0).
            obj.transform.position = Vector3.zero + index * pos;
            obj.transform.rotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }
    }
}
