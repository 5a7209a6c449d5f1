/*
 * Makes an object draggable with the mouse: a click on it toggles move mode, and while move mode
 * is on, each physics step casts a ray from the cursor and, on any hit within 500 units, places
 * the object under the cursor at its current camera depth. The object is tinted green while
 * movable and white otherwise, and Delete destroys it while movable.
 */
using UnityEngine;

public class ModelsPosChange : MonoBehaviour
{
    private RaycastHit hit;
    private Transform Icon;

    private bool isMove = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isMove)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 500) && hit.collider!=null)
            {
                Debug.DrawLine(ray.origin, hit.point);
                Icon = this.transform.GetComponent<Transform>();
                // The z of the screen-space position is the object's depth from the camera, and
                // reusing it in ScreenToWorldPoint keeps the object in the same depth plane as it
                // follows the cursor.
                Vector3 ve3 = Camera.main.WorldToScreenPoint(Icon.position); //计算物体在世界坐标转屏幕坐标信息

                Vector3 offset = Icon.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ve3.z)); //计算物体的距离和鼠标距离的距离

                Vector3 mouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ve3.z); //获取鼠标屏幕坐标

                Vector3 worldPos = Camera.main.ScreenToWorldPoint(mouse); //计算出鼠标的实际世界坐标
                Icon.position = worldPos; //赋值坐标

            }
            this.transform.GetComponent<Renderer>().material.color = Color.green;
            if (Input.GetKey(KeyCode.Delete))//这里按键可改成自己想要的
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            this.transform.GetComponent<Renderer>().material.color = Color.white;
        }
    }
    void OnMouseDown()//判断是否点住物体
    {
        // Each click flips the mode, so one click picks the object up and the next one drops it.
        isMove = !isMove;
    }
}
