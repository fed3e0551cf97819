/*
 * Singleton that owns the player's input actions and routes them: presses open the bag and
 * character menu, start or advance dialogue, and send Attack or Magic to the active character.
 * Update merges the on-screen joystick with keyboard or gamepad movement into move, and canControl
 * records whether an open menu or dialogue should stop the player. Other scripts reach it through
 * instanceGM and set TalkObj when the player is near something to talk to. It swaps between the
 * Yin and Anbo characters while keeping the camera and the F button on the one shown.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;
using UnityEngine.InputSystem;


public class GameManager : MonoBehaviour
{  //这是一个单例
    public static GameManager instanceGM;

    public GameObject bag;
    public bool bagIsOpened;
    /// <summary>
    /// Cleared whenever a menu opens; Bag also keeps it false while the dialogue box is shown.
    /// </summary>
    [SerializeField] public bool canControl = true;

    //FButton
    public GameObject ButtonF;
    public Button FButton;
    private FollowPlayer buttonFFollow;

    //手机移动控制获取
    public VirtualJoystick variableJoystick;

    public float moveH;
    public float moveV;

    public GameObject cookMenu;
    public bool cookMenuIsOpened;



    public GameObject Yin;
    public GameObject Anbo;
    public CinemachineVirtualCamera Camera;

    public GameObject charaterMenu;
    public bool charaterMenuisOpen;
    public GameObject Charater;

    public MyPlayerAction inputAction;
    public Vector2 move;
    public Vector2 moveInput;

    private bool EnterItem;
    public bool EnterNPC;
    private bool EnterPot;

    public GameObject TalkObj;







    private void Awake()
    {
        #region 单例模式声明
        // Only the first instance creates and enables the input actions and binds their handlers;
        // a later copy destroys its own object.
        if (instanceGM == null)
        {
            instanceGM = this;
            inputAction = new MyPlayerAction();
            inputAction.Enable();



            inputAction.PlayerAction1.Bag.performed += ctx =>
            {
                Bag();
            };
            inputAction.PlayerAction1.Charater.performed += ctx =>
            {
                CharaterMenu();
            };
            inputAction.PlayerAction1.Talk.performed += ctx =>
            {
                TalkOn();

            };
            inputAction.PlayerAction1.TalkNext.performed += ctx =>
            {
                DialogueNext();
            };
            // moveInput keeps the last Move value until the action is canceled, which resets it to
            // zero.
            inputAction.PlayerAction1.Move.performed += ctx =>
            {
                moveInput = ctx.ReadValue<Vector2>();
            };
            inputAction.PlayerAction1.Move.canceled += ctx =>
            {
                moveInput = Vector2.zero;
            };
            inputAction.PlayerAction1.Fire1.performed += ctx =>
            {
                Attack();
            };
            inputAction.PlayerAction1.Fire2.performed += ctx =>
            {
                Magic();
            };
        }
        else if (instanceGM != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
        #endregion
    }

    private void Start()

    {
        bag.SetActive(false);
        charaterMenu.SetActive(false);
        ButtonF.SetActive(false);
        FButton = ButtonF.GetComponentInChildren<Button>();
        buttonFFollow = ButtonF.GetComponent<FollowPlayer>();
        // FindGameObjectWithTag only returns active objects, so this finds whichever character is
        // currently shown.
        Charater = GameObject.FindGameObjectWithTag("PlayerParent");


    }
    public void ShowButtonF()
    {
        ButtonF.SetActive(true);

    }
    public void ShowButtonFOff()
    {
        ButtonF.SetActive(false);
    }

    public void Update()
    {


        // The joystick wins whenever either axis is non-zero: joystick (0.5, 0) with key input (0,
        // 1) gives move (0.5, 0); only a centred joystick lets moveInput through.
        if (variableJoystick.Vertical != 0 || variableJoystick.Horizontal != 0)
        {
            move.x = variableJoystick.Horizontal;
            move.y = variableJoystick.Vertical;
        }
        else
        {
            move.x = moveInput.x;
            move.y = moveInput.y;
        }
    }
    /// <summary>
    /// Toggle: a second call closes the bag and gives control back, unless another menu or a
    /// dialogue is still open.
    /// </summary>
    public void Bag()
    {
        bagIsOpened = !bagIsOpened;
        bag.SetActive(bagIsOpened);
        canControl = !bagIsOpened && !cookMenuIsOpened && !charaterMenuisOpen && !DialogueManager.instance.dialogueBox.activeInHierarchy;
        UIManage.RefreshItem();
    }
    public void OpenCookMenu()
    {
        // Unlike Bag, this only checks the cook menu when giving control back.
        cookMenuIsOpened = !cookMenuIsOpened;
        cookMenu.SetActive(cookMenuIsOpened);
        canControl = !cookMenuIsOpened;
        UIManage.RefreshCookMenu();
    }



    public void ChangeToYin()

    {
        if (!Yin.activeInHierarchy)
        {
            // The incoming character takes the outgoing one's position before the swap, then the
            // camera, the F button follower and Charater are all pointed at it.
            Yin.transform.position = Anbo.transform.position;
            Yin.SetActive(true);
            Anbo.SetActive(false);
            Camera.Follow = Yin.transform;
            buttonFFollow.Refresh();
            Charater = GameObject.FindGameObjectWithTag("PlayerParent");

        }
    }
    public void ChangeToAnbo()

    {
        if (!Anbo.activeInHierarchy)
        {
            Anbo.transform.position = Yin.transform.position;
            Anbo.SetActive(true);
            Yin.SetActive(false);
            Camera.Follow = Anbo.transform;
            buttonFFollow.Refresh();
            Charater = GameObject.FindGameObjectWithTag("PlayerParent");
        }

    }
    public void CharaterMenu()
    {
        charaterMenuisOpen = !charaterMenuisOpen;
        charaterMenu.SetActive(charaterMenuisOpen);
        canControl = !charaterMenuisOpen;
    }


    public void CameraReset()
    {
        // If both characters are active, Yin wins because its check runs last.
        if (Anbo.activeInHierarchy)
        {
            Camera.Follow = Anbo.transform;
        }
        if (Yin.activeInHierarchy)
        {
            Camera.Follow = Yin.transform;
        }
    }

    public void Attack()
    {
        // SendMessage calls any Attack method on the components of the Charater object; Magic does
        // the same with Magic.
        Charater.SendMessage("Attack");
    }
    public void Magic()
    {
        Charater.SendMessage("Magic");
    }
    public void TalkOn()
    {
        if (TalkObj != null)
        {
            TalkObj.SendMessage("Talk");
        }

    }
    public void DialogueNext()
    {
        // When at an NPC, the talk object gets TalkAfterAni before the dialogue manager advances.
        if (EnterNPC)
        {
            TalkObj.SendMessage("TalkAfterAni");
        }
        DialogueManager.instance.SendMessage("DialogueNext");
    }


}
