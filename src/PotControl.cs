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
    /// Only the Player tag counts: entering makes the pot the one the Talk key reaches and shows the
    /// F button; leaving undoes it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isEntered = true;
            GameManager.instanceGM.TalkObj = gameObject;
            GameManager.instanceGM.ShowButtonF();
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isEntered = false;
            GameManager.instanceGM.TalkObj = null;
            GameManager.instanceGM.ShowButtonFOff();
        }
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
