using UnityEngine;

/// <summary>
/// 主角: runs along z as the HUD's joystick is held, attacks with the HUD's attack buttons, is
/// hurt by spikes and enemies, and keeps the state, hp and buffs that the other scripts read and set.
/// </summary>
public class Player : Biont
{
    public static Player self;

    public enum StateEnum
    {
        Run, Dash, JieTi, FlyMode,
    }

    public float curHp, maxHp;
    // 身体中心离脚底的高度
    public float bodyHeight;
    // 各增益的持续时间与作用半径
    public float shieldTm, changeBodyTm, bumpTm, magnetTm, magnetRadius, convertRadius;
    // 奔跑速度；攻击距离、伤害与间隔；连击的最长间隔；每次受伤失去的最大血量比例
    public float runSpeed, attackReach, attackInterval, comboTm, hurtMultiple;
    public int attackHurt;

    public Vector3 bodyCenterV3, curMoveV3;
    public bool isLookRight = true, isCollideGround, isCollideWall, isOnRope, IsDisControl, isAutoAttack, isStartOwn;
    public bool isRollLoop;
    public StateEnum curStateType;

    // Time left of each timed state; the state is on while its time is above 0.
    private float shieldT, changeBodyT, bumpT, magnetT;
    private Vector3 lastPositionV3;
    private bool isDead;
    private float attackT, lastHitTm;
    private bool isFlyModePEnter;

    public bool isShield => shieldT > 0;
    public bool isChangeBody => changeBodyT > 0;
    public bool isBump => bumpT > 0;

    void Awake()
    {
        self = this;
        myTF = transform;
    }

    void Start()
    {
        curHp = maxHp;
        isStartOwn = Data.self._savePlayers[Data.self.curPlayerI].level > 0;
        lastPositionV3 = myTF.position;
        bodyCenterV3 = myTF.position + new Vector3(0f, bodyHeight, 0f);
    }

    void Update()
    {
        // 飞行教学被滑开后交还控制
        if (curStateType == StateEnum.FlyMode && IsDisControl && !UiMgr.Self.gamePanel.flyTeach.gameObject.activeSelf)
        {
            IsDisControl = false;
        }
        int dir = UiMgr.Self.gamePanel.JoystickDir;
        if (dir != 0 && !IsDisControl && !isDead)
        {
            isLookRight = dir > 0;
            myTF.position += new Vector3(0f, 0f, dir * runSpeed * Tool.deltaTime);
        }
        // 在攻击房间内为攻击模式，其外为奔跑模式；飞行模式不变
        if (Data.self.curGameMode != GameMode.Fly)
        {
            Data.self.curGameMode = GetIsInRoom() ? GameMode.Attack : GameMode.Run;
        }
        attackT -= Tool.deltaTime;
        if (attackT <= 0 && (UiMgr.Self.gamePanel.IsAttackDown || isAutoAttack && Data.self.curGameMode == GameMode.Attack))
        {
            SetAttack();
        }

        curMoveV3 = myTF.position - lastPositionV3;
        lastPositionV3 = myTF.position;
        bodyCenterV3 = myTF.position + new Vector3(0f, bodyHeight, 0f);

        shieldT -= Tool.deltaTime;
        changeBodyT -= Tool.deltaTime;
        bumpT -= Tool.deltaTime;
        // Hp at 0 or below: dead once, the death overlay opens; a revive brings hp back.
        if (curHp <= 0 && !isDead)
        {
            isDead = true;
            UiMgr.Self.gamePanel.taskShow.FinishCheckTask();
            UiMgr.Self.deadTop.gameObject.SetActive(true);
        }
        if (magnetT > 0)
        {
            magnetT -= Tool.deltaTime;
            foreach (Coin coin in FindObjectsOfType<Coin>())
            {
                if (Vector3.Distance(coin.transform.position, bodyCenterV3) <= magnetRadius)
                {
                    coin.SetCoinMove();
                }
            }
        }
    }

    /// <summary>
    /// After the trigger messages: a FlyModeP that took control starts fly mode and its lesson; one
    /// reached in fly mode ends it.
    /// </summary>
    void LateUpdate()
    {
        if (!isFlyModePEnter)
        {
            return;
        }
        isFlyModePEnter = false;
        if (curStateType == StateEnum.FlyMode)
        {
            curStateType = StateEnum.Run;
            Data.self.curGameMode = GameMode.Run;
        }
        else if (IsDisControl)
        {
            curStateType = StateEnum.FlyMode;
            Data.self.curGameMode = GameMode.Fly;
            UiMgr.Self.gamePanel.flyTeach.gameObject.SetActive(true);
        }
    }

    bool GetIsInRoom()
    {
        foreach (romArea room in CameraMgr.self.rooms)
        {
            if (myTF.position.z >= room.start.position.z && myTF.position.z <= room.end.position.z)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// One hit on every live enemy within reach in front; a hit that lands counts toward the combo,
    /// which starts again at 1 after a gap longer than comboTm.
    /// </summary>
    public void SetAttack()
    {
        attackT = attackInterval;
        if (IsDisControl || isDead)
        {
            return;
        }
        bool isHit = false;
        foreach (Collider coll in Physics.OverlapSphere(myTF.position, attackReach, Data.self.enemyLayerMask))
        {
            if ((coll.transform.position.z - myTF.position.z) * (isLookRight ? 1 : -1) >= 0)
            {
                coll.GetComponent<Enemy>().SetReceiveAttack(attackHurt, isLookRight ? Vector3.forward : Vector3.back);
                isHit = true;
            }
        }
        if (isHit)
        {
            Data.self.curComboNum = Tool.time - lastHitTm > comboTm ? 1 : Data.self.curComboNum + 1;
            if (Data.self.curComboNum > Data.self.curMaxComboNum)
            {
                Data.self.curMaxComboNum = Data.self.curComboNum;
            }
            lastHitTm = Tool.time;
            UiMgr.Self.gamePanel.taskShow.SetCheckDoubleHit();
        }
    }

    // 碰到尖刺或活着的敌人时受伤，护盾期间不受伤
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("DangerProp") || other.GetComponent<Enemy>() != null)
        {
            SetHurt();
        }
        isFlyModePEnter |= other.GetComponent<FlyModeP>() != null;
    }

    void SetHurt()
    {
        if (isShield || isDead)
        {
            return;
        }
        curHp -= maxHp * hurtMultiple;
        UiMgr.Self.gamePanel.taskShow.SetBeAttack();
        UiMgr.Self.gamePanel.taskShow.CheckHp();
        CameraMgr.self.shakeScreen();
    }

    public void SetAddCoin(int num)
    {
        Data.self.saveCoin += num;
        Data.self.curCoinGetNum += num;
    }

    public void SetHp(float hpMultiple)
    {
        curHp = maxHp * hpMultiple;
    }

    public void SetRecoverHp(float hpMultiple)
    {
        curHp += maxHp * hpMultiple;
        if (curHp > maxHp)
        {
            curHp = maxHp;
        }
    }

    public void SetRevive()
    {
        curHp = maxHp;
        isDead = false;
        curStateType = StateEnum.Run;
        IsDisControl = false;
    }

    public void SetShieldBuff()
    {
        shieldT = shieldTm;
    }

    public void SetChangeBody()
    {
        changeBodyT = changeBodyTm;
    }

    public void SetBumpState()
    {
        bumpT = bumpTm;
    }

    public void SetRollLoopState(bool isLoop)
    {
        isRollLoop = isLoop;
    }

    public void SetMagnetBuff()
    {
        magnetT = magnetTm;
    }

    /// <summary>
    /// Every enemy in range takes int.MaxValue damage, so each dies into a gold coin.
    /// </summary>
    public void SetConvertCoinBuff()
    {
        Collider[] collArr = Physics.OverlapSphere(bodyCenterV3, convertRadius, Data.self.enemyLayerMask);
        for (int i = 0; i < collArr.Length; i++)
        {
            collArr[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero);
        }
    }

    /// <summary>
    /// The entrance has ended. The start dialogue decides for itself whether this chapter has one,
    /// and when it closes it calls SetGameStartState.
    /// </summary>
    public void SetGameStartShowRobot()
    {
        UiMgr.Self.dialogue.setPlayerDialogue(UiMgr.DialogueEnum.StartDia);
    }

    public void SetGameStartState()
    {
        IsDisControl = false;
        curStateType = StateEnum.Run;
    }
}
