// Stand-in for ACTk's obscured types (a paid asset, not on this machine): the value is kept XOR-masked with a random per-instance key.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // As ACTk: implicit conversions both ways and ++, but no arithmetic or comparison operators.
    [Serializable]
    public struct ObscuredInt
    {
        static readonly System.Random keys = new System.Random();
        internal static int NewKey() => keys.Next(1, int.MaxValue);

        [SerializeField] int currentCryptoKey, hiddenValue;
        ObscuredInt(int value) { currentCryptoKey = NewKey(); hiddenValue = value ^ currentCryptoKey; }

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.hiddenValue ^ value.currentCryptoKey;
        public static ObscuredInt operator ++(ObscuredInt input) => (int)input + 1;
        public override bool Equals(object obj) => obj is ObscuredInt o && (int)this == (int)o;
        public override int GetHashCode() => ((int)this).GetHashCode();
        public override string ToString() => ((int)this).ToString();
    }

    [Serializable]
    public struct ObscuredBool
    {
        [SerializeField] int currentCryptoKey, hiddenValue;
        ObscuredBool(bool value) { currentCryptoKey = ObscuredInt.NewKey(); hiddenValue = (value ? 1 : 0) ^ currentCryptoKey; }

        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
        public static implicit operator bool(ObscuredBool value) => (value.hiddenValue ^ value.currentCryptoKey) != 0;
        public override bool Equals(object obj) => obj is ObscuredBool o && (bool)this == (bool)o;
        public override int GetHashCode() => ((bool)this).GetHashCode();
        public override string ToString() => ((bool)this).ToString();
    }

    [Serializable]
    public sealed class ObscuredString
    {
        [SerializeField] int currentCryptoKey;
        [SerializeField] char[] hiddenValue;
        ObscuredString(string value) { currentCryptoKey = ObscuredInt.NewKey(); hiddenValue = Mask(value.ToCharArray(), currentCryptoKey); }

        static char[] Mask(char[] c, int key)
        {
            for (int i = 0; i < c.Length; i++) c[i] = (char)(c[i] ^ (key >> (i % 2 * 8) & 0xFFFF));
            return c;
        }
        string Value => new string(Mask((char[])hiddenValue.Clone(), currentCryptoKey));

        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
        public static implicit operator string(ObscuredString value) => value?.Value;
        public override bool Equals(object obj) => obj is ObscuredString o && Value == o.Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value;
    }
}
