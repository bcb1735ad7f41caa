/*
 * Runs a timed panel where the countdown drains maskImage and the second text, and each press adds
 * to a tap counter. Every four taps reveal one of the seven levels objects, and the seventh calls
 * Relive. When the tap count equals deadGift[0].two, that press starts a purchase instead. Running
 * out of time, closing or buying hides this panel and shows deadTop.deadPanel. OnEnable resets all
 * counters, so each showing starts fresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;


public class DeadGift : MonoBehaviour {
	static System.Action gj;
    public Text Minute;
    public Text Second;
    public Image maskImage;
	int FixedTime;
    int Msecond;
    float LastTime;
	public GameObject close;
	int clickNum = 0;
    int curActiveLevel = 0;
    bool isPaying = false;
    public GameObject[] levels= new GameObject[7];
    public GameObject normal; 
    public GameObject down;
    public GameObject finger;//小手圈
    /// <summary>
    /// Product id passed to Payment.SetBuy and recorded in the ChargeLog after a successful
    /// purchase.
    /// </summary>
    int sdkId = 17;
    void Awake () {
		EventTriggerListener.Get (close).SetEventHandle(EnumTouchEventType.OnClick, Close);
	}

	void OnEnable () {
        isPaying = false;
        FixedTime =10;
        // Below 10, so the ShowTime here does not take a second off before one has passed.
        Msecond =9;
        clickNum = 0;
        curActiveLevel = 0;
        maskImage.fillAmount = 1;
        LastTime = Tool.unscaledTime;
        HideAllLevel();
        ShowTime();
        SetBtnShow(true);
        finger.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
		// Every 0.1 s of unscaled time, Msecond steps down from 9 to 0 and then wraps to 10, and
		// only the step to 10 takes a second off in ShowTime. So the first second lasts 10 ticks
		// (1.0 s) and each later one 11 ticks (about 1.1 s). Nothing ticks while isPaying is set.
		if (Tool.unscaledTime - LastTime >= 0.1f&&!isPaying) {
			Msecond =Msecond>=1?Msecond - 1:10;
            LastTime=Tool.unscaledTime;
            ShowTime();
        }
    }
    void HideAllLevel()
    {
        for(int i=0;i< levels.Length;i++)
        {
            levels[i].gameObject.SetActive(false);
        }
    }
	void Close(GameObject _listener,object _args,params object[] _params){
		this.gameObject.SetActive (false);
		UiMgr.Self.deadTop.deadPanel.gameObject.SetActive (true);
	}
    public void PointerDown()
    {
        clickNum++;
        finger.SetActive(false);
        // Zero or less turns the purchase tap off, so every press only counts toward levels.
        if (AldeniaManager.self.deadGift[0].two <= 0)
        {
            SetLevel();
        }
        else 
        {
            if (AldeniaManager.self.deadGift[0].two== clickNum)
            {
                // Freezes the countdown while the purchase runs; the failure callback clears it so
                // the timer resumes.
                isPaying = true;
                Payment.self.SetBuy(sdkId, () =>
                {
                    Data.self._savePlayers[0].saveWeapons[1].isHave = true;
                    Data.self.saveCoin += 1000;
                    Data.self.saveDiamond += 20;
                    Data.self.saveYiMao = true;
                    Data.self.SetSaveData();
                    this.gameObject.SetActive(false);
                    UiMgr.Self.deadTop.deadPanel.gameObject.SetActive(true);

                    ChargeLog log = new ChargeLog(sdkId, 0);
                    Loger.Logment.self.setCharge(log);

                }, () =>
                 {
                     isPaying = false;
                 });
            }
            else
            {
                SetLevel();
            }
        }
       
        
        SetBtnShow(false);
    }
    public void PointerUp()
    {
       
        
        SetBtnShow(true);
    }
    void SetBtnShow(bool isShowNormal)
    {
        normal.SetActive(isShowNormal);
        down.SetActive(!isShowNormal);
    }
    
    void SetLevel()
    {
        // Reveals one level per four unused taps: with curActiveLevel 2, clickNum 12 shows
        // levels[2]. The purchase tap skips SetLevel, but the >= lets the next press catch up.
        if (clickNum- curActiveLevel*4>= 4)
        {
            levels[curActiveLevel].gameObject.SetActive(true);
            curActiveLevel++;
            if (curActiveLevel == 7)
            {
                Relive();
            }
        }
    }
    
    void ShowTime()
    {
		if (Msecond==10) {
			FixedTime--;
		}

		if (FixedTime <= 0)
		{
            this.gameObject.SetActive(false);
            UiMgr.Self.deadTop.deadPanel.gameObject.SetActive(true);
        }

        // FixedTime 7 gives a fill of 0.7 and the text "00" and "07".
        maskImage.fillAmount = FixedTime/10f;
        Minute.text = "00";
        if (FixedTime%60 >= 10)
        {
            Second.text = (FixedTime % 60).ToString();
        }
        else
        {
            Second.text = "0" + (FixedTime % 60).ToString();
        }
    }    
    
    void Relive()
    {
		Data.self.SetPlayEffectAC (UiMgr.Self.uiBtnAudioClip [0]);
        Data.self.SetSaveData();
		// SetRevive is handed to Tool.SetCoroutine with argument 1, while the audio change and
		// hiding deadTop happen at once.
		Tool.SetCoroutine (UiMgr.Self, delegate {
			Player.self.SetRevive ();
		}, 1);
        Data.self.SetPlaySpeakAC(UiMgr.Self.deadTop.deadPanel.resurgenceClip);
        Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);
        UiMgr.Self.deadTop.gameObject.SetActive(false);

    }
}
