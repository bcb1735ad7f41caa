/*
 * Runs step-by-step tutorials over the UI. Each TeachEnum selects one inspector-filled TeachStage
 * array. Showing a stage reparents its TeachMove transforms onto this panel, tweens a hand toward
 * the first one and shows the explanation text; hiding the stage puts them back. SetStartTeach
 * begins a tutorial, SetCheckAndNextTeach advances it when the matching enum is reported, and
 * SetHideLastTeach removes the current stage. Only one tutorial runs at a time, tracked by
 * isTeaching, curTeachEnum and curStageI. A stage can pause time while shown and unpause it when
 * hidden.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TeachPanel : MonoBehaviour
{
    /// <summary>
    /// One tutorial step. FingerUp picks both the finger image and the drag direction, isPause
    /// pauses time while the step is up, and isHideexplainTF suppresses the explanation box.
    /// </summary>
    [System.Serializable]
    public class TeachStage
    {
        public TeachMove[] _teachMoves;
        public string ExplainString;
        public ExplainEnum _explainEnum;
        public HandEnum _handEnum;
        public bool FingerUp = false;
        public bool isPause;
        public bool isHideexplainTF;
    }
    /// <summary>
    /// TeachTF is the UI element lifted onto the panel. OriginalParentTF and OriginalTopTF restore
    /// its place, directly after OriginalTopTF or first when that is null. TargetTopTF positions it
    /// the same way on this panel.
    /// </summary>
    [System.Serializable]
    public class TeachMove
    {
        public Transform TeachTF;
        public Transform OriginalTopTF;
        public Transform OriginalParentTF;
        public Transform TargetTopTF;
    }
    public enum ExplainEnum
    {
        Top,
        Middle,
        Bottom,
    }

    public enum HandEnum
    {
        Click,
        Drag,
    }
    public enum TeachEnum
    {
        Game,
        NormalAttack,
        Skill1,
        Skill2,
        Pet,
        Start,
        PlayerUp, //角色强化
        WeaponUp,//武器强化
        SecondCapter,//第二章节说明
        WeaponFreeAdvance,//武器免费进阶
        WingExperience,//翅膀体验
        Dead,//敌人死亡掉落金币指引（第一章节第二关）
        Resurgence,//主角进入昏迷状态（第一章节第三关）
        TeachMars,//法师星体器教学
    }

    public RectTransform BgRTF;
    public RectTransform HandParentRTF;
    public RectTransform HandRTF;
    public DoScale handDoScale;
    public DoMoveRect handDoMoveRectDown;
    public DoMoveRect handDoMoveRectUp;
    public Text explainText;

    public TeachStage[] gameTeachStages;
    public TeachStage[] AttackTeachStages;
    public TeachStage[] skill1TeachStages;
    public TeachStage[] skill2TeachStages;
    public TeachStage[] petTeachStages;
    public TeachStage[] startTeachStages;

    public TeachStage[] playerUpTeachStages;
    public TeachStage[] weaponUpTeachStages;
    public TeachStage[] secondCapterTeachStages;
    public TeachStage[] WeaponFreeAdvanceTeachStages;
    public TeachStage[] WingExperienceTeachStages;
    public TeachStage[] DeadTeachStages;
    public TeachStage[] ResurgenceTeachStages;
    public TeachStage[] TeachMarsTeachStages;
    /// <summary>
    /// Array of the running tutorial; SetHideLastTeach indexes it without checks, so it needs an
    /// earlier SetStartTeach.
    /// </summary>
    TeachStage[] curTeachStages;

    public Transform explainTF;

    [System.NonSerialized]
    public int curStageI;
    [System.NonSerialized]
    public TeachEnum curTeachEnum;
    [System.NonSerialized]
    public bool isTeaching = false;

    Transform thisTF;
    /// <summary>
    /// Hand position captured in Awake; every stage snaps the hand back here before tweening it to
    /// its target.
    /// </summary>
    Vector3 initHandTFV3;
    public Transform Upfinger;
    public Transform Downfinger;
	// Use this for initialization
	void Awake ()
    {
        thisTF = transform;
        initHandTFV3 = HandParentRTF.position;
    }

    /// <summary>
    /// The hand stays hidden until a stage shows it; the three gamePanel calls are made only while
    /// gamePanel is active.
    /// </summary>
    void OnEnable()
    {
        HandParentRTF.gameObject.SetActive(false);
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            UiMgr.Self.gamePanel.SetJoySticMove();
            UiMgr.Self.gamePanel.SetRunAttackMove();
            UiMgr.Self.gamePanel.SetAttackMove();
        }
    }
    /// <summary>
    /// A new tutorial is refused while another runs; calling again for the same tutorial hides its
    /// current stage and starts it over from stage 0.
    /// </summary>
    public void SetStartTeach(TeachEnum teachEnum)
    {
        if (isTeaching)
        {
            if (curTeachEnum == teachEnum)
            {
                SetHideTeach(curTeachStages[curStageI]);
                curStageI = 0;
            }
            else
            {
                return;
            }
        }
        else
        {
            // Fresh start: this tutorial becomes current at stage 0.
            curTeachEnum = teachEnum;
            curStageI = 0;
            isTeaching = true;
        }
        switch (teachEnum)
        {
            case TeachEnum.Game:
                curTeachStages = gameTeachStages;
                break;
            case TeachEnum.NormalAttack:
                curTeachStages = AttackTeachStages;
                break;
            case TeachEnum.Skill1:
                curTeachStages = skill1TeachStages;
                break;
            case TeachEnum.Skill2:
                curTeachStages = skill2TeachStages;
                break;
            case TeachEnum.Pet:
                curTeachStages = petTeachStages;
                break;
            case TeachEnum.Start:
                curTeachStages = startTeachStages;
                break;
            case TeachEnum.PlayerUp:
                curTeachStages = playerUpTeachStages;
                break;
            case TeachEnum.WeaponUp:
                curTeachStages = weaponUpTeachStages;
                break;
            case TeachEnum.SecondCapter:
                curTeachStages = secondCapterTeachStages;
                break;
            case TeachEnum.WeaponFreeAdvance:
                curTeachStages = WeaponFreeAdvanceTeachStages;
                break;
            case TeachEnum.WingExperience:
                curTeachStages = WingExperienceTeachStages;
                break;
            case TeachEnum.Dead:
                curTeachStages = DeadTeachStages;
                break;
            case TeachEnum.Resurgence:
                curTeachStages = ResurgenceTeachStages;
                break;
            case TeachEnum.TeachMars:
                curTeachStages = TeachMarsTeachStages;
                break;
            default:
                return;
        }
        // An empty stage array ends the tutorial at once, clearing isTeaching and hiding the
        // panel.
        if (curStageI < curTeachStages.Length)
        {
            gameObject.SetActive(true);
            SetShowCurTeach(curTeachStages[curStageI]);
        }
        else
        {
            isTeaching = false;
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Reports from any other tutorial, or when nothing runs, are ignored. For example, with 3
    /// stages at curStageI 2, the index becomes 3, stage 2 is hidden, and since 3 is not below 3
    /// the tutorial ends.
    /// </summary>
    public void SetCheckAndNextTeach(TeachEnum teachEnum)
    {
        if (isTeaching)
        {
            if (teachEnum != curTeachEnum)
            {
                return;
            }
            curStageI++;
        }
        else
        {
            return;
        }
        // The previous stage is hidden before the next is shown, so its elements return to their
        // parents and any pause it set is lifted first.
        SetHideTeach(curTeachStages[curStageI - 1]);
        if (curStageI < curTeachStages.Length)
        {
            gameObject.SetActive(true);
            SetShowCurTeach(curTeachStages[curStageI]);
        }
        else
        {
            isTeaching = false;
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Leaves isTeaching and curStageI unchanged, so a later SetStartTeach with the same enum
    /// restarts it and any other enum returns early.
    /// </summary>
    public void SetHideLastTeach()
    {
        SetHideTeach(curTeachStages[curStageI]);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Restores each element's parent and unit scale, then its sibling slot. For example, if
    /// OriginalTopTF sits at index 4, TeachTF goes to 5. The index is read after reparenting.
    /// </summary>
    void SetHideTeach(TeachStage teachStage)
    {
        for (int i = 0; i < teachStage._teachMoves.Length; i++)
        {
            teachStage._teachMoves[i].TeachTF.SetParent(teachStage._teachMoves[i].OriginalParentTF);
            teachStage._teachMoves[i].TeachTF.localScale = Vector3.one;
            if (teachStage._teachMoves[i].OriginalTopTF == null)
            {
                teachStage._teachMoves[i].TeachTF.SetAsFirstSibling();
            }
            else
            {
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(teachStage._teachMoves[i].OriginalTopTF.GetSiblingIndex() + 1);
            }
        }
        if (teachStage.isPause)
        {
            TimeScale.SetPause(false);
        }
    }
    void SetShowCurTeach(TeachStage teachStage)
    {
        for (int i = 0; i < teachStage._teachMoves.Length; i++)
        {
            // Reparenting onto this panel lifts the element out of its usual hierarchy for the
            // duration of the stage.
            teachStage._teachMoves[i].TeachTF.SetParent(thisTF);
            if (i == 0)
            {
                // Only the first move steers the hand: the target keeps the hand's own z, and the
                // 0.3 s tween uses SetUpdate(true) so it still plays when time is scaled to zero.
                Vector3 targetV3 = teachStage._teachMoves[i].TeachTF.position;
                targetV3.z = HandParentRTF.position.z;
                HandParentRTF.position = initHandTFV3;
                HandParentRTF.DOMove(targetV3, 0.3f).SetUpdate(true);
                
                HandParentRTF.gameObject.SetActive(true);
            }
            if (teachStage._teachMoves[i].TargetTopTF == null)
            {
                teachStage._teachMoves[i].TeachTF.SetAsFirstSibling();
            }
            else
            {
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(teachStage._teachMoves[i].TargetTopTF.GetSiblingIndex() + 1);
            }
        }
        if (!teachStage.isHideexplainTF)
        {
            explainTF.gameObject.SetActive(true);
            explainText.text = teachStage.ExplainString;
            // Top, Middle and Bottom set the explanation box's local y to 150, -50 and -220.
            switch (teachStage._explainEnum)
            {
                case ExplainEnum.Top:
                    explainTF.localPosition = new Vector3(0f, 150f, 0f);
                    break;
                case ExplainEnum.Middle:
                    explainTF.localPosition = new Vector3(0f, -50f, 0f);
                    break;
                case ExplainEnum.Bottom:
                    explainTF.localPosition = new Vector3(0f, -220f, 0f);
                    break;
                default:
                    break;
            }
        }
        else
        {
            explainTF.gameObject.SetActive(false);
        }
        if (teachStage.FingerUp == true)
        {
            Upfinger.gameObject.SetActive(true);
            Downfinger.gameObject.SetActive(false);
        }
        else
        {
            Upfinger.gameObject.SetActive(false);
            Downfinger.gameObject.SetActive(true);
        }

        switch (teachStage._handEnum)
        {
            case HandEnum.Click:
                // Click resets the hand offset, scale and moves and pulses it; Drag shrinks it to
                // 0.65 and turns on the up or down move.
                HandRTF.localPosition = new Vector3(20f, -53f, 0f);
                HandParentRTF.localScale = Vector3.one;
                handDoScale.enabled = true;
                handDoMoveRectUp.enabled = false;
                handDoMoveRectDown.enabled = false;
                break;
            case HandEnum.Drag:
                HandParentRTF.localScale = new Vector3(0.65f,0.65f,1f);
                handDoScale.enabled = false;
                // Drag enables only the move component matching FingerUp.
                if (teachStage.FingerUp)
                    handDoMoveRectUp.enabled = true;
                else
                    handDoMoveRectDown.enabled = true;
                break;
            default:
                break;
        }
        // The pause is applied last, after the stage is fully laid out; SetHideTeach lifts it.
        if (teachStage.isPause)
        {
            TimeScale.SetPause(true);
        }
    }
}
