using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using TMPro;

/// <summary>
/// Shows the lines of a dialogue one by one in the dialogue box; a singleton like GameManager.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    //这是一个单例
    public static DialogueManager instance;

    public GameObject dialogueBox;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;

    private List<DialogueContent> lines;
    private int index;
    private bool isDestory;
    private GameObject self;
    private GameObject animAfterTalk;
    private bool openedThisFrame;

    //名称+文本
    [System.Serializable]
    public class DialogueContent
    {
        public string name;
        public string text;
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        openedThisFrame = false;
    }

    /// <summary>
    /// Opens the box on the first line; the rest follow DialogueNext.
    /// </summary>
    public void ShowDialogue(List<DialogueContent> lines, bool isDestory, GameObject self, GameObject animAfterTalk)
    {
        this.lines = lines;
        this.isDestory = isDestory;
        this.self = self;
        this.animAfterTalk = animAfterTalk;
        index = 0;
        openedThisFrame = true;
        dialogueBox.SetActive(true);
        ShowLine();
    }

    /// <summary>
    /// Reached by SendMessage. The press that opened the box (TalkNext ending a lead-in, which
    /// GameManager.DialogueNext sends first) leaves the first line showing.
    /// </summary>
    private void DialogueNext()
    {
        if (!dialogueBox.activeInHierarchy || openedThisFrame)
        {
            return;
        }
        index++;
        if (index < lines.Count)
        {
            ShowLine();
            return;
        }
        dialogueBox.SetActive(false);
        GameManager.instanceGM.canControl = true;
        if (animAfterTalk != null)
        {
            animAfterTalk.SetActive(true);
            PlayableDirector p = animAfterTalk.GetComponent<PlayableDirector>();
            if (p != null)
            {
                p.Play();
            }
        }
        if (isDestory)
        {
            Destroy(self);
        }
    }

    private void ShowLine()
    {
        nameText.text = lines[index].name;
        dialogueText.text = lines[index].text;
    }
}
