/*
 * Grants purchases after the fact from a JSON record of charge ids. MissionOrders stores the raw
 * string. ProcessMissionOrder later parses it once and hands each top-level key, read as an
 * integer, to MakeUpWithChargeId, which changes Data.self and saves. isMakeUp limits processing to
 * one run per Awake.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// 弥补情况记录
/// </summary>
public class MissionOrderCensor : MonoBehaviour
{
	private bool isMakeUp = false;
	private string orderSave = string.Empty;
	public static MissionOrderCensor self = null;

	/// <summary>
	/// Player index that case 10 uses, kept in PlayerPrefs (default 0) and saved on every write.
	/// </summary>
	public int RecordForCharge10
	{
		get { return PlayerPrefs.GetInt("RecordForCharge10", 0); }
		set
		{
			PlayerPrefs.SetInt("RecordForCharge10", value);
			PlayerPrefs.Save();
		}
	}

	void Awake()
	{
		self = this;
		orderSave = string.Empty;
		isMakeUp = false;
	}

	/// <summary>
	/// Empty input is ignored and keeps any earlier string; a later non-empty value replaces it.
	/// </summary>
	public void MissionOrders(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return;
		}
		orderSave = value;
	}

	/// <summary>
	/// isMakeUp is set before parsing, so later calls return even if parsing fails. Only keys are
	/// used: {"3":..,"11":..} adds diamonds for 3 and one level to pet 0.
	/// </summary>
	public void ProcessMissionOrder()
	{
		if (string.IsNullOrEmpty(orderSave) || isMakeUp)
		{
			return;
		}

		isMakeUp = true;
		JsonData json = JsonMapper.ToObject(orderSave);
		foreach (string chargeID in (json as IDictionary).Keys)
		{
			MakeUpWithChargeId(int.Parse(chargeID));
		}
		orderSave = string.Empty;
	}

	private void MakeUpWithChargeId(int chargeId)
	{
		// Ids without a case grant nothing but still reach the tip check and the save.
		switch (chargeId)
		{
			case 1:
			case 2:
				Data.self.saveCoin += ReadData.self.DicData[chargeId].level;
				break;
			case 3:
			case 4:
			case 5:
				Data.self.saveDiamond += ReadData.self.DicData[chargeId].level;
				break;
			case 7:
				XCPanel.DataProcess();
				break;
			case 8:
				XGPanel.DataProcess();
				break;
			case 10:
				Data.self._savePlayers[RecordForCharge10].level = UiMgr.Self.PlayerProperty[RecordForCharge10].RoleMaxlevel;
				break;
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				// Ids 11 to 15 map to pet indexes 0 to 4.
				int petType = chargeId - 11;
				Data.self.savePetLevels[petType]++;
				break;
			case 16:
				PetBagPanel.DataProcess();
				break;
			case 17:
				MaoPanel.DataProcess();
				break;
			case 18:
			case 19:
			case 20:
				// Ids 18 to 20 map to players 0 to 2; weapon slot 3 becomes owned and no longer
				// temporary.
				Data.self._savePlayers[chargeId - 18].saveWeapons[3].isHave = true;
				if (Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse)
				{
					Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse = false;
				}
				break;
			case 22:
				SGPanel.DataProcess();
				break;
			case 23:
				WGPanel.DataProcess();
				break;
			case 24:
				RoleSelect.UpgradeBtn.DataProcess(RoleType.Sansao);
				break;
			case 25:
				RoleSelect.UpgradeBtn.DataProcess(RoleType.Neza);
				break;
			case 26:
				RoleSelect.UpgradeBtn.DataProcess(RoleType.Afei);
				break;
			case 27:
				ThPanel.DataProcess();
				break;
			case 28:
				CzPanel.DataProcess();
				break;
			case 29:
				Data.self.saveDiamond += 3888;
				break;
			case 30:
				VIPPanel.DataProcess();
				break;

		}

		if (ReadData.self.DicData.ContainsKey(chargeId))
		{
			UiMgr.Self.panelShowTips.ShowWordTips(string.Format("恭喜获得{0}！", ReadData.self.DicData[chargeId].name), 0);
		}

		// Saves once per charge id.
		Data.self.SetSaveData();
	}
}
