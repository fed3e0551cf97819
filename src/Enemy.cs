using UnityEngine;

/// <summary>
/// Switched on and off by its EnemyControl area: while fighting it comes at the Player, otherwise
/// it stands still.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Enemy : MonoBehaviour
{
    public float moveSpeed = 2;
    public bool isFighting;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if (isFighting)
        {
            Vector2 toPlayer = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
            rb.velocity = toPlayer.normalized * moveSpeed;
        }
        else
            rb.velocity = Vector2.zero;
    }
    public void StartFighting()
    {
        isFighting = true;
    }
    public void EndFighting()
    {
        isFighting = false;
    }
}
