using UnityEngine;

/// <summary>
/// An item asset: what a bag slot shows, what the item detail reads and what cooking matches.
/// </summary>
public class Item : ScriptableObject
{
    public string itemName;
    public Sprite itemImage;
    public int itemHeld;
    public string itemDescription;
    public bool itemCanuse;
    // Cooking: cookID is the ingredient's key; a recipe's FoodID holds the keys it is made of.
    public string cookID;
    public bool canBeCook;
    public string FoodID;
}
