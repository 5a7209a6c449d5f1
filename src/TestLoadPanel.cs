using UnityEngine;

public class TestLoadPanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Opens the panel on the first frame, which needs UIManager to be ready by then.
        SimpleUIFrame.UIManager.Instance.PushPanel(UIPanelType.ItemMessage);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
