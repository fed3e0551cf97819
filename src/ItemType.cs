/// <summary>
/// Item categories; order sets the underlying integer values, so add new entries at the end.
/// </summary>
public enum ItemType
{
    item,//通用道具
    cookitem,//特殊道具
    weapon,//武器
    ImportantItem//重要道具
}
