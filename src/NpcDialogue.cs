/*
 * Starts an NPC conversation by handing its lines list to DialogueManager and taking control away
 * from the player through GameManager. A conversation starts from TalkStartWithButton, which needs
 * the player inside the trigger, or from the public Talk, which does not. When animBeforeTalk is
 * set, its PlayableDirector plays first and isOn is raised; the dialogue then waits until the
 * timeline calls TalkAfterAni. The trigger callbacks set and clear GameManager.TalkObj and the F
 * button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using static DialogueManager;
//lines是npc文本设定 名称+文本
//触发对话后可生成物体 动画播放

public class NpcDialogue : MonoBehaviour
{
    private bool isEntered;
    public bool isDestory;//是否需要摧毁对话物体
    private GameObject self;//本物体
    public GameObject animAfterTalk;//对话后动画对象
    public GameObject animBeforeTalk;//对话前动画对象
    private bool isOn = false;
    public bool 开局自启动 = true;
    // Start is called before the first frame update
    void Start()
    {
        self = gameObject;
        // With the flag off, the object is disabled at start, so neither its trigger nor its
        // dialogue can run until something reactivates it.
        if(!开局自启动)
        {
            self.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public List<DialogueManager.DialogueContent> lines = new List<DialogueManager.DialogueContent>();//对话内容
    private void TalkStart()//开始对话
    {
        DialogueManager.instance.ShowDialogue(lines, isDestory, self,animAfterTalk);//开始执行对话 将文本设置给对话控制器
        GameManager.instanceGM.ShowButtonFOff();
        // With canControl false, playercontrol.FixedUpdate calls Stop instead of Walk, so the
        // player stays still for the whole dialogue.
        GameManager.instanceGM.canControl = false;
    }
    private void TalkStartWithButton()//交互对话专用接口
    {
        // The open-dialogue-box check stops a second press from restarting a conversation that is
        // already on screen.
        if (isEntered & !DialogueManager.instance.dialogueBox.activeInHierarchy)//交互对话
        {
            if (animBeforeTalk != null)//对话播放动画
            {
                animBeforeTalk.SetActive(true);
                var p = animBeforeTalk.GetComponent<PlayableDirector>();
                if (p != null)
                {
                    p.Play();
                }
                // isOn marks a pending talk, so TalkAfterAni starts the dialogue once and ignores
                // timeline callbacks that arrive with no talk pending.
                isOn = true;//回调执行对话语句
                GameManager.instanceGM.canControl = false;
            }
            else
                TalkStart();
        }
    }

    public void Talk()
    {
        if (!DialogueManager.instance.dialogueBox.activeInHierarchy)
        {
            if (animBeforeTalk != null)
            {
                animBeforeTalk.SetActive(true);
                var p = animBeforeTalk.GetComponent<PlayableDirector>();
                if (p != null)
                {
                    p.Play();
                }
                isOn = true;
                GameManager.instanceGM.canControl = false;
            }
            else
                TalkStart();
        }
    }
    /// <summary>
    /// Only the Player tag counts: entering makes this NPC the one the Talk key reaches and shows
    /// the F button; leaving undoes it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isEntered = true;
            GameManager.instanceGM.TalkObj = gameObject;
            GameManager.instanceGM.EnterNPC = true;
            GameManager.instanceGM.ShowButtonF();
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isEntered = false;
            GameManager.instanceGM.TalkObj = null;
            GameManager.instanceGM.EnterNPC = false;
            GameManager.instanceGM.ShowButtonFOff();
        }
    }
    public void TalkAfterAni()//为时间线提供回调函数
    {
        if (isOn)
        {
            isOn = false;
            animBeforeTalk.SetActive(false);
            TalkStart();
        }
    }
}
