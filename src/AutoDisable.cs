/*
 * Hides its GameObject one second after each enable, via a delayed Invoke call.
 */
using UnityEngine;

public class AutoDisable : MonoBehaviour 
{

    // Use this for initialization
    void Start () {
	
	}

    private void OnEnable()
    {
        Invoke("DisableNotice",1f);
    }

    void DisableNotice()
    {
        this.gameObject.SetActive(false);
    }
}
