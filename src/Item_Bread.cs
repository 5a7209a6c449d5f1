using UnityEngine;

/// <summary>
/// Collectible that disappears on contact.
/// </summary>
public class Item_Bread : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        // Hides itself when anything on physics layer 8 touches it. This uses 3D collision, so 2D
        // colliders won't trigger it.
        if(collision.gameObject.layer == 8)
        {
            this.gameObject.SetActive(false);
        }
    }
}
