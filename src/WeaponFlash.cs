using UnityEngine;

public class WeaponFlash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Deactivates the whole object, stopping its colliders and renderers until it is set active
    /// again.
    /// </summary>
    public void EndAttack()
    {
        gameObject.SetActive(false);
    }
}
