using UnityEngine;

/// <summary>
/// Holds a load flag but does nothing yet.
/// </summary>
public class LoopLoadAd : MonoBehaviour
{
    private bool m_IsLoad = false;
    // Start is called before the first frame update
    void Start()
    {
        
        

    }

    // Update is called once per frame
    void Update()
    {
        

    }
}
