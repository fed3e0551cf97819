/*
 * An object that, when touched by a Weapon-tagged trigger, reads the weapon's damage, spawns the
 * goods prefab at its own position and destroys itself; a short flash timer is kept alongside.
 */
using UnityEngine;

public class GuGu : MonoBehaviour
{
    public GameObject goods;
    [SerializeField] private Transform player;
    private float damageTaken;



    [Header("Hurt")]
    private SpriteRenderer sp;
    private float hurtCounter;
    private float hurtLength = 0.2f;
    [SerializeField] private bool beHurting;
    private Transform tran;
    private Transform pos;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        pos=GetComponent<Transform>();
        sp = GetComponentInChildren<SpriteRenderer>();
        beHurting = false;

    }


    //受伤时屏闪
    private void FixedUpdate()
    {
        // hurtCounter counts down from hurtLength, 0.2 seconds, after HurtShader; at zero the
        // flash is cleared and hits count again.
        if (hurtCounter <= 0)
        {
            sp.material.SetFloat("_FlashAmount", 0);
            beHurting = false;
        }

        else
        {
            hurtCounter -= Time.deltaTime;

        }
    }
    //攻击触发
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "Weapon" && !beHurting)
        {
            BeHurted();

        }
    }
    public void BeHurted()
    {

        // Damage is read from the first active object tagged Weapon, not from the collider that
        // made contact.
        damageTaken = GameObject.FindGameObjectWithTag("Weapon").GetComponent<weaponControl>().weaponDamage;
        HurtShader();
        Instantiate(goods, pos.position, Quaternion.identity);
        Destroy(gameObject);

    }
    private void HurtShader()
    {
        sp.material.SetFloat("_FlashAmount", 1);
        hurtCounter = hurtLength;
        beHurting = true;
    }
}
