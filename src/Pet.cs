/*
 * Drives the companion that follows Player.self every frame and, in Fly mode, fires bursts of
 * bullets. The fly attack is a small state machine: the cooldown counts down, then a burst spawns
 * continueNum bullets continueTm apart, then the cooldown resets. SetSkill pauses the game, plays
 * an animation on unscaled time for 1.5 s, then restores the state and activates the skill object.
 * self points at the most recently awakened pet.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 宠物
/// </summary>
public class Pet : Biont
{
	public static Pet self;

	#region 属性
	public int id;
	public Skill skill;

    Animator animator;

	public Buff[] buffs;

	public FlyMode _flyMode;

	public PassiveSkill passiveSkill;
	float curPassiveSkillCdTime = 0;

	public AudioClip skillEffectAC;

	public float flyAttackCd;
	float curFlyAttackCd = 0;
	int FlyAttackNum;

	public Transform[] bodyTFs;

	Vector3 targetV3;

	public Transform bodyEffect;
	#endregion

	#region 方法
	void Awake()
	{
        self = this;

		myTF = transform;
        animator = GetComponentInChildren<Animator>();

		// The body stays hidden until SetShowBody(true) is called.
		SetShowBody(false);
	}
	// Use this for initialization
	void Start()
	{
		myTF.position = Player.self.myTF.position + new Vector3(1, 0.5f, -1);	
	}

	void Update()
	{
		SetFollowPlayer();
		if (Data.self.curGameMode == GameMode.Fly)
		{
			setFlySkill();
		}
	}

	float ContinueCreatFlyBulletTm = 0;
	bool isCreatNewFlyBullet = false;
	int creatFlyBulletNum;
	public void setFlySkill()
	{
		curFlyAttackCd -= Tool.deltaTime;

		// A burst starts only when none is running. The cooldown keeps falling during a burst and
		// is reset only when the burst ends.
		if (curFlyAttackCd <= 0 && !isCreatNewFlyBullet)
		{
			isCreatNewFlyBullet = true;
			creatFlyBulletNum = 0;
			ContinueCreatFlyBulletTm = Tool.time;
		}
		if (isCreatNewFlyBullet)
		{
			if (creatFlyBulletNum < _flyMode.continueNum)
			{
				// With continueTm 0.2, continueNum 3 and flyAttackCd 2, bullets spawn at 0.2, 0.4
				// and 0.6 s after the burst starts. The next frame reloads the 2 s cooldown.
				if (Tool.time >= ContinueCreatFlyBulletTm + _flyMode.continueTm)
				{
					// creatPoints needs at least continueNum entries, indexed by the bullet count.
					Data.self.objectPool.SetSpawn(_flyMode.bulletObj, Player.self.bodyCenterV3 + myTF.forward + _flyMode.creatPoints[creatFlyBulletNum], Quaternion.identity);
					creatFlyBulletNum++;
					ContinueCreatFlyBulletTm = Tool.time;
				}
			}
			else
			{
				curFlyAttackCd = flyAttackCd;
				isCreatNewFlyBullet = false;
			}
		}
	}

	public void SetFollowPlayer()
	{

		// The target sits beside the player on the side it faces, and the pet turns 0 or 180
		// degrees to match.
		if (Player.self.isLookRight)
		{
			targetV3=Player.self.bodyCenterV3 + new Vector3(1, 1.5f, -1);
			myTF.eulerAngles = Vector3.zero;
		}
		else
		{
			targetV3 =Player.self.bodyCenterV3 + new Vector3(1, 1.5f, 1);
			myTF.eulerAngles = new Vector3(0, 180, 0);
		}
		// t = deltaTime*15 moves about a quarter of the gap per frame at 60 fps. Vector3.Lerp
		// clamps t at 1, so it snaps when deltaTime exceeds 1/15 s.
		myTF.position = Vector3.Lerp(myTF.position, targetV3, Tool.deltaTime * 15);
	}

	public void SetSkill()
	{
		TimeScale.SetPause(true);
		UiMgr.Self.gamePanel.SetStopBtn(false);
		bodyEffect.gameObject.SetActive(true);
		// Unscaled time lets the trigger animation play while the game is paused. After 1.5 s the
		// callback undoes these changes, forces timeScale to 1 and activates the skill.
		animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.SetTrigger("0");
		Tool.SetCoroutine(this, () =>
		{
			TimeScale.SetPause(false);
			UnityEngine.Time.timeScale = 1;
			UiMgr.Self.gamePanel.SetStopBtn(true);
			bodyEffect.gameObject.SetActive(false);
			animator.updateMode = AnimatorUpdateMode.Normal;
			skill.gameObject.SetActive(true);
		}, 1.5f,true);
	}

	public void SetShowBody(bool isShow)
	{
		for (int i = 0; i < bodyTFs.Length; i++)
		{
			bodyTFs[i].gameObject.SetActive(isShow);
		}
	}
	#endregion

	#region 内部类
	/// <summary>
	/// 被动能力参数
	/// </summary>
	[Serializable]
	public class PassiveSkill
	{
		public enum Type
		{
			HurtMultiple,
			RecoverHp,
			CoinAttach,
			CritDamageMultiple,
			Revive,
		}

		public Type type;
		public float baseNum;
		public float addNumWithLevel;
	}

	/// <summary>
	/// Burst settings read by setFlySkill.
	/// </summary>
	[Serializable]
	public class FlyMode
	{
		public float continueTm;
		public int continueNum;
		public Vector3[] creatPoints;
		public GameObject bulletObj;
	}
	#endregion
}
