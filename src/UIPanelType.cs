/// <summary>
/// The panels UIManager makes; each name is its prefab's name under Resources "UIPanel/".
/// </summary>
public enum UIPanelType
{
    MainMenu,
    InGameUI,
    Shop,
    Over,
    ItemMessage
}
