using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The charge-point table (Resources/ChargeData), keyed by charge id.
/// </summary>
public class ReadData : MonoBehaviour
{
    public static ReadData self;

    public Dictionary<int, SdkData> DicData;

    [Serializable]
    public class SdkData
    {
        public int level;   // coins or diamonds granted, where the charge grants an amount
        public float Price; // yuan
        public int ItemId;
        public string name;
    }

    void Awake()
    {
        self = this;
        DicData = new Dictionary<int, SdkData>();
        JsonData rows = JsonMapper.ToObject(Resources.Load<TextAsset>("ChargeData").text);
        for (int i = 0; i < rows.Count; i++)
        {
            JsonData row = rows[i];
            SdkData data = new SdkData();
            data.level = (int)row["level"];
            // LitJson reads 6 as an int and 0.1 as a double.
            data.Price = row["Price"].IsDouble ? (float)(double)row["Price"] : (int)row["Price"];
            data.ItemId = (int)row["ItemId"];
            data.name = (string)row["name"];
            DicData[(int)row["id"]] = data;
        }
    }
}
