using UnityEngine;

public class FirstEnter : MonoBehaviour
{
    private void Awake()
    {
        // Runs in Awake so item info exists before any Start. The flag limits this to once.
        if (CommonValue.GetInt("FirstGame", 0) != 1)
        {
            CommonValue.SetIntValue("FirstGame", 1);
            CommonValue.InitItemInfo();
            Debug.LogError("第一次进入游戏，初始化相关信息。");
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
