using UnityEngine;

///<summary>
/// Options for what axis are enabled.
///</summary>
public enum AxisOptions
{
    Both,
    Horizontal,
    Vertical
}
