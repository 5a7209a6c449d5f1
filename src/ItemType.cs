/// <summary>
/// The three kinds of skin, in the order of the item tables and the shop's tabs.
/// </summary>
public enum ItemType
{
    Brain,
    Protector,
    Bg
}

/// <summary>
/// How an item is had: by watching videos, or by reaching a best score.
/// </summary>
public enum GetItemType
{
    WatchAD = 0,
    Price
}
