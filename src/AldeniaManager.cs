/*
 * Connects the game to the LAldenia platform service and holds configuration the server sends
 * back. Start asks for the package list, and getPacksListBack turns a JSON "param" object into
 * public feature flags and three gift order lists that other code reads. Reward payloads from CD
 * keys, market cooperation and user rewards arrive as JSON whose "data" items are
 * underscore-separated strings. Items whose first part is "1" go to the achievement panel, and the
 * panel is hidden once the loop ends. Java calls go through mJavaClass and are skipped when it is
 * null. Awake sets self and keeps the object alive across scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public class AldeniaManager : MonoBehaviour
{
	/// <summary>
	/// The flags below are overwritten by getPacksListBack; NonSerialized keeps Unity from storing
	/// them, so each starts at its initializer until a config reply is parsed.
	/// </summary>
	[NonSerialized]
	public bool IsCanPopUp = false;
	[NonSerialized]
	public bool IsPlayerGift = false;
	[NonSerialized]
	public bool IsRoleShowSgPanal = false;
	[NonSerialized]
	public bool IsShowPetBag = false;
	[NonSerialized]
	public bool IsShowWeaponBag = false;
	[NonSerialized]
	public bool IsLevelShowSgPanal = false;
	[NonSerialized]
	public bool IsShowInGame = false;
	[NonSerialized]
	public bool isShowSmallPriceBag = false;

	private AndroidJavaClass mJavaClass;

	/// <summary>
	/// Singleton reference set in Awake; other components reach this manager through it.
	/// </summary>
	public static AldeniaManager self;

	public int appId = 259;

	private string NickName;

	[NonSerialized]
	public bool IsSecondSure = true;

	// 支持的合作商渠道ID 
	private string[] ChannelIDs = new string[] { "1000000", "2000000", "0002160", "0001582" };

	/// <summary>
	/// Filled from the "ShowBtUI" config key, not a key named after the field, and starts true.
	/// </summary>
	[NonSerialized]
	public bool IsStringentPrice = true;

	/// <summary>
	/// Each gift list is replaced as a whole by GetOrders only when its config string is non-empty;
	/// otherwise the previous list, initially empty, stays.
	/// </summary>
	[NonSerialized]
	public List<Order> doubleGift = new List<Order>();

	[NonSerialized]
	public List<Order> deadGift = new List<Order>();
	[NonSerialized]
	public List<Order> showGifts = new List<Order>();

	private string channelId = string.Empty;

	/// <summary>
	/// getPacksListBack is the method that parses such a reply into the flags and gift lists.
	/// </summary>
	void Start()
	{
		getPacksList();
	}

    private string callBackStr;
	/// <summary>
	/// Setting self here, before any Start runs, lets other components use AldeniaManager.self in
	/// their own Start.
	/// </summary>
	void Awake()
	{
		self = this;
	    
		DontDestroyOnLoad(this.gameObject);
		self.Initialize();
	}



	public AndroidJavaClass getCls()
	{
		return mJavaClass;
	}

	public void Initialize()
	{
	}
	public void LoginQHSuccess()
	{
		UiMgr.Self.isLogin360 = true;
		UiMgr.Self.startPanel.HideBtn360();
	}
	public string getNickName()
	{
		return LAldenia.Instance.NickName;
	}
	public string getChannelID()
	{
		return LAldenia.Instance.chanelId;
	}

	/// <summary>
	/// Sets UiMgr.Self.isDianXin as a side effect, then checks for an exact match in ChannelIDs.
	/// For example, "0012160" contains "2160", so isDianXin becomes true, but the method returns
	/// false. An empty id returns false before isDianXin is touched.
	/// </summary>
	public bool JudgeChannel()
	{
		channelId = getChannelID();
		if (string.IsNullOrEmpty(channelId))
		{
			return false;
		}

        if (channelId == "0002160" || channelId.Contains("2160"))
        {
            UiMgr.Self.isDianXin = true;
        }
        else
        {
            UiMgr.Self.isDianXin = false;

        }
		for (int i = 0; i < ChannelIDs.Length; i++)
		{
			if (channelId == ChannelIDs[i])
			{
				return true;
			}
		}

        

		return false;
	}
	public string GetUserId()
	{
		return LAldenia.Instance.UID;
	}

	public void updateNickName(string nickName)
	{
		LAldenia.Instance.UpdateNickName(nickName, string.Empty, updateNameBack);
	}
	public void updateNameBack(bool result, string str)
	{
	}
	public void getCdKey(string cdkey)
	{
		LAldenia.Instance.GetCDKeyData(cdkey, getCdkeyBack);
	}
	/// <summary>
	/// Acts only when "status" is 1. Each "data" item is split on '_', so "1_5_100" passes
	/// ["1","5","100"] to addData and other kinds are ignored. hideAchieve runs after the loop even
	/// if no item was added.
	/// </summary>
	public void addUserItem(string value)
	{
		//市场合作
		JsonData jdata = JsonMapper.ToObject(value);
		int status = (int)jdata["status"];

		if (status == 1)
		{
			JsonData datas = jdata["data"];
			for (int i = 0; i < datas.Count; i++)
			{
				string str = datas[i].ToString();
				string[] datastr = str.Split('_');
				if (datastr[0] == "1")
				{
					addData(datastr);
				}
			}
			UiMgr.Self.achievePanel.hideAchieve();
		}
	}
	/// <summary>
	/// Rewards are granted only inside the callback handed to Payment.self.SetBuy. Here "data" is
	/// one comma-separated string, not a JSON array, so "1_5_100,1_6_20" yields two rewards. After
	/// granting, a ChargeLog with chargeId and 0 is recorded.
	/// </summary>
	public void discount(string value)
	{
		//市场合作
		JsonData jdata = JsonMapper.ToObject(value);
		int chargeId = (int)jdata["chargeId"];

		Payment.self.SetBuy(chargeId, () =>
		{
			string str = jdata["data"].ToString();
			string[] datas = str.Split(',');
			for (int i = 0; i < datas.Length; i++)
			{
				string[] datastr = datas[i].Split('_');
				if (datastr[0] == "1")
				{
					addData(datastr);
				}
			}
			UiMgr.Self.achievePanel.hideAchieve();
			var charge = new ChargeLog(chargeId, 0);

			Logment.self.setCharge(charge);
		}
		);
	}
    /// <summary>
    /// Success is decided by the result flag, not by "status". Items of kind "3" go to
    /// ShowChapterAchieve. backStr is parsed before result is checked, so it must be valid JSON on
    /// failure too. The CD key panel closes in both cases.
    /// </summary>
    public void getCdkeyBack(bool result, string backStr)
    {
        JsonData jdata = JsonMapper.ToObject(backStr);
        
        int status = (int)jdata["status"];
        
       

        if (result)
        {
            JsonData datas = jdata["data"];
            for (int i = 0; i < datas.Count; i++)
            {
                string str = datas[i].ToString();
                string[] datastr = str.Split('_');
                if (datastr[0] == "1")
                {
                    addData(datastr);
                }
                else if (datastr[0] == "3")
                {
                    UiMgr.Self.achievePanel.ShowChapterAchieve(datastr);
                }
            }
            UiMgr.Self.achievePanel.hideAchieve();
        }
        else
        {
            UiMgr.Self.tipPanel.SetTip("兑换失败");
        }
        UiMgr.Self.startPanel.CdKeyPanel.gameObject.SetActive(false);
    }

    void addData(string[] data)
    {
        UiMgr.Self.achievePanel.ShowKeyAchieve(data);
        
    }

    /// <summary>
    /// Four integers taken from one config entry; four is -1 when the entry has only three parts.
    /// </summary>
    public class Order
    {
        public int one;
        public int two;
        public int three;
        public int four;

        public Order()
        { }

        public Order(int one, int two, int three, int four)
        {
            this.one = one;
            this.two = two;
            this.three = three;
            this.four = four;
        }
    }
	/// <summary>
	/// 获取服务端加载连接
	/// </summary>
	public void getPacksList()
	{
		LAldenia.Instance.getPackageListData();
	}

	/// <summary>
	/// A null or empty reply returns and leaves every flag and list unchanged. Each flag is true
	/// only when its value's string form is exactly "1"; any other value sets it false.
	/// </summary>
	public void getPacksListBack(string backStr)
	{
		if (string.IsNullOrEmpty(backStr))
		{
			return;
		}

		JsonData jdata = JsonMapper.ToObject(backStr);
		JsonData param = jdata["param"];

		if (param["isCanPopUpnew"].ToString() == "1")
		{
			IsCanPopUp = true;
		}
		else
		{
			IsCanPopUp = false;
		}

		if (param["isSecondSurenew"].ToString() == "1")
		{
			IsSecondSure = true;
		}
		else
		{
			IsSecondSure = false;
		}

		if (param["isPlayerGiftnew"].ToString() == "1")
		{
			IsPlayerGift = true;
		}
		else
		{
			IsPlayerGift = false;
		}
		if (param["isRoleShowSgPanalnew"].ToString() == "1")
		{
			IsRoleShowSgPanal = true;
		}
		else
		{
			IsRoleShowSgPanal = false;
		}
		if (param["isShowPetBagnew"].ToString() == "1")
		{
			IsShowPetBag = true;
		}
		else
		{
			IsShowPetBag = false;
		}
		if (param["isShowWeaponBagnew"].ToString() == "1")
		{
			IsShowWeaponBag = true;
		}
		else
		{
			IsShowWeaponBag = false;
		}
		if (param["isLevelShowSgPanalnew"].ToString() == "1")
		{
			IsLevelShowSgPanal = true;
		}
		else
		{
			IsLevelShowSgPanal = false;
		}
		if (param["isShowInGamenew"].ToString() == "1")
		{
			IsShowInGame = true;
		}
		else
		{
			IsShowInGame = false;
		}
		if (param["ShowBtUI"].ToString() == "1")
		{
			IsStringentPrice = true;
		}
		else
		{
			IsStringentPrice = false;
		}
		if (param["isShowSmallPriceBag"].ToString() == "1")
		{
			isShowSmallPriceBag = true;
		}
		else
		{
			isShowSmallPriceBag = false;
		}

		// GetOrders parses the config string; an empty string keeps the current list.
		if (param["DoubleGiftBox"].ToString().Length > 0)
		{
			doubleGift = GetOrders(param["DoubleGiftBox"].ToString());
		}
		if (param["DeadGiftBox"].ToString().Length > 0)
		{
			deadGift = GetOrders(param["DeadGiftBox"].ToString());
		}

		if (param["ShowGiftsbox"].ToString().Length > 0)
		{
			showGifts = GetOrders(param["ShowGiftsbox"].ToString());
		}

	}

	/// <summary>
	/// Input like "1_2_3,4_5_6_7" gives two orders, the first with four = -1; entries with two parts
	/// or fewer are skipped.
	/// </summary>
	private List<Order> GetOrders(string jsonData)
	{
		List<Order> gift = new List<Order>();

		string[] datas = jsonData.Split(',');
		for (int index = 0; index < datas.Length; index++)
		{
			Order order = GetOneOrder(datas[index]);
			if (order != null)
			{
				gift.Add(order);
			}
		}
		return gift;
	}

	private Order GetOneOrder(string str)
	{
		string[] datas = str.Split('_');
		Order order = new Order();
		// A non-numeric part throws in int.Parse.
		if (datas.Length <= 2)
		{
			return null;
		}

		order.one = int.Parse(datas[0]);
		order.two = int.Parse(datas[1]);

		order.three = int.Parse(datas[2]);

		// Entries with five or more parts also get four = -1 and their extra parts are ignored, so
		// "1_2_3_4_5" gives (1,2,3,-1).
		if (datas.Length == 4)
		{
			order.four = int.Parse(datas[3]);
		}
		else
		{
			order.four = -1;
		}

		return order;
	}

	/// <summary>
	/// The second argument is the callback method name, passed as a string.
	/// </summary>
	public void getAddRank(string type)
	{
		if (mJavaClass != null)
			mJavaClass.CallStatic("getAddRankT", type, "getRankBack");
	}

	private void getRankBack(string str)
	{
	}
	public void setGameData(int score, int time, int distance, int deadRoadName, int otherScore, int baseScore)
	{
	}
	/// <summary>
	/// Sends the five values by separate static calls in this order.
	/// </summary>
	public void setActivityUI(int score, int dayCharge, int totalPrice, int level, string prop)
	{
		if (mJavaClass != null)
		{
			mJavaClass.CallStatic("setPlayerScore", score);
			mJavaClass.CallStatic("setPlayerDayCharge", dayCharge);
			mJavaClass.CallStatic("setPlayerTotalPrice", totalPrice);
			mJavaClass.CallStatic("setPlayerLevel", level);
			mJavaClass.CallStatic("setPlayerDropCount", prop);
		}
	}
	public void getAcyivityUI()
	{
		LAldenia.Instance.GetAdPage();
	}
	public void showActivityPanel(int uiPos)
	{
		if (mJavaClass != null)
		{
			mJavaClass.CallStatic("showInitAdByPositionT", uiPos);
		}
	}

	public void GetNeverReadMailNum()
	{

		UiMgr.Self.startPanel.mail.SetUnReadMailTip();
	}

	public void SetShowMail()
	{
		LAldenia.Instance.ShowMailDialog("normal");
	}

	/// <summary>
	/// -1 means there is no Java class, which keeps it apart from zero unread mail.
	/// </summary>
	public int GetUnReadMailNum()
	{
		if (mJavaClass != null)
		{
			return mJavaClass.CallStatic<int>("getNeverReadMailNum");
		}
		return -1;
	}
	/// <summary>
	/// When ShowActivityPage(false) returns false, IsHaveInternet decides which tip is shown.
	/// </summary>
	public void GetActivityPage()
	{
		if (!LAldenia.Instance.ShowActivityPage(false))
		{
			if (LAldenia.Instance.IsHaveInternet)
			{
				UiMgr.Self.tipPanel.SetTip("活动暂未开启，敬请期待");
			}
			else
			{
				UiMgr.Self.tipPanel.SetTip("数据异常，请检查你的网络");
			}
		}
		else
		{

		}
		return;
	}

	/// <summary>
	/// Same shape as addUserItem: requires status 1 and passes only kind "1" items to addData.
	/// </summary>
	public void giveUserReward(string value)
	{

		JsonData jsonData = JsonMapper.ToObject(value);
		int status = (int)jsonData["status"];
		if (status == 1)
		{
			JsonData datas = jsonData["data"];
			for (int i = 0; i < datas.Count; i++)
			{
				string str = datas[i].ToString();
				string[] datastr = str.Split('_');
				if (datastr[0] == "1")
				{
					addData(datastr);
				}
			}
			UiMgr.Self.achievePanel.hideAchieve();
		}

	}

	/// <summary>
	/// True when Payment.self.GetIsCU() is true or the channel id is exactly "2000000".
	/// </summary>
	public bool GetIsShowGongGao()
	{
		if (Payment.self.GetIsCU() || getChannelID().Equals("2000000"))
		{
			return true;
		}
		return false;
	}
}
