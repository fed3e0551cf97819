using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bag asset: the items it holds, in the order the grid shows them.
/// </summary>
public class Inventory : ScriptableObject
{
    public List<Item> itemList = new List<Item>();
}
