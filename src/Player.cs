using UnityEngine;

/// <summary>
/// 主角. It has no movement controls of its own: the scene moves its transform. It keeps the
/// state, hp and buffs that the other scripts read and set.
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

    public Vector3 bodyCenterV3, curMoveV3;
    public bool isLookRight = true, isCollideGround, isCollideWall, isOnRope, IsDisControl, isAutoAttack, isStartOwn;
    public bool isRollLoop;
    public StateEnum curStateType;

    // Time left of each timed state; the state is on while its time is above 0.
    private float shieldT, changeBodyT, bumpT, magnetT;
    private Vector3 lastPositionV3;
    private bool isDead;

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
