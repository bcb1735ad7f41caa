/*
 * Coin pickup that moves toward the player and is collected on contact. CoinExplode scatters the
 * coin along z and up, then starts a delay; once WaitForMoveTm has passed, Update homes it toward
 * the player. Touching the player layer adds 1 coin for silver or 3 for gold and deactivates the
 * coin.
 */
using DG.Tweening;
using UnityEngine;
using UI;

public class Coin : MonoBehaviour {
	public enum CoinEnum {
		GoldCoin,
		SilverCoin
	}

	public CoinEnum _coinEnum;
	Transform ThisTF;
	public AudioClip coinAC;
	public bool IsCanCoinMove;
	public float ExplodeRadiusMin;
	public float ExplodeRadiusMax;
	public float ExplodeHighMin;
	public float ExplodeHighMax;
	public float WaitForMoveTm;
	float tempWaitTm;
	[System.NonSerialized]
	public bool stayForMove;

	void Awake () {
		ThisTF = transform;
	}
	/// <summary>
	/// Clears the movement flags and the trail so a re-enabled coin starts at rest.
	/// </summary>
	void OnEnable () {
		IsCanCoinMove = false;
		stayForMove = false;
		ThisTF.GetComponent<TrailRenderer>().enabled = false;
	}

	void Update () {
		if (Player.self == null) {
			return;
		}
		if (IsCanCoinMove) {
			// Moves toward the body center at 25 units per second.
			ThisTF.position = Vector3.MoveTowards(ThisTF.position, Player.self.bodyCenterV3, 25 * Tool.deltaTime);
		} else if (stayForMove) {
			if (tempWaitTm >= WaitForMoveTm) {
				IsCanCoinMove = true;
				stayForMove = false;
			}
			// The timer advances after the check, so homing starts one frame after the threshold
			// is reached.
			tempWaitTm += Tool.deltaTime;
		}

		// Deactivates once the coin is more than 10 units behind the player on z.
		if (Player.self.myTF.position.z - 10 > ThisTF.position.z) {
			gameObject.SetActive(false);
		}
	}
	void OnTriggerStay (Collider other) {
		// Contacts are ignored while scattering.
		if (stayForMove)
			return;

		if (other.gameObject.layer == Data.self.playerLayer) {
			if (_coinEnum == CoinEnum.SilverCoin)
				Player.self.SetAddCoin(1);
			else if (_coinEnum == CoinEnum.GoldCoin)
				Player.self.SetAddCoin(3);

			Data.self.SetPlayEffectAC(coinAC, 0.8f);
			gameObject.SetActive(false);
		}
	}

	public void CoinExplode () {
		ThisTF.GetComponent<TrailRenderer>().enabled = true;

		// Integer arguments give 0–99, so each z direction is chosen with equal chance.
		float randomNum = Random.Range(0, 100);
		float randomZ;
		if (randomNum >= 50) {
			randomZ = Random.Range(ThisTF.position.z + ExplodeRadiusMin, ThisTF.position.z + ExplodeRadiusMax);
		} else {
			randomZ = Random.Range(ThisTF.position.z - ExplodeRadiusMin, ThisTF.position.z - ExplodeRadiusMax);
		}

		stayForMove = true;
		tempWaitTm = 0;
		ThisTF.DOMoveZ(randomZ, 0.5f);
		ThisTF.DOMoveY(ThisTF.position.y + Random.Range(ExplodeHighMin, ExplodeHighMax), 0.5f);
	}
	public void SetCoinMove () {
		// Ignored during the scatter delay, because Update starts homing when that delay ends.
		if (stayForMove)
			return;

		IsCanCoinMove = true;
	}
}
