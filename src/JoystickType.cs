using UnityEngine;

///<summary>
/// The different types of usable joysticks.
///</summary>
public enum JoystickType
{
    Fixed,
    Floating,
    Dynamic
}
