/*
 * Dialogue trigger: when the player enters while no dialogue box is shown, it either plays an
 * optional intro timeline and waits for TalkAfterAni, or passes its lines straight to
 * DialogueManager.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Playables;

public class Invent : MonoBehaviour
{
    public bool 开局自启动=true;
    private bool isEntered;
    public bool isDestory;
    public List<DialogueManager.DialogueContent> lines = new List<DialogueManager.DialogueContent>();
    public GameObject animAfterTalk;
    public GameObject animBeforeTalk;
    private bool isOn;
    private GameObject self;
    // Start is called before the first frame update
    void Start()
    {
        self = gameObject;
        // Alpha 0 keeps the marker sprite invisible while its collider still works; when 开局自启动 is
        // false the whole object starts hidden.
        self.GetComponent<SpriteRenderer>().color = new Color32(100, 100, 100, 0);
        if(!开局自启动)
        {
            self.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        // The single & evaluates both sides, so DialogueManager.instance is read even for
        // colliders that are not the player.
        if (other.CompareTag("Player") & !DialogueManager.instance.dialogueBox.activeInHierarchy)
        {
            if(animBeforeTalk!=null)
            {
                animBeforeTalk.SetActive(true);
                PlayableDirector p = animBeforeTalk.GetComponent<PlayableDirector>();
                if(p != null)
                {
                    p.Play();
                }
                
                // isOn marks a pending intro; TalkAfterAni, sent by GameManager.DialogueNext, acts
                // only once per pending intro and then opens the dialogue.
                isOn=true;
                GameManager.instanceGM.canControl = false;
            }
            else
            DialogueManager.instance.ShowDialogue(this.lines,isDestory,self,animAfterTalk);
            
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void TalkAfterAni()
    {
        if(isOn)
        {
            isOn = false;
            animBeforeTalk.SetActive(false);
            DialogueManager.instance.ShowDialogue(lines, isDestory,self,animAfterTalk);
            GameManager.instanceGM.ShowButtonFOff();
            GameManager.instanceGM.canControl = false;
        }
    }
}
