/*
 * Singleton for the inventory and cooking UI that also shows item-get popups and area names.
 * Static methods reach the single instance through instanceUI, so they depend on Awake having set
 * it. RefreshItem redraws slotGrid from the inventory chosen by ActiveBag, while cooking uses two
 * grids: CookslotGrid lists cookable items from Bag, and CookslotGrid2 shows what AddItemToPot
 * placed in the pot. Cook joins the pot IDs, looks for a matching recipe in cookBook and adds the
 * result to cookBag. Item-get popups come from a queue of pre-made panels that are hidden and
 * returned rather than destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIManage : MonoBehaviour
{
    //這是一個單例
    public static UIManage instanceUI;

    [Header("背包显示")]
    public Inventory Bag;
    public Inventory cookBag;
    public Inventory WeapomBag;
    public Inventory ImportantBag;
    public GameObject slotGrid;
    /// <summary>
    /// Hidden popup panels waiting for reuse: ShowGetPool fills it, ShowGet takes from it and
    /// ShowGetReturnPool puts panels back.
    /// </summary>
    Queue<ShowGetUI> showGet = new Queue<ShowGetUI>();
    public Slot slotPrefab;
    public GameObject 获取物品UI底板;
    [SerializeField] private ShowGetUI getItemUiPrefab;
    public Slot cookSlotPrefab;
    public Button useButton;
    public BagType ActiveBag;

    [SerializeField]
    private TextMeshProUGUI itemN;
    [SerializeField]
    private TextMeshProUGUI itemInfo;
    [SerializeField]
    private TextMeshProUGUI getItem;

    
    /// <summary>
    /// 烹饪菜单
    /// </summary>
    public GameObject CookslotGrid;
    public Inventory cookBook;
    /// <summary>
    /// Item IDs in the order they were added to the pot; cookPot is rebuilt from this list after
    /// each add.
    /// </summary>
    List<string> _list = new List<string>();
    public string[] cookPot;
    public string cookResultID;
    public GameObject CookslotGrid2;
    public Slot cookSlotPrefab2;
    public List<Item> showCoItemList = new List<Item>();
    public Item cookResult;



    /// <summary>
    /// 地名提示
    /// </summary>
    [SerializeField] private GameObject 地名提示;
    [SerializeField]private TextMeshProUGUI 地名提示文字;

    /// <summary>
    /// 播放声音
    /// </summary>
    public AudioClip pressClip;
    private AudioSource audioSource;

    public enum BagType
    {
        item,cook,weapon  
    }

    private void Awake()
    {
        #region 单例模式声明
        if (instanceUI == null)
        {
            instanceUI = this;
        }
        else if (instanceUI != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
        #endregion
    }
    void Start()
    {

        audioSource = GetComponent<AudioSource>();
        

    }
    /// <summary>
    /// Clears the detail panel and disables the use button until a slot reports an item, and adds
    /// five popup panels each time the component is enabled.
    /// </summary>
    public void OnEnable()
    {
        RefreshItem();
        RefreshCookMenu();
        instanceUI.itemInfo.text = "";
        instanceUI.itemN.text = "";
        useButton.enabled = false;
        ShowGetPool();
        地名提示.SetActive(false);
    }
    //Item刷新一次物品。
    public static void UpdateItemInfo(string itemName,  string itemDescription,bool itemCanuse)
    {
        // The use button stays disabled unless the selected item can be used.
        instanceUI.itemInfo.text = itemDescription;
        instanceUI.itemN.text = itemName;
        instanceUI.useButton.enabled = itemCanuse; 


    }
    public static void CreateNewItem(Item item)
    {

        // Created under the grid's parent and then moved into the grid; the count label shows
        // itemHeld, so 3 becomes "3".
        Slot newItem = Instantiate(instanceUI.slotPrefab, instanceUI.slotGrid.transform.position, Quaternion.identity, instanceUI.slotGrid.transform.parent);
        newItem.gameObject.transform.SetParent(instanceUI.slotGrid.transform);
        newItem.slotItem = item;
        newItem.slotImage.sprite = item.itemImage;
        newItem.slotNumber.text = item.itemHeld.ToString();
        newItem.slotID = item.cookID;
    }
    public static  void RefreshItem()
    {
        // The three branches differ only in which inventory they draw. Destroy takes effect at the
        // end of the frame, so childCount stays fixed while the loop walks, every old slot goes
        // away, and the new slots are added in list order.
        if(instanceUI.ActiveBag==BagType.item)
        {
            for (int i = 0; i < instanceUI.slotGrid.transform.childCount; i++)
            {
                if (instanceUI.slotGrid.transform.childCount == 0)
                {
                    break;
                }
                Destroy(instanceUI.slotGrid.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < instanceUI.Bag.itemList.Count; i++)
            {
                CreateNewItem(instanceUI.Bag.itemList[i]);
            }
        }
        if(instanceUI.ActiveBag==BagType.cook)
        {
            for (int i = 0; i < instanceUI.slotGrid.transform.childCount; i++)
            {
                if (instanceUI.slotGrid.transform.childCount == 0)
                {
                    break;
                }
                Destroy(instanceUI.slotGrid.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < instanceUI.cookBag.itemList.Count; i++)
            {
                CreateNewItem(instanceUI.cookBag.itemList[i]);
            }
            
        }
        if (instanceUI.ActiveBag == BagType.weapon)
        {
            for (int i = 0; i < instanceUI.slotGrid.transform.childCount; i++)
            {
                if (instanceUI.slotGrid.transform.childCount == 0)
                {
                    break;
                }
                Destroy(instanceUI.slotGrid.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < instanceUI.WeapomBag.itemList.Count; i++)
            {
                CreateNewItem(instanceUI.WeapomBag.itemList[i]);
            }

        }
    }
    public void BagTurntoWeaponBag()
    {
       // Each tab sets ActiveBag on the singleton and then redraws.
       instanceUI.ActiveBag=BagType.weapon;
        RefreshItem();

    }
    public void BagTurntoItemBag()
    {
        instanceUI.ActiveBag = BagType.item;
        RefreshItem();
    }
    public void BagTurntoCookBag()
    {
        instanceUI.ActiveBag = BagType.cook;
        RefreshItem();
    }
    //------烹饪物品刷新菜单--------
    public static void RefreshCookMenu()
    {
        // Same deferred-destroy clear as RefreshItem; the grid is then rebuilt from Bag only,
        // keeping items whose canBeCook is set, whatever tab is active.
        for (int i = 0; i < instanceUI.CookslotGrid.transform.childCount; i++)
        {
            if (instanceUI.CookslotGrid.transform.childCount == 0)
            {
                break;
            }
            Destroy(instanceUI.CookslotGrid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < instanceUI.Bag.itemList.Count; i++)
        {
            if ( instanceUI.Bag.itemList[i].canBeCook)
            {
                CreateNewCookMenu(instanceUI.Bag.itemList[i]);
            }
        }
    }
    public static void CreateNewCookMenu(Item item)
    {
        Slot slotItem = Instantiate(instanceUI.cookSlotPrefab, instanceUI.CookslotGrid.transform.position, Quaternion.identity, instanceUI.CookslotGrid.transform.parent);
        slotItem.gameObject.transform.SetParent(instanceUI.CookslotGrid.transform);
        slotItem.slotItem = item;
        slotItem.slotImage.sprite = item.itemImage;
        slotItem.slotNumber.text = item.itemHeld.ToString();
        slotItem.slotID = item.cookID;
    }
    //-------向烹饪菜单添加物品---------
    public static void AddItemToPot(Item newitem,string itemID)
    {
        // An ID already in the pot is ignored, so each ID appears once; the pot view is redrawn
        // either way.
        if (!instanceUI.cookPot.Contains(itemID))
        {  instanceUI._list.Add(itemID);
            instanceUI.cookPot = instanceUI._list.ToArray();
            instanceUI.showCoItemList.Add(newitem);
        }
        RefreshCookMenu2();
    }
    
    //------烹饪物品刷新菜单--------
    public static void RefreshCookMenu2()
    {
        // Redraws the pot grid from showCoItemList, which after Cook holds just the result.
        for (int i = 0; i < instanceUI.CookslotGrid2.transform.childCount; i++)
        {
            if (instanceUI.CookslotGrid2.transform.childCount == 0)
            {
                break;
            }
            Destroy(instanceUI.CookslotGrid2.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < instanceUI.showCoItemList.Count; i++)
        {
            CreateNewCookMenu2(instanceUI.showCoItemList[i]);
        }
    }
    public static void CreateNewCookMenu2(Item item)
    {
        Slot slotItem = Instantiate(instanceUI.cookSlotPrefab2, instanceUI.CookslotGrid2.transform.position, Quaternion.identity, instanceUI.CookslotGrid2.transform.parent);
        slotItem.gameObject.transform.SetParent(instanceUI.CookslotGrid2.transform);
        slotItem.slotItem = item;
        slotItem.slotImage.sprite = item.itemImage;
        slotItem.slotNumber.text = item.itemHeld.ToString();
        slotItem.slotID = item.cookID;
    }
    //烹饪 
    public void Cook()
    {
        // The recipe key is the pot IDs joined in the order they were added, e.g. "A" then "B"
        // gives "AB"; a recipe matches when its FoodID contains the key, so order matters.
        // An empty pot cooks nothing, as the empty key is contained in every FoodID.
        if (cookPot.Length == 0)
        {
            return;
        }
        cookResultID = "";
        for (int i = 0; i < cookPot.Length; i++)
        {
            cookResultID += cookPot[i];
        }
        for (int i = 0; i < cookBook.itemList.Count; i++)
        {
            if (cookBook.itemList[i].FoodID.Contains(cookResultID))
            {

                // Only the first recipe whose FoodID holds the key is used; the pot, its ID list
                // and its shown items are reset before the result is stored.
                cookResult = cookBook.itemList[i];
                cookPot = new string[0];
                _list.Clear();
                showCoItemList =new List<Item>();
                showCoItemList.Add(cookResult);
                // The result joins cookBag on its first cook and its count rises each time: held 0
                // becomes 1 and the item is added, a second cook makes 2.
                if (!cookBag.itemList.Contains(cookResult))
                {
                    cookBag.itemList.Add(cookResult);
                    cookResult.itemHeld += 1;
                }
                else
                {
                    cookResult.itemHeld += 1;
                }
                // The result slot is drawn from the one-item list, then the list is cleared so the
                // next ingredient starts a fresh pot while the slot stays shown. With no match
                // none of this runs and the pot keeps its IDs.
                cookResultID = null;
                RefreshCookMenu2();
                showCoItemList.Clear();
                break;
            }
        }

    }
    public void ShowGetPool()
    {
        // Makes five panels under 获取物品UI底板, each hidden and queued through ShowGetReturnPool.
        for (int i = 0; i < 5; i++)
        {
            ShowGetUI showGetUI=Instantiate(getItemUiPrefab,获取物品UI底板.transform.position,Quaternion.identity, 获取物品UI底板.transform.parent);
            showGetUI.transform.SetParent(获取物品UI底板.transform);
            ShowGetReturnPool(showGetUI);

        }
    }
    /// <summary>
    /// Also reached from ShowGetUI.BackToPool; hides the panel and queues it for the next ShowGet.
    /// </summary>
    public static void ShowGetReturnPool(ShowGetUI showGetUI)
    {
        showGetUI.showGetSelf.SetActive(false);
        instanceUI.showGet.Enqueue(showGetUI);
    }
    public static void ShowGet(Item item)
    {
        instanceUI.audioSource.volume = 1;
        instanceUI.audioSource.PlayOneShot(instanceUI.pressClip);
        // Queue.Dequeue throws InvalidOperationException when no panel is queued, for instance a
        // sixth item shown after a single pool of five with none returned.
        ShowGetUI showGetUI = instanceUI.showGet.Dequeue();
        
        showGetUI.showGetText.text = item.itemName;
        showGetUI.showGetSelf.SetActive(true);
    }
    public static void ShowAreaName(string areaName)
    {
        // The area-name panel stays shown after this; OnEnable is what hides it.
        instanceUI.地名提示.SetActive(true);
        instanceUI.地名提示文字.text = areaName;
    }
}
