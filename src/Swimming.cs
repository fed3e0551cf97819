using UnityEngine;
//游泳系统
public class Swimming : MonoBehaviour
{

    private GameObject obj;
    public SpriteRenderer sprite;
    public playercontrol play;
    // Start is called before the first frame update
    void Start()
    {
        obj = gameObject;//赋予对象
        sprite=GetComponent<SpriteRenderer>();
        // Color takes 0–1 components; values above 1 behave as 1, so alpha 0 hides and 255 shows
        // fully.
        sprite.color = new Vector4(255, 255, 255, 0);//初始化透明
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)//进入时
    {
        if(collision.CompareTag("Water"))
        {
            sprite.color= new Vector4(255, 255, 255, 255);//改变透明度
            // Halves from the base speed rather than the current one, so overlapping water
            // triggers never stack below half.
            play.moveSpeedNow= play.moveSpeed / 2;//速度减半
        }
    }
    private void OnTriggerExit2D(Collider2D collision)//退出时
    {
        if (collision.CompareTag("Water"))
        {
            sprite.color = new Vector4(255, 255, 255, 0);
            // Leaving any water trigger restores full speed even if another water collider still
            // overlaps.
            play.moveSpeedNow = play.moveSpeed ;
        }
    }



}
