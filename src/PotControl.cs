using UnityEngine;

public class PotControl : MonoBehaviour
{
    private bool isEntered;
    [SerializeField]  private GameObject cookUI;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Name matches the Talk message GameManager.TalkOn sends; opens the cook UI and hides the F
    /// prompt.
    /// </summary>
    public void Talk()
    {
            cookUI.SetActive(true);
            GameManager.instanceGM.ShowButtonFOff();
        
    }
}
