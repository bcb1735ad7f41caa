using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 游戏中角色主角的对白
public class Dialogue : MonoBehaviour
{
    // 对话者的图像
    public RectTransform[] dialogheHeadIma;

    // 对白文本
    public Text dialogueText;

    // 当前的文本字符串
    private string dialogueString;

    // 用前把对白活动区域显示出来
    public Transform AllTF;

    // 当前对话是？
    private UiMgr.DialogueEnum curDiaEnum;

    /// <summary>
    /// Index of the line currently being typed or held.
    /// </summary>
    private int tempDia;

    private UiMgr.WordWithEnum[] dialogueStr;

    // 防点击过快
    private float ClickDelayTm;

    void Update()
    {
        
        // Counts down the double-tap window every frame in unscaled time, so it still runs while
        // time is paused.
        setHideDialogueDelayTm();
    }

    // 设置主角出生的对话框
    public void setPlayerDialogue(UiMgr.DialogueEnum diaEnum)
    {
        gameObject.SetActive(true);
        AllTF.gameObject.SetActive(false);
        curDiaEnum = diaEnum;
        // OnDisable tests the same condition, so the pause set here is undone there.
        if (Data.self.curChapterI < UiMgr.Self.PlayerDialogues.Length &&
            Data.self.savePassChapterI < Data.self.curChapterI)
        {
            TimeScale.SetPause(true);
            dialogueString = string.Empty;
            AllTF.gameObject.SetActive(true);
            StartCoroutine(hideDialogue(diaEnum));
        }
        else
        {
            // Hiding goes through Tool.SetCoroutine with delay 0 instead of disabling the object
            // directly inside this call.
            Tool.SetCoroutine(this, () => { gameObject.SetActive(false); }, 0);
        }
    }

    // 隐藏对白
    private IEnumerator hideDialogue(UiMgr.DialogueEnum diaEnum)
    {
        // Default value, so dialogueStr is set even if diaEnum matches no case.
        dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].start;
        switch (diaEnum)
        {
            case UiMgr.DialogueEnum.StartDia:
                dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].start;
                break;

            case UiMgr.DialogueEnum.EndDia:
                dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].end;
                break;

            case UiMgr.DialogueEnum.BossDia:
                dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].boss;
                break;
        }

        tempDia = 0;
        while (tempDia < dialogueStr.Length)
        {
            var diaStr = dialogueStr[tempDia].word;

            dialogheHeadIma[(int)dialogueStr[tempDia].speaker].gameObject.SetActive(true);
            // Each pass either types the whole line, when the shown length differs from the
            // line's, or holds it and advances. Example: "Hi" types "H", then "Hi" over about 0.1
            // s; the next pass sees equal lengths and waits 0.5 s.
            if (dialogueString.Length != diaStr.Length)
                foreach (var s in dialogueStr[tempDia].word.ToCharArray())
                {
                    dialogueString += s;
                    dialogueText.text = dialogueString;
                    var tempTime1 = Tool.unscaledTime + 0.05f;
                    // unscaledTime is used because time is paused here; a wait on scaled time
                    // would not advance.
                    while (Tool.unscaledTime < tempTime1)
                    {
                        yield return null;
                    }
                }
            else
            {
                var tempTime1 = Tool.unscaledTime + 0.5f;
                while (Tool.unscaledTime < tempTime1)
                {
                    yield return null;
                }
                // The last speaker's head stays shown until the final hold below hides all heads.
                if (tempDia < dialogueStr.Length - 1)
                {
                    dialogheHeadIma[(int)dialogueStr[tempDia].speaker].gameObject.SetActive(false);
                }
                tempDia++;
                dialogueString = string.Empty;
            }
        }

        if (tempDia >= dialogueStr.Length)
        {
            var tempTime = Tool.unscaledTime + 0.5f;
            while (Tool.unscaledTime < tempTime)
            {
                yield return null;
            }

            for (var i = 0; i < dialogheHeadIma.Length; i++)
            {
                dialogheHeadIma[i].gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }
    }

    private void HideDialogue()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        for (var i = 0; i < dialogheHeadIma.Length; i++)
        {
            dialogheHeadIma[i].gameObject.SetActive(false);
        }

        if (Data.self.curChapterI < UiMgr.Self.PlayerDialogues.Length &&
                Data.self.savePassChapterI < Data.self.curChapterI)
        {
            TimeScale.SetPause(false);
        }

        // Only the start dialogue triggers the game-start state, whether it finished or was
        // skipped.
        if (Player.self != null && curDiaEnum == UiMgr.DialogueEnum.StartDia)
        {
            Player.self.SetGameStartState();
        }
    }

    public void setHideDialogue()
    {
        // The first tap opens a 0.5 s window; a second tap inside it closes the dialogue.
        if (ClickDelayTm > 0)
        {
            HideDialogue();
            ClickDelayTm = 0;
        }
        else
        {
            ClickDelayTm = 0.5f;
        }
    }

    private void setHideDialogueDelayTm()
    {
        if (ClickDelayTm > 0)
        {
            ClickDelayTm -= Time.unscaledDeltaTime;
        }
        else
        {
            ClickDelayTm = 0;
        }
    }
}
