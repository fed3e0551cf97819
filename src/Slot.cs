using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One cell of a bag or cook grid; its button calls ItemOnClicked (bag) or AddToPot (cook menu).
/// </summary>
public class Slot : MonoBehaviour
{
    public Item slotItem;
    public Image slotImage;
    public TextMeshProUGUI slotNumber;
    public string slotID;

    public void ItemOnClicked()
    {
        UIManage.UpdateItemInfo(slotItem.itemName, slotItem.itemDescription, slotItem.itemCanuse);
    }
    public void AddToPot()
    {
        UIManage.AddItemToPot(slotItem, slotID);
    }
}
