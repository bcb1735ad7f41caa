/*
 * Holds the single shared instance of the game's state: scene references, audio sources, per-run
 * counters and the saved progress, kept in obscured wrapper types. Awake creates the SavePlayer
 * slots, builds the layer masks and assigns the static self. SetLoadData then reads PlayerPrefs
 * into the save fields, and AddStrengthWithTm and the Build flags adjust the loaded values.
 * SetSaveData writes back under the same keys, so a key added to one method must be added to the
 * other with the same spelling. SetInitData resets the run counters before a game, the SetUse
 * methods spend only when enough is held, and Update keeps strength regenerating every frame.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Data : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so any read before this component's Awake has run sees null; this class
    /// also reads its own fields through it.
    /// </summary>
    public static Data self;

    public AudioSource bgAS, effectAS, speakAS;
    [NonSerialized]
    public Pool objectPool;
    public Pool uiPool;
    public UpdateGame updateGame;
    //存档列表
    [NonSerialized]
    public SavePlayer[] _savePlayers = new SavePlayer[4];
    /// <summary>
    /// Three counts, indexed by the type argument of SetUseWingDeb and stored as OrderWingDeb0 to
    /// OrderWingDeb2.
    /// </summary>
    [NonSerialized]
    public ObscuredInt[] saveOrderWingDebs = new ObscuredInt[3];
    /// <summary>
    /// One level per pet, indexed by savePetI; showPetTip treats a level above 0 and below that
    /// pet's upPetCost maxLevel as upgradable.
    /// </summary>
    [NonSerialized]
    public ObscuredInt[] savePetLevels = new ObscuredInt[5];
    /// <summary>
    /// One entry per chapter index; SetDeathLog reports the entry for curChapterI, and
    /// GetMaxUnlockChapterI never returns more than the last index, 29.
    /// </summary>
    [NonSerialized]
    public ObscuredInt[] saveMissions = new ObscuredInt[30];
    /// <summary>
    /// SetLoadData forces entry 0 to true whatever was stored, and Awake sets all of them true once
    /// savePassChapterI is 1 or more.
    /// </summary>
    [NonSerialized]
    public ObscuredBool[] saveIsSkills = new ObscuredBool[3];
    /// <summary>
    /// addSP uses a Temp_SP value as the index; its seven values match these seven entries.
    /// SetLoadData turns a stored 0 at index 3 into 1.
    /// </summary>
    [NonSerialized]
    public ObscuredInt[] saveSuiPian = new ObscuredInt[7];  //所有副本可收集该碎片总数，当前已收集数量， 当前碎片所属副本， 剩余宝箱总数， 已获得次数(用于星级奖励)， 击杀特殊怪方式， 击杀特殊怪个数
    /// <summary>
    /// Nine flags, stored as StarReward0 to StarReward8 with 1 for true.
    /// </summary>
    [NonSerialized]
    public ObscuredBool[] saveStarReward = new ObscuredBool[9];

	public Player[] players;
	public Pet [] pets;
    public GameObject GoldCoinObj, bottleObj, uiCritHurtNumObj, uiHurtNumObj, uiDebuffHurtNumObj;
	public AttackEndlessMgr attackEndlessMgr;
	/// <summary>
	/// Searched in order by getDebuffEffects, so when two entries share a biontType the first one
	/// wins.
	/// </summary>
	public BiontDebuffNum[] BiontDebuffNums;
	public HurtEffect[] HurtEffects;
	[NonSerialized]
	public List<Biont> curAttackModeEnemyBionts = new List<Biont>();
	[NonSerialized]
	public int playerLayer, curPetI, enemyLayer, sceneLayer;
	[NonSerialized]
	public LayerMask playerBullentLayerMask, enemyLayerMask, sceneLayerMask, playerLayerMask, triggerLayerMask;
	[NonSerialized]
	public int curAttackModeEnemyNum, curAttackModeBossEnemyNum, needShowBossNum;
	[NonSerialized]
	public bool isGameWin, isGameOver;
	[NonSerialized]
	public int curPlayerI;
	[NonSerialized]
	public bool isCurNew; //为真，则上一次游戏没有死角色
	[NonSerialized]
	public int curKillEnemyNum;
	[NonSerialized]
	public int curWaveI;
	[NonSerialized]
	public int curEnemyLevelI;
	[NonSerialized]
	public bool isBossChapter;
	[NonSerialized]
	public int curChapterI;
	public GameMode curGameMode;
	public ChapterMode curChapterMode;
	[NonSerialized]
	public int curComboNum, curMaxComboNum;
	/// <summary>
	/// SetInitData seeds curVipReviveNum from the VIP flags and the equipped pet; the other three
	/// start at zero each run and feed SetDeathLog.
	/// </summary>
	[NonSerialized]
	public int curVipReviveNum, curCoinGetNum, curReviveNum, curUseBeStrongNum;  //游戏结算时的数据
	public weaponPianQian[] PianQianWeapon; //武器碎片

    [NonSerialized]
    public ObscuredInt saveCoin, saveDiamond;
    [NonSerialized]
    public ObscuredInt savePetI; //-1表示当前主公没有装备宠物
    [NonSerialized]
    public ObscuredInt savePetFood;
    [NonSerialized]
    public ObscuredBool saveIsVip0, saveIsVip1, saveIsVip2, saveIsVip3;
    [NonSerialized]
    public ObscuredBool saveXiaoguoBag, saveXiangchengBag, savePetBag, saveSuperbigBag, saveWeaponBag, saveIsFirstBuyWeapon;
    [NonSerialized]
    public bool isVipReward;
    [NonSerialized]
    public ObscuredBool saveIsTeachWeaponSelect;
    [NonSerialized]
    public ObscuredInt saveGameTeachI;                   //新手引导进度
    [NonSerialized]
    public ObscuredBool saveIsTeachNormalAttack;
    [NonSerialized]
    public ObscuredBool saveIsFirstDead, saveIsTeachResurgence;
    [NonSerialized]
    public ObscuredBool saveIsFirstPassThreeCapter;
    [NonSerialized]
    public ObscuredBool saveIsPlayerUp;  //主公可以升级
    [NonSerialized]
    public ObscuredBool saveIsWeaponUnlock;  //解锁武器第一项属性
    [NonSerialized]
    public ObscuredInt saveBeStrongNum;
    [NonSerialized]
    public ObscuredBool saveIsMusic, saveIsLeftHand;
    [NonSerialized]
    public ObscuredInt saveEquipPetI; //宠物界面 -1为不装备， 0,1，2，3为相应宠物存档
    [NonSerialized]
    public ObscuredInt saveUpdateVersion;
    [NonSerialized]
    public ObscuredInt saveLastPayDayOfYear, saveDayPayRmbNum, saveAllPayRmbNum;
    [NonSerialized]
    public ObscuredInt savePassChapterI;
    [NonSerialized]
    public ObscuredBool saveIsShowNewChapter;
    [NonSerialized]
    public ObscuredInt savePayNum; //总充值次数

    //体力相关
    [NonSerialized]
    public ObscuredInt saveStrength;
    /// <summary>
    /// Whole seconds (DateTime ticks divided by 10,000,000) as text; AddStrengthWithTm parses it
    /// with long.Parse, so it must always hold digits only.
    /// </summary>
    [NonSerialized]
    public ObscuredString saveStrengthAddTm;
    [NonSerialized]
    public ObscuredInt saveGotAwardDay, saveGotVipAwardDay, saveGotAwardNum;  //记录玩家领取体力的日期与领取次数
    /// <summary>
    /// Set in the Inspector; AddStrengthWithTm divides the elapsed seconds by it to count
    /// regenerated points.
    /// </summary>
    public int strengthAddSeconds;  //恢复一点体力的秒数

    //版本更新相关
    public int minNeedUpdateChapterI;
    public int willUpdateVersion;
    [TextAreaAttribute]
    public string UpdateAddress;

	public AudioClip springAC;
    //新增装备小标志

    [NonSerialized]
    public ObscuredBool saveShowNewSpTip;
    [NonSerialized]
    public ObscuredBool saveFirstShowVip;  //免费领取vip
    [NonSerialized]
    public ObscuredBool saveBuyCzLib, saveBuyThLib, saveYiMao;   //是否购买了超值礼包，城外礼包，道具翻倍, 1毛钱礼包
    public enum GiftType { XSLB, THLB, CZLB, ZZVIP, SQTZ, XCWZLB, XGTHLB, CWLB, RWDLB, NONE }  //购买各种礼包方式

    /// <summary>
    /// Inspector switches; Awake reads isClearData before loading and isAllChapterPass after
    /// loading.
    /// </summary>
    public Build build;
    public BuildType buildType;
    /// <summary>
    /// The position of each value is its index into saveSuiPian when passed to addSP, so reordering
    /// the values moves the saved counts.
    /// </summary>
    public enum Temp_SP { XG, MT, CM, BL, XC, JJ, PT }

    [NonSerialized]
    public ObscuredInt bottleNum;

    /// <summary>
    /// One SavePlayer per player slot, four in all, created in Awake; its saveWeapons array starts
    /// with four null entries that SetLoadData fills.
    /// </summary>
    [Serializable]
    public class SavePlayer
    {
        public ObscuredInt level; //主公等级
        public ObscuredInt weaponI;
        public WeaponProperty[] saveWeapons = new WeaponProperty[4];
        public ObscuredBool isBuySkin;
        public ObscuredBool isHaveWing;

    }

    /// <summary>
    /// SetLoadData gives weaponLevel a default of 1 when nothing is stored; the other fields
    /// default to 0 or false.
    /// </summary>
    [Serializable]
    public class WeaponProperty
    {
        public ObscuredInt weaponLevel;
        public ObscuredInt weaponStageI; //阶数
        public ObscuredBool isHave, isTempUse;
    }

    [Serializable]
    public class weaponPianQian
    {
        public GameObject[] weapon;  //0为普通武器，1为碎片武器
    }

    /// <summary>
    /// The order matters here. The slots must exist before SetLoadData writes into them, the
    /// clear-data switch must run before loading so that the load sees only defaults, and
    /// AddStrengthWithTm needs the loaded stamp. The Build overrides are changed only in memory
    /// until SetSaveData runs.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            _savePlayers[i] = new SavePlayer();
        }
        self = this;
        // GameObject.Find returns null when no object has this name, and the GetComponent call
        // then throws.
        objectPool = GameObject.Find("ObjectPool").GetComponent<Pool>();
        playerLayer = LayerMask.NameToLayer("Player");
        enemyLayer = LayerMask.NameToLayer("Enemy");
        sceneLayer = LayerMask.NameToLayer("Scene");
        // The two bits are distinct, so adding them equals OR-ing them; if Enemy were layer 8 and
        // Scene layer 9, the mask would be 256 + 512 = 768.
        playerBullentLayerMask = (1 << enemyLayer) + (1 << sceneLayer);
        sceneLayerMask = 1 << sceneLayer;
        enemyLayerMask = 1 << enemyLayer;
        playerLayerMask = 1 << playerLayer;
        triggerLayerMask = 1 << LayerMask.NameToLayer("Trigger");
        if (build.isClearData)
        {
            // Wipes every PlayerPrefs key, so SetLoadData below falls back to its defaults, such
            // as 1000 coins, 20 strength and chapter -1.
            PlayerPrefs.DeleteAll();
            print("存档已删除");
        }
        SetLoadData();  //读取游戏数据
        AddStrengthWithTm();
        // Index 29 is the last entry of saveMissions, so this unlocks every chapter through
        // GetMaxUnlockChapterI.
        if (build.isAllChapterPass)
        {
            saveIsTeachWeaponSelect = true;
            saveIsFirstDead = true;
            savePassChapterI = 29;
        }
        // The tutorial flags are forced to done on every start once a chapter index of 1 or more
        // is passed, whatever the stored flags say.
        if (this.savePassChapterI >= 1)
        {
            saveGameTeachI = 2;  //新手引导进度设置为结束
            saveIsTeachNormalAttack = true;
            for (int i = 0; i < saveIsSkills.Length; i++)
            {
                saveIsSkills[i] = true;
            }
        }
    }

    /// <summary>
    /// Writes every save field to PlayerPrefs, storing bools as 1 or 0. Each key must match the one
    /// SetLoadData reads, letter for letter, because PlayerPrefs keys are case-sensitive.
    /// </summary>
    public void SetSaveData()
    {
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            // Keys are built by concatenation; player 2's third weapon slot level, for example, is
            // stored under "Player2SaveWeaponI2Level".
            PlayerPrefs.SetInt("Player" + i + "Level", _savePlayers[i].level);
            for (int j = 0; j < _savePlayers[i].saveWeapons.Length; j++)
            {
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "Level", _savePlayers[i].saveWeapons[j].weaponLevel);
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "StageI", _savePlayers[i].saveWeapons[j].weaponStageI);
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "IsHave", _savePlayers[i].saveWeapons[j].isHave ? 1 : 0);
                // This key starts with a lowercase "is", unlike its neighbours; SetLoadData reads
                // the same spelling.
                PlayerPrefs.SetInt("Player" + i + "SaveWeaponI" + j + "isTempUse", _savePlayers[i].saveWeapons[j].isTempUse ? 1 : 0);
            }
            PlayerPrefs.SetInt("Player" + i + "IsBuySkin", _savePlayers[i].isBuySkin ? 1 : 0);
            PlayerPrefs.SetInt("Player" + i + "IsHaveWing", _savePlayers[i].isHaveWing ? 1 : 0);
            PlayerPrefs.SetInt("Player" + i + "WeaponI", _savePlayers[i].weaponI);
        }
        PlayerPrefs.SetInt("Coin", saveCoin);
        PlayerPrefs.SetInt("Diamond", saveDiamond);
        for (int i = 0; i < savePetLevels.Length; i++)
        {
            PlayerPrefs.SetInt("PetLevels" + i, savePetLevels[i]);
        }
        PlayerPrefs.SetInt("IsVip0", saveIsVip0 ? 1 : 0);
        PlayerPrefs.SetInt("IsVip1", saveIsVip1 ? 1 : 0);
        PlayerPrefs.SetInt("IsVip2", saveIsVip2 ? 1 : 0);
        PlayerPrefs.SetInt("IsVip3", saveIsVip3 ? 1 : 0);
        PlayerPrefs.SetInt("saveXiaoguoBag", saveXiaoguoBag ? 1 : 0);
        PlayerPrefs.SetInt("saveXiangchengBag", saveXiangchengBag ? 1 : 0);
        PlayerPrefs.SetInt("savePetBag", savePetBag ? 1 : 0);
        PlayerPrefs.SetInt("saveSuperbigBag", saveSuperbigBag ? 1 : 0);
        PlayerPrefs.SetInt("saveWeaponBag", saveWeaponBag ? 1 : 0);
        PlayerPrefs.SetInt("saveIsFirstBuyWeapon", saveIsFirstBuyWeapon ? 1 : 0);
        for (int i = 0; i < saveMissions.Length; i++)
        {
            PlayerPrefs.SetInt("Missions" + i, saveMissions[i]);
        }
        PlayerPrefs.SetInt("GameTeachI", saveGameTeachI);
        PlayerPrefs.SetInt("saveIsTeachNormalAttack", saveIsTeachNormalAttack ? 1 : 0);
        PlayerPrefs.SetInt("saveIsFirstDead", saveIsFirstDead ? 1 : 0);
        PlayerPrefs.SetInt("saveIsTeachResurgence", saveIsTeachResurgence ? 1 : 0);
        PlayerPrefs.SetInt("saveIsFirstPassThreeCapter", saveIsFirstPassThreeCapter ? 1 : 0);
        PlayerPrefs.SetInt("saveIsPlayerUp", saveIsPlayerUp ? 1 : 0);
        PlayerPrefs.SetInt("saveIsWeaponUnlock", saveIsWeaponUnlock ? 1 : 0);
        // saveBeStrongNum is stored under the key "ShieldNum", which SetLoadData also reads.
        PlayerPrefs.SetInt("ShieldNum", saveBeStrongNum);
        PlayerPrefs.SetInt("IsMusic", saveIsMusic ? 1 : 0);
        PlayerPrefs.SetInt("IsLeftHand", saveIsLeftHand ? 1 : 0);
        PlayerPrefs.SetInt("EquipPetI", saveEquipPetI);
        PlayerPrefs.SetInt("saveIsTeachWeaponSelect", saveIsTeachWeaponSelect ? 1 : 0);
        for (int i = 0; i < saveIsSkills.Length; i++)
        {
            PlayerPrefs.SetInt("IsSkill" + i, saveIsSkills[i] ? 1 : 0);
        }
        PlayerPrefs.SetInt("UpdateVersion", saveUpdateVersion);
        PlayerPrefs.SetInt("LastPayDayOfYear", saveLastPayDayOfYear);
        PlayerPrefs.SetInt("DayPayRmbNum", saveDayPayRmbNum);
        PlayerPrefs.SetInt("AllPayRmbNum", saveAllPayRmbNum);
        PlayerPrefs.SetInt("PassChapterI", savePassChapterI);
        PlayerPrefs.SetInt("PetI", savePetI);
        PlayerPrefs.SetInt("PetFood", savePetFood);
        for (int i = 0; i < saveOrderWingDebs.Length; i++)
        {
            PlayerPrefs.SetInt("OrderWingDeb" + i, saveOrderWingDebs[i]);
        }
        PlayerPrefs.SetInt("IsShowNewChapter", saveIsShowNewChapter ? 1 : 0);
        PlayerPrefs.SetInt("PayNum", savePayNum);

        //体力相关
        PlayerPrefs.SetInt("saveStrength",saveStrength);
        // Stored as a string because the seconds count is about 6.3e10, well past the int range of
        // about 2.1e9 that SetInt takes.
        PlayerPrefs.SetString("saveStrengthAddTm", saveStrengthAddTm);
        PlayerPrefs.SetInt("saveGotAwardDay",saveGotAwardDay);
        PlayerPrefs.SetInt("saveGotAwardNum",saveGotAwardNum);
        PlayerPrefs.SetInt("saveGotVipAwardDay",saveGotVipAwardDay);

        for (int i = 0; i < saveSuiPian.Length; i++)
        {
            PlayerPrefs.SetInt("SuiPian" + i,saveSuiPian[i]);
        }
        for (int i = 0; i < saveStarReward.Length; i++)
        {
            PlayerPrefs.SetInt("StarReward" + i, saveStarReward[i] ? 1 : 0);
        }
        PlayerPrefs.SetInt("saveFirstShowVip", saveFirstShowVip ? 1 : 0);
        PlayerPrefs.SetInt("saveShowNewSpTip", saveShowNewSpTip ? 1 : 0);
        PlayerPrefs.SetInt("saveBuyCzLib", saveBuyCzLib ? 1 : 0);
        PlayerPrefs.SetInt("saveBuyThLib", saveBuyThLib ? 1 : 0);
        PlayerPrefs.SetInt("saveYiMao", saveYiMao ? 1 : 0);
        PlayerPrefs.SetInt("bottleNum", bottleNum);
    }

    /// <summary>
    /// 读取存档
    /// </summary>
    public void SetLoadData()
    {
        // Reads every save field back. A missing int key reads as 0 unless a default is given, and
        // each bool is true only when the stored value equals 1.
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            _savePlayers[i].level = PlayerPrefs.GetInt("Player" + i + "Level");
            for (int j = 0; j < _savePlayers[i].saveWeapons.Length; j++)
            {
                // The elements start as null, so they are created on the first load; later loads
                // overwrite the existing objects.
                if(_savePlayers[i].saveWeapons[j] == null)
                    _savePlayers[i].saveWeapons[j] = new WeaponProperty();
                _savePlayers[i].saveWeapons[j].weaponLevel = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "Level", 1);
                _savePlayers[i].saveWeapons[j].weaponStageI = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "StageI");
                _savePlayers[i].saveWeapons[j].isHave = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "IsHave") == 1 ? true : false;
                _savePlayers[i].saveWeapons[j].isTempUse = PlayerPrefs.GetInt("Player" + i + "SaveWeaponI" + j + "isTempUse") == 1 ? true : false;
            }
            _savePlayers[i].weaponI = PlayerPrefs.GetInt("Player" + i + "WeaponI");
            _savePlayers[i].isBuySkin = PlayerPrefs.GetInt("Player" + i + "IsBuySkin") == 1 ? true : false;
            _savePlayers[i].isHaveWing = PlayerPrefs.GetInt("Player" + i + "IsHaveWing") == 1 ? true : false;
        }
        // Only the first slot is raised to level 1 on a fresh save; the other slots stay at 0.
        if (_savePlayers[0].level == 0)
            _savePlayers[0].level = 1;
        saveCoin = PlayerPrefs.GetInt("Coin", 1000);
        saveDiamond = PlayerPrefs.GetInt("Diamond", 20);
        for (int i = 0; i < savePetLevels.Length; i++)
        {
            savePetLevels[i] = PlayerPrefs.GetInt("PetLevels" + i);
        }
        saveIsVip0 = PlayerPrefs.GetInt("IsVip0") == 1 ? true : false;
        saveIsVip1 = PlayerPrefs.GetInt("IsVip1") == 1 ? true : false;
        saveIsVip2 = PlayerPrefs.GetInt("IsVip2") == 1 ? true : false;
        saveIsVip3 = PlayerPrefs.GetInt("IsVip3") == 1 ? true : false;
        saveXiaoguoBag = PlayerPrefs.GetInt("saveXiaoguoBag") == 1 ? true : false;
        saveXiangchengBag = PlayerPrefs.GetInt("saveXiangchengBag") == 1 ? true : false;
        savePetBag = PlayerPrefs.GetInt("savePetBag") == 1 ? true : false;
        saveSuperbigBag = PlayerPrefs.GetInt("saveSuperbigBag") == 1 ? true : false;
        saveWeaponBag = PlayerPrefs.GetInt("saveWeaponBag") == 1 ? true : false;
        saveIsFirstBuyWeapon = PlayerPrefs.GetInt("saveIsFirstBuyWeapon") == 1 ? true : false;
        saveIsTeachWeaponSelect = PlayerPrefs.GetInt("saveIsTeachWeaponSelect", 0) == 1 ? true : false;
        for (int i = 0; i < saveMissions.Length; i++)
        {
            saveMissions[i] = PlayerPrefs.GetInt("Missions" + i);
        }
        saveGameTeachI = PlayerPrefs.GetInt("GameTeachI", -1);
        // A default of -1 is not 1, so these flags read as false on a fresh save, the same result
        // as a default of 0.
        saveIsTeachNormalAttack = PlayerPrefs.GetInt("saveIsTeachNormalAttack", -1) == 1 ? true : false;
        saveIsFirstDead = PlayerPrefs.GetInt("saveIsFirstDead", -1) == 1 ? true : false;
        saveIsTeachResurgence = PlayerPrefs.GetInt("saveIsTeachResurgence", -1) == 1 ? true : false;
        saveIsFirstPassThreeCapter = PlayerPrefs.GetInt("saveIsFirstPassThreeCapter", -1) == 1 ? true : false;
        saveIsPlayerUp = PlayerPrefs.GetInt("saveIsPlayerUp", -1) == 1 ? true : false;
        saveIsWeaponUnlock = PlayerPrefs.GetInt("saveIsWeaponUnlock", -1) == 1 ? true : false;
        saveBeStrongNum = PlayerPrefs.GetInt("ShieldNum");
        saveIsMusic = PlayerPrefs.GetInt("IsMusic", 1) == 1 ? true : false;
        saveIsLeftHand = PlayerPrefs.GetInt("IsLeftHand") == 1 ? true : false;
        saveEquipPetI = PlayerPrefs.GetInt("EquipPetI", -1);
        for (int i = 0; i < saveIsSkills.Length; i++)
        {
            saveIsSkills[i] = PlayerPrefs.GetInt("IsSkill" + i) == 1 ? true : false;
        }
        // The first skill is always available, whatever was stored.
        saveIsSkills[0] = true;
        saveUpdateVersion = PlayerPrefs.GetInt("UpdateVersion");
        saveLastPayDayOfYear = PlayerPrefs.GetInt("LastPayDayOfYear");
        saveDayPayRmbNum = PlayerPrefs.GetInt("DayPayRmbNum");
        saveAllPayRmbNum = PlayerPrefs.GetInt("AllPayRmbNum");
        savePassChapterI = PlayerPrefs.GetInt("PassChapterI", -1);
        savePetI = PlayerPrefs.GetInt("PetI", -1);
        savePetFood = PlayerPrefs.GetInt("PetFood");
        for (int i = 0; i < saveOrderWingDebs.Length; i++)
        {
            saveOrderWingDebs[i] = PlayerPrefs.GetInt("OrderWingDeb" + i);
        }
        saveIsShowNewChapter = PlayerPrefs.GetInt("IsShowNewChapter") == 1 ? true : false;
        savePayNum = PlayerPrefs.GetInt("PayNum");

        //体力相关 
        saveStrength = PlayerPrefs.GetInt("saveStrength", 20);
        // On a fresh save the regeneration clock starts now, so no strength is credited for time
        // before the first launch.
        saveStrengthAddTm = PlayerPrefs.GetString("saveStrengthAddTm", (DateTime.Now.Ticks / 10000000L).ToString());
        // The award days default to today's day of the year, not 0, on a fresh save.
        saveGotAwardDay = PlayerPrefs.GetInt("saveGotAwardDay", DateTime.Now.DayOfYear);
        saveGotAwardNum = PlayerPrefs.GetInt("saveGotAwardNum");
        saveGotVipAwardDay = PlayerPrefs.GetInt("saveGotVipAwardDay",DateTime.Now.DayOfYear);
        for (int i = 0; i < saveSuiPian.Length; i++)
        {
            saveSuiPian[i] = PlayerPrefs.GetInt("SuiPian" + i);
        }
        if (saveSuiPian[3] == 0)
            saveSuiPian[3] = 1;  //故事模式
        for (int i = 0; i < saveStarReward.Length; i++)
        {
            saveStarReward[i] = PlayerPrefs.GetInt("StarReward" + i) == 1 ? true : false;
        }
        saveFirstShowVip = PlayerPrefs.GetInt("saveFirstShowVip") == 1 ? true : false;
        saveShowNewSpTip = PlayerPrefs.GetInt("saveShowNewSpTip") == 1 ? true : false;
        saveBuyCzLib = PlayerPrefs.GetInt("saveBuyCzLib") == 1 ? true : false;
        saveBuyThLib = PlayerPrefs.GetInt("saveBuyThLib") == 1 ? true : false;
        saveYiMao = PlayerPrefs.GetInt("saveYiMao") == 1 ? true : false;
        bottleNum = PlayerPrefs.GetInt("bottleNum", 0);
    }

    /// <summary>
    /// 进入游戏初始化游戏相关数据
    /// </summary>
    public void SetInitData()
    {
        // Resets the per-run counters and state before a game starts; saved progress is left
        // untouched.
        isGameOver = false;
        isGameWin = false;
        curAttackModeEnemyBionts.Clear();
        curAttackModeEnemyNum = 0;
        curAttackModeBossEnemyNum = 0;
        curMaxComboNum = 0;
        curComboNum = 0;
        curKillEnemyNum = 0;
        curWaveI = 0;
        curCoinGetNum = 0;
        curReviveNum = 0;
        curUseBeStrongNum = 0;
        curVipReviveNum = 0;
        if (saveIsVip2 || saveIsVip3)
        {
            curVipReviveNum += 1;
        }
        // The savePetI check comes first and short-circuits, so pets is never indexed with -1.
        if (savePetI >= 0 && (pets[savePetI].passiveSkill.type == Pet.PassiveSkill.Type.Revive))
        {
            // baseNum plus addNumWithLevel times the pet level, truncated: with base 1, 0.5 per
            // level and level 3 this gives (int)2.5 = 2 revives, or 3 with VIP2 or VIP3.
            curVipReviveNum += (int)(pets[savePetI].passiveSkill.baseNum + pets[savePetI].passiveSkill.addNumWithLevel * savePetLevels[self.savePetI]);
        }
    }

    public void SetPlayEffectAC(AudioClip audioClip)
    {
        // PlayOneShot layers clips on the same source, so overlapping effects do not cut each
        // other off.
        effectAS.PlayOneShot(audioClip);
    }

    public void SetPlayEffectAC(AudioClip audioClip, float volume)
    {
        effectAS.PlayOneShot(audioClip, volume);
    }

    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        // Replacing the clip and calling Play stops any line already being spoken.
        speakAS.clip = audioClip;
        speakAS.Play();
    }

    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
        // Only lowers the volume; when music is on, this method does not change the volume, so it
        // stays as SetBgAudioVolume last set it.
        if (!self.saveIsMusic)
            bgAS.volume = 0;
    }

    public void SetPlayBgAC(bool isPlay)
    {
        if (isPlay)
            bgAS.Play();
        else
            bgAS.Stop();
    }

    public void SetBgAudioVolume(float volume)
    {
        bgAS.volume = volume;
    }

    public void SetSpeakAudioVolume(float volume)
    {
        speakAS.volume = volume;
    }

    public void SetEffectAudioVolume(float volume)
    {
        effectAS.volume = volume;
    }

    /// <summary>
    /// Spends coins only when enough are held and returns false with nothing changed otherwise; the
    /// new balance is saved only when SetSaveData runs.
    /// </summary>
    public bool SetUseCoin(int num)
    {
        if (saveCoin >= num)
        {
            this.saveCoin -= num;
            return true;
        }
        return false;
    }

    public bool SetUseDiamond(int num)
    {
        if (this.saveDiamond >= num)
        {
            this.saveDiamond -= num;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns 0 and deducts both on success. Coins are checked first, so it returns 1 when coins
    /// are short even if strength is short too, and 2 when only strength is short. With 100 coins
    /// and 5 strength, a cost of 10 coins and 6 strength returns 2 and changes nothing.
    /// </summary>
    public int SetUseStrength(int CoinNum, int StrengthNum)
    {
        if (this.saveStrength >= StrengthNum && saveCoin >= CoinNum)
        {
            this.saveStrength -= StrengthNum;
            this.saveCoin -= CoinNum;
            return 0;
        }
        else if (saveCoin < CoinNum)
            {
                return 1;
            }
            else if (this.saveStrength < StrengthNum)
            {
                return 2;
            }
            return 2;
    }

    void Update()
    {
        // Runs every frame, so strength regenerates while the game is open and the strength keys
        // are rewritten each frame.
        AddStrengthWithTm();
    }

    /// <summary>
    /// Under the cap of the strength push (40 with saveIsVip3, else 20) a point comes back for each whole
    /// strengthAddSeconds since saveStrengthAddTm, and the stamp moves on by the points given; at the cap the stamp
    /// follows the clock, so the wait starts when strength is spent. Both are kept in PlayerPrefs at once.
    /// </summary>
    void AddStrengthWithTm()
    {
        // Both values are whole seconds, which keeps the subtraction below in seconds.
        long now = DateTime.Now.Ticks / 10000000L, stamp = long.Parse(saveStrengthAddTm);
        int max = saveIsVip3 ? 40 : 20;
        if (saveStrength >= max)
        {
            // At or above the cap the stamp is held at now, so no time is banked; strength above
            // the cap is left as it is.
            stamp = now;
        }
        else if (now - stamp >= strengthAddSeconds)
        {
            // With 300 seconds per point, 10 strength, a cap of 20 and 1000 seconds elapsed: 1000
            // / 300 = 3 points, strength becomes 13, and the stamp moves 900 seconds so the
            // remaining 100 seconds count toward the next point.
            long points = Math.Min((now - stamp) / strengthAddSeconds, max - saveStrength);
            saveStrength += (int)points;
            stamp += points * strengthAddSeconds;
        }
        saveStrengthAddTm = stamp.ToString();
        PlayerPrefs.SetInt("saveStrength", saveStrength);
        PlayerPrefs.SetString("saveStrengthAddTm", saveStrengthAddTm);
    }

    /// <summary>
    /// Uses the same return codes as SetUseStrength: 0 on success, 1 when coins are short (checked
    /// first), and 2 when only pet food is short; on failure nothing is deducted.
    /// </summary>
    public int SetUsePetFood(int CoinNum, int PetFoodNum)
    {
        if (this.savePetFood >= PetFoodNum && saveCoin >= CoinNum)
        {
            this.savePetFood -= PetFoodNum;
            this.saveCoin -= CoinNum;
            return 0;
        }
        else if (saveCoin < CoinNum)
        {
            return 1;
        }
        else if (this.savePetFood < PetFoodNum)
        {
            return 2;
        }
        return 2;
    }

    /// <summary>
    /// 使用成长羽毛包
    /// </summary>
    /// <param name="CoinNum"></param>
    /// <param name="FeatherNum"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public int SetUseWingDeb(int CoinNum, int FeatherNum,int type)
    {
        // type indexes saveOrderWingDebs, so it must be 0, 1 or 2; the return codes match
        // SetUseStrength.
        if (this.saveOrderWingDebs[type] >= FeatherNum && saveCoin >= CoinNum)
        {
            this.saveOrderWingDebs[type] -= FeatherNum;
            this.saveCoin -= CoinNum;
            return 0;
        }
        else if (saveCoin < CoinNum)
        {
            return 1;
        }
        else if (this.saveOrderWingDebs[type] < FeatherNum)
        {
            return 2;
        }
        return 2;
    }

    //游戏结束时，记录相关的数据日志
    public void SetDeathLog()
    {
        // Gathers the end-of-run record from this class, Player, UiMgr, ChapterMgr and ReadData,
        // and hands it to Logment; the score field carries the player's current HP.
        DeathLog deathLog = new DeathLog();
        deathLog.score = Player.self.curHp;
        deathLog.distance = (int)UiMgr.Self.gamePanel.GetPlayerRunDistance();
        // Chapters are reported 1-based, so chapter index 0 is logged as 1.
        deathLog.capterLevel = this.curChapterI + 1;
        deathLog.reviveCnt = this.curReviveNum;
        deathLog.itemConsume = "3_" + this.curUseBeStrongNum;
        deathLog.diamond = this.saveDiamond;
        deathLog.result = this.isGameWin ? 1 : 0;
        deathLog.itemHave = "3_" + this.saveBeStrongNum;
        deathLog.achieveStar = this.saveMissions[this.curChapterI];
        deathLog.coinGet = this.curCoinGetNum;
        deathLog.capterTime = (int)Time.timeSinceLevelLoad;
        deathLog.hard = ChapterMgr.self.mainChapters[curChapterI].enemyLevelI;
        // The parts are joined by underscores: player item id, player level, pet item id, pet
        // level, weapon item id and weapon level, then the fixed "_0_0_1". The pet parts are 0
        // when no pet is equipped.
        deathLog.heroProperty = UiMgr.Self.roleSelectPanel.PlayerItemId[curPlayerI] + "_" + this._savePlayers[curPlayerI].level + "_" + (savePetI < 0 ? 0 : ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[savePetI]].ItemId) + "_" + (savePetI < 0 ? 0 : this.savePetLevels[this.savePetI]) + "_" + UiMgr.Self.weaponSelectPanel.weaponItemIds[curPlayerI].ItemId[self._savePlayers[curPlayerI].weaponI] + "_" + this._savePlayers[curPlayerI].saveWeapons[this._savePlayers[curPlayerI].weaponI].weaponLevel+"_0_0_1";
        Logment.self.setDeathLog(deathLog);
    }

    //消费点记录
    public void SetConsumeLog()
    {
        // Every field is set to zero or an empty string, so each call sends the same record.
        ConsumeLog consumeLog = new ConsumeLog();
        consumeLog.itemID = 0;
        consumeLog.capterLevel = 0;
        consumeLog.ConsumeCardNum = 0;
        consumeLog.consumeDiamond = 0;
        consumeLog.consumeItem = string.Empty;
        consumeLog.uiPos = 0;
        Logment.self.setConsumeLog(consumeLog);
    }

    //积分点记录
    public void SetChargeLog()
    {
        // Like SetConsumeLog, it fills every field with zero or an empty string before sending.
        ChargeLog chargeLog = new ChargeLog();
        chargeLog.chargeCnt = 0;
        chargeLog.sdkId = 0;
        chargeLog.capterLevel = 0;
        chargeLog.consumeItem = string.Empty;
        chargeLog.uiPos = 0;
        Logment.self.setCharge(chargeLog);
    }

    //解锁当前解锁中的最大副本级别
    public int GetMaxUnlockChapterI()
    {
        // One past the last passed chapter, capped at the last mission index: -1 gives 0, 10 gives
        // 11, and 29 gives 29 because 30 is not below the length of 30.
        return (self.savePassChapterI + 1) < self.saveMissions.Length ? (self.savePassChapterI + 1) : self.saveMissions.Length - 1;
    }

    /// <summary>
    /// Uses the first buff of the given type: numBase plus numAddWithLevel times level, so base 5,
    /// 2 per level and level 3 give 11. Returns 0 when no buff has the type.
    /// </summary>
    public float GetBuffTotalNum(Buff[] buffs, Buff.Type type, int level)
    {
        for (int i = 0; i < buffs.Length; i++)
        {
            if (buffs[i].type == type)
            {
                return buffs[i].numBase + buffs[i].numAddWithLevel * level;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the per-level increase of the first buff with the given type, or 0 when none has it.
    /// </summary>
    public float GetBuffNumAddWithLevel(Buff[] buffs, Buff.Type type)
    {
        for (int i = 0; i < buffs.Length; i++)
        {
            if (buffs[i].type == type)
            {
                return buffs[i].numAddWithLevel;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns null when no entry has the given biontType, so callers must check before using the
    /// result.
    /// </summary>
    public DebuffEffect[] getDebuffEffects(BiontType biontType)
    {
        for (int i = 0; i < self.BiontDebuffNums.Length; i++)
        {
            if (biontType == self.BiontDebuffNums[i].biontType)
            {
                return self.BiontDebuffNums[i].DebuffEffects;
            }
        }
        return null;
    }

    /// <summary>
    /// 增加碎片
    /// </summary>
    /// <param name="type"></param>
    public void addSP(Temp_SP type)
    {
        // Adds one to the count for that Temp_SP and raises the new-piece tip flag; neither is
        // written to PlayerPrefs until SetSaveData runs.
        saveSuiPian[(int)type] += 1;
        saveShowNewSpTip = true;
    }

    /// <summary>
    /// 显示宠物可升级提示
    /// </summary>
    /// <param name="pet_tipTF"></param>
    public void showPetTip(Transform pet_tipTF)
    {
        // The tip is shown when at least one pet has a level above 0 and below its upPetCost
        // maxLevel.
        bool isTrue = false;
        for (int i = 0; i < self.savePetLevels.Length; i++)
        {
            if (self.savePetLevels[i] > 0 && self.savePetLevels[i] < UiMgr.Self.upPetCost[i].maxLevel)
            {
                isTrue = true;
                break;
            }
        }
        if (isTrue)
            pet_tipTF.gameObject.SetActive(true);
        else
            pet_tipTF.gameObject.SetActive(false);
    }

    //游戏停止时的延时
    public IEnumerator GameDelayTime(float delaytime)
    {
        //游戏暂停状况
        if (Time.timeScale == 0)
        {
            // WaitForSeconds counts scaled time, which stops at a timeScale of 0, so a paused game
            // polls unscaled real time instead. The check happens once, so a change of timeScale
            // during the wait keeps the path already chosen.
            float starttime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }

    /// <summary>
    /// Inspector switches read by Awake: one wipes PlayerPrefs before the load, and one marks every
    /// chapter as passed.
    /// </summary>
    [Serializable]
    public class Build
    {
        public bool isClearData;
        public bool isAllChapterPass;
        public bool isDirectStart;
        public bool isWWW;
    }
}
