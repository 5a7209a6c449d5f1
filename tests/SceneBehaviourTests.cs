using SimpleUIFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneBehaviourTests : PlayerTest
{
    [Fact]
    public void TestLoadPanelOpensTheItemMessagePanelAndItsCloseButtonPopsAndHidesIt()
    {
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject prefab = new GameObject("ItemMessage");
        prefab.transform.SetParent(prefabs.transform, false);
        GameObject close = new GameObject("Close");
        close.transform.SetParent(prefab.transform, false);
        prefab.AddComponent<ItemMessagePanel>().Close = close.AddComponent<Button>();
        Resources.Add("UIPanel/ItemMessage", prefab);
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<UIManager>();
        canvas.AddComponent<TestLoadPanel>();

        Engine.Frame(1f / 60);
        ItemMessagePanel panel = canvas.GetComponentsInChildren<ItemMessagePanel>()[0];
        Assert.Contains(" on enter ", Log);

        panel.Close.onClick.Invoke();
        Assert.False(panel.gameObject.activeSelf);
        Assert.Contains(" on exit ", Log);
    }
}
