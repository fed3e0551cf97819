using UnityEngine;

//武器控制脚本

public class weaponControl : MonoBehaviour
{
    public float faceH;//朝向
    public float faceV;
    public float last_faceH;
    public float last_faceV;
    [Header("属性")]
    [SerializeField]
    private bool isMagic;//是否为魔法
    [SerializeField]
    private string wepaonName;//武器名字
    [SerializeField]
    public float weaponDamage;//武器伤害

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void FixedUpdate()
    {
        faceH = GameManager.instanceGM.move.x;//计算武器朝向
        faceV = GameManager.instanceGM.move.y;
        WeaponFace();

    }

    /// <summary>
    /// Keeps the last non-zero input so the weapon keeps pointing the same way when the player
    /// stops.
    /// </summary>
    private void WeaponFace()//武器朝向计算脚本
    {
        if (Mathf.Abs(faceH) > Mathf.Epsilon || Mathf.Abs(faceV) > Mathf.Epsilon)
        {
            last_faceH = GameManager.instanceGM.move.x;//当按键不为0时保存当前朝向
            last_faceV = GameManager.instanceGM.move.y;
        }
        // Atan2(x, -y) in degrees: input (0,-1) gives 0, (1,0) gives 90, (0,1) gives 180.
        float face = Mathf.Atan2(last_faceH, -(last_faceV)) * Mathf.Rad2Deg;//计算角度转换
        transform.rotation = Quaternion.Euler(0, 0, face);//执行转换
    }
    public void Attack()//权值武器攻击脚本 由大剑的消息触发
    {
        // Both weapon and magic objects receive calls, so isMagic picks which one reacts; the
        // first child is the hit object shown.
        if (!isMagic && GameManager.instanceGM.canControl)//如果是魔法则略过 如果人物不可操作也略过
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

        public void Magic()//魔法攻击 由魔法收集道具的消息触发
    {
        if (isMagic && GameManager.instanceGM.canControl)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
