/*
 * Wakes or calms every Enemy under this object as a Player-tagged collider enters or leaves this
 * object's 2D trigger, and records whether the player is inside.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    public bool playerentered;
    public Enemy[] Monster;
    private void Start()
    {
        // Collected once at Start, so enemies added under this object later are not included.
        Monster = GetComponentsInChildren<Enemy>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
         if(other.CompareTag("Player"))
        {
            playerentered = true;
            for(int i=0;i<Monster.Length;i++)
            {
                Monster[i].StartFighting();
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            playerentered = false;
            for(int i=0;i<Monster.Length;i++)
            {
                Monster[i].EndFighting();
            }
        }
    }
}
