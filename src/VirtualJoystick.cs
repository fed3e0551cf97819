/*
 * On-screen joystick: presses and drags set inputVector from the touch point within the background
 * image and move the knob, and release recentres both; Horizontal and Vertical read its x and z.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class VirtualJoystick : MonoBehaviour, IPointerDownHandler,IPointerUpHandler,IDragHandler
{
    private Image bgImg;
    private Image joystickImg;
    public Vector3 inputVector;
    public float Horizontal => inputVector.x;
    public float Vertical => inputVector.z;
    private void Start()
    {
        bgImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();

    }
    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }
    public virtual void OnPointerUp(PointerEventData ped)
    {

        inputVector = Vector3.zero;
        joystickImg.rectTransform.anchoredPosition = inputVector;
    }
    public virtual void OnDrag(PointerEventData ped)
    {

        Vector2 pos;
        if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            pos.x = pos.x / bgImg.rectTransform.sizeDelta.x;
            pos.y = pos.y / bgImg.rectTransform.sizeDelta.y;


            // The size fractions are shifted into -1..1 along each axis: an x fraction of -0.5
            // gives 0, and a y fraction of 0.5 gives 0.
            pos.x = (pos.x * 2) + 1;
            pos.y = pos.y * 2 - 1;
            inputVector = new Vector3(pos.x, 0, pos.y);
            // Longer vectors are scaled to length 1, so (1, 0, 1) becomes about (0.71, 0, 0.71).
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;



            // The knob moves a third of the background size per full input: width 300 and x 1
            // gives 100.
            joystickImg.rectTransform.anchoredPosition =
                new Vector3(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 3), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 3), 0);

        }
    }
}
