/*
 * Persistent singleton that holds each chapter's settings and loads chapters into play. Awake
 * keeps the object across scene loads and checks the chapter setup. Start handles a direct start
 * into chapter 0. SetLoadMainChapter and SetLoadAttackEndlessChapter first write the chosen
 * chapter into Data.self, then run a coroutine that shows the load panel, loads the scene, resets
 * the data and spawns objects. The mission and task queries read Data.self.curChapterI, so they
 * only give correct results after a chapter has been set.
 */
using DG.Tweening;
using KV;
using System;
using System.Collections;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChapterMgr : MonoBehaviour {
	public UnityEngine.Object[] objs;
	/// <summary>
	/// Assigned in Awake; a later instance would overwrite it.
	/// </summary>
	public static ChapterMgr self;
	public Chapter[] mainChapters = new Chapter[1];
	[NonSerialized]
	public int maxEnemyNum = 20;

	public enum ChapterType {
		Normal,
		KillAssignNumEnemy,
		KillAssignWave,
		LimitTime
	}
	public enum TaskType {
		Null,
		Blood,
		LimitTime,
		NoDeaths,
		BeAttackTimes,
		DoubleHit
	}

	[Serializable]
	public class Chapter {
		public string sceneName;
		public int enemyLevelI;
		public bool isBoss;
		public AudioClip gameBgAudioClip;

		public int needCoin;
		public int sweepDiamond;
		public int needPowerNum;

		public WinGain[] winGains;
		public GameObject BG;

		public ChapterType chapterType;
		[VisibilityWithEnum("chapterType", true, (int)ChapterType.KillAssignNumEnemy)]
		public int assignNum;
		[VisibilityWithEnum("chapterType", true, (int)ChapterType.KillAssignWave)]
		public int assignWave;
		[VisibilityWithEnum("chapterType", true, (int)ChapterType.LimitTime)]
		public float limitTime;

		[VisibilityWithBool("isBoss", true)]
		public AudioClip bossLockClip;

		public bool isJullyStart;

		/// <summary>
		/// Indexed by mission number and compared with the player's current/max HP ratio in
		/// GetIsMissionPass; for example, 0.5 passes at half HP or more.
		/// </summary>
		public float[] missionWithHpMultiples = new float[3];
		public Task[] tasks = new Task[2];

		public enum ThingType {
			Coin,
			Diamond,
			PetFood
		}

		[Serializable]
		public class WinGain {
			public ThingType thingType;
			public int minNum;
			public int maxNum;
			public bool isFirstAchive;
			public float achiveMultiple;
		}
	}
	[Serializable]
	public class Task {
		public TaskType taskType;
		[VisibilityWithEnum("taskType", true, (int)TaskType.Blood)]
		public int leastHp;
		[VisibilityWithEnum("taskType", true, (int)TaskType.LimitTime)]
		public float limitTime;
		[VisibilityWithEnum("taskType", true, (int)TaskType.BeAttackTimes)]
		public int beAttackTimes;
		[VisibilityWithEnum("taskType", true, (int)TaskType.DoubleHit)]
		public int doubleHitTimes;
	}

	void Awake () {
		self = this;
		DontDestroyOnLoad(gameObject);
		// Reads tasks[0] of every chapter, so each chapter needs at least one task or this throws.
		CheckTask();
	}

	void Start () {
		// Direct start only: resets the run counters and applies chapter 0 settings here.
		if (Data.self.build.isDirectStart) {
			Data.self.curKillEnemyNum = 0;
			Data.self.curWaveI = 0;
			Data.self.curAttackModeEnemyNum = 0;
			Data.self.curAttackModeBossEnemyNum = 0;
			Data.self.curVipReviveNum = 0;
			// Either VIP flag grants exactly one revive, even if both are set.
			if (Data.self.saveIsVip2 || Data.self.saveIsVip3) {
				Data.self.curVipReviveNum++;
			}
			if (Data.self.savePetI >= 0) {
				Pet curPet = Data.self.pets[Data.self.savePetI];
				if (curPet.passiveSkill.type == Pet.PassiveSkill.Type.Revive) {
					// Extra revives equal baseNum + addNumWithLevel × pet level, truncated by the
					// int cast; for example, 1 + 0.5 × 3 = 2.5 gives 2.
					Data.self.curVipReviveNum += (int)(curPet.passiveSkill.baseNum + curPet.passiveSkill.addNumWithLevel * Data.self.savePetLevels[Data.self.savePetI]);
				}
			}
			Data.self.curChapterI = 0;
			Data.self.curEnemyLevelI = mainChapters[0].enemyLevelI;
			Data.self.isBossChapter = mainChapters[0].isBoss;
			// The player is spawned and the game panel shown only in Main mode.
			if (Data.self.curChapterMode == ChapterMode.Main) {
				Instantiate(Data.self.players[Data.self.curPlayerI].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity);
				UiMgr.Self.startPanel.gameObject.SetActive(false);
				UiMgr.Self.gamePanel.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Chapter state is set before the coroutine starts, because the coroutine reads curChapterI.
	/// The Coroutine is returned so callers can yield on it.
	/// </summary>
	public Coroutine SetLoadMainChapter ( int chapterI) {
		Data.self.curChapterI = chapterI;
		Data.self.curEnemyLevelI = mainChapters[chapterI].enemyLevelI;
		Data.self.isBossChapter = mainChapters[chapterI].isBoss;
		UiMgr.Self.gameBgAudioClip = mainChapters[chapterI].gameBgAudioClip;

		return StartCoroutine(StartLoadMainChapterScene());
	}
	IEnumerator StartLoadMainChapterScene() {
		UiMgr.Self.loadPanel.gameObject.SetActive(true);
		GC.Collect();

		// In WWW builds, chapters from minNeedUpdateChapterI upward first wait for the download or
		// cache keyed by willUpdateVersion.
		if (Data.self.build.isWWW && Data.self.curChapterI >= Data.self.minNeedUpdateChapterI) {
			WWW www = WWW.LoadFromCacheOrDownload(Data.self.UpdateAddress, Data.self.willUpdateVersion);
			yield return www;
		}
		Coroutine LoadCoroutine = StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene(mainChapters[Data.self.curChapterI].sceneName));
		yield return LoadCoroutine;

		// Runs only after the scene has finished loading, so the data is reset before the player
		// spawns.
		Data.self.SetInitData();
		Data.self.curGameMode = GameMode.Run;

		Instantiate(Data.self.players[Data.self.curPlayerI].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity);
		// The background is placed at (1000, 1000, 1000), far from the start point.
		Instantiate(mainChapters[Data.self.curChapterI].BG, Vector3.one * 1000f, Quaternion.identity);

		// Without a saved pet, entering chapter index 1 before passing it lends the last pet and
		// writes its max upgrade level into savePetLevels.
		if (Data.self.savePetI < 0 && Data.self.curChapterI == 1 && Data.self.savePassChapterI < 1) {
			Data.self.curPetI = Data.self.pets.Length - 1;
			Data.self.savePetLevels[Data.self.curPetI] = UiMgr.Self.upPetCost[Data.self.curPetI].maxLevel;
		} else {
			Data.self.curPetI = Data.self.savePetI;
		}
		// A negative pet index means no pet is spawned.
		if (Data.self.curPetI >= 0) {
			Instantiate(Data.self.pets[Data.self.curPetI].gameObject).GetComponent<Pet>().SetShowBody(true);
		}
		
		TimeScale.SetTimeNormal();
	}

	/// <summary>
	/// Endless mode always uses chapter index 0 and the fixed "AttackEndless" scene, and leaves the
	/// enemy level and boss flag unchanged.
	/// </summary>
	public Coroutine SetLoadAttackEndlessChapter () {
		Data.self.curChapterI = 0;

		return StartCoroutine(StartLoadAttackEndlessChapterScene());
	}
	IEnumerator StartLoadAttackEndlessChapterScene() {
		UiMgr.Self.loadPanel.gameObject.SetActive(true);
		GC.Collect();

		Coroutine LoadCoroutine = StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene("AttackEndless"));
		yield return LoadCoroutine;

		Data.self.SetInitData();
		Data.self.curGameMode = GameMode.Attack;
	}

	public bool GetIsMissionPass(int missionI) {
		// missionI must be within missionWithHpMultiples, which has 3 entries by default.
		if (Player.self.curHp / Player.self.maxHp >= mainChapters[Data.self.curChapterI].missionWithHpMultiples[missionI]) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the index of the first task of that type in the current chapter, or -1 if none.
	/// </summary>
	public int GetIsHaveAssignTypeTask(TaskType taskType) {
		for (int i = 0; i < mainChapters[Data.self.curChapterI].tasks.Length; i++) {
			if (mainChapters[Data.self.curChapterI].tasks[i].taskType == taskType) {
				return i;
			}
		}
		return -1;
	}
	void CheckTask() {
		for (int i = 0; i < mainChapters.Length; i++) {
			if (mainChapters[i].tasks[0].taskType == TaskType.LimitTime) {
				Debug.LogError("关卡" + (i + 1) + "任务设置错误，第一个任务不能是限时任务！");
			}
		}
	}
}
