using SimpleUIFrame;
using UnityEngine;
using UnityEngine.UI;

public class ItemMessagePanel : BasePanel
{
    public Button Close;

    /// <summary>
    /// The listener is added on every OnEnter and removed on OnExit, so the panel holds one at a
    /// time.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        Close.onClick.AddListener(OnClickClose);
        Debug.LogError(" on enter ");
    }

    public override void OnResume()
    {
        base.OnResume();
        Debug.LogError(" on resume ");
    }

    public override void OnPause()
    {
        base.OnPause();
        Debug.LogError(" on pause ");
    }

    public override void OnExit()
    {
        base.OnExit();
        gameObject.SetActive(false);
        Close.onClick.RemoveListener(OnClickClose);
        Debug.LogError(" on exit ");
    }

    /// <summary>
    /// Closes the panel by popping it from the UIManager stack, which then calls OnExit.
    /// </summary>
    void OnClickClose()
    {
        UIManager.Instance.PopPanel();
        Debug.LogError("click close btn");
    }
}
