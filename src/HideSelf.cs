/*
 * UI button handlers: one hides its own object, the other toggles the cook menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideSelf : MonoBehaviour
{
    public void HideS()
    {
        gameObject.SetActive(false);


    }
    public void OpenCook()
    {
        GameManager.instanceGM.OpenCookMenu();
    }
}
