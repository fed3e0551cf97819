using UnityEngine;
using UnityEngine.InputSystem;
//中文字符编码

//人物控制脚本核心
[RequireComponent(typeof(Rigidbody2D))]//组件需求
public class playercontrol : MonoBehaviour
{
    private Rigidbody2D rb;//人物的刚体碰撞
    [SerializeField]
    private float last_deltaX;
    [SerializeField]
    private float last_deltaY;
    public float moveSpeed;//基础速度
    [SerializeField]
    private Animator aniPlayer;//人物的动画
    [HideInInspector]
    public float moveSpeedNow;//人物的实际速度
    public weaponControl weapon;//武器控制脚本
    public weaponControl magic;//魔法控制脚本
    [Header("角色信息")]
    public string charaterName;//角色姓名
    public int level未实装;//角色等级
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();//获取刚体碰撞
        moveSpeedNow = moveSpeed;//初始化人物速度
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Runs in FixedUpdate because it sets Rigidbody2D velocity directly each physics step.
    /// </summary>
    private void FixedUpdate()
    {
        if (GameManager.instanceGM.canControl) Walk(); else Stop();//角色是否可以移动
    }
    private void Walk()//角色移动脚本
    {
        // Uses moveSpeedNow, not moveSpeed, so Swimming can halve it without this script knowing.
        rb.velocity = GameManager.instanceGM.move * moveSpeedNow;//刚体速度=按键输入*实际速度
        // Animator gets the previous facing before it is updated below, so the new direction shows
        // one step later.
        aniPlayer.SetFloat("deltaX", last_deltaX);//x方向动画
        aniPlayer.SetFloat("deltaY", last_deltaY);//y方向动画
        // Facing is kept only for non-zero input, so when idle the animation keeps looking the
        // last way moved.
        if (Mathf.Abs(GameManager.instanceGM.move.x) > Mathf.Epsilon || Mathf.Abs(GameManager.instanceGM.move.y) > Mathf.Epsilon)//当移动时
        {
            last_deltaX = GameManager.instanceGM.move.x;//面向最新移动方向
            last_deltaY = GameManager.instanceGM.move.y;
            aniPlayer.SetBool("isMoving", true);//动画执行
        }
        else
            aniPlayer.SetBool("isMoving", false);
    }

    private void Stop()//停止动画
    {
        rb.velocity = Vector2.zero;
        aniPlayer.SetBool("isMoving", false);
    }
    public void Attack()//向武器控制脚本消息通知 执行攻击
    {
        // SendMessage reaches every script on the weapon object with an Attack method.
        weapon.SendMessage("Attack");
    }
    public void Magic()//向魔法控制脚本消息通知 执行魔法攻击
    {
        magic.SendMessage("Magic");
    }
}
