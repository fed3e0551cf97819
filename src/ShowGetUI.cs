using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShowGetUI : MonoBehaviour
{

    public TextMeshProUGUI showGetText;
    public GameObject showGetSelf;
    public ShowGetUI Self;

    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Self is what gets re-queued, so it must point at this panel's own component.
    /// </summary>
    public void BackToPool()
    {
        UIManage.ShowGetReturnPool(Self);
    }

}
