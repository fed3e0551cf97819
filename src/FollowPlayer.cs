using UnityEngine;

/// <summary>
/// Keeps the F button on the active hero's Player-tagged object.
/// </summary>
public class FollowPlayer : MonoBehaviour
{
    private Transform player;

    void Start()
    {
        Refresh();
    }

    void Update()
    {
        transform.position = player.position;
    }
    /// <summary>
    /// Finds the Player again; called after a hero switch, as only the active hero is found.
    /// </summary>
    public void Refresh()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
}
