// Stand-in for Anti-Cheat Toolkit (CodeStage): ObscuredInt, ObscuredFloat and ObscuredBool keep their value
// XOR-ed with a random per-instance key in memory, and convert implicitly to and from the plain type.
// default(...) (key 0, hidden 0) reads as 0 / 0f / false, as in the real plugin.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = Random.Shared.Next();
            hiddenValue = value ^ currentCryptoKey;
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

        public static implicit operator int(ObscuredInt value) { return value.hiddenValue ^ value.currentCryptoKey; }

        public static ObscuredInt operator ++(ObscuredInt input) { return (int)input + 1; }

        public static ObscuredInt operator --(ObscuredInt input) { return (int)input - 1; }

        public override string ToString() { return ((int)this).ToString(); }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        private int currentCryptoKey;
        private int hiddenValue;   // float 的位模式, 与 key 异或

        private ObscuredFloat(float value)
        {
            currentCryptoKey = Random.Shared.Next();
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
        }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }

        public static implicit operator float(ObscuredFloat value) { return BitConverter.Int32BitsToSingle(value.hiddenValue ^ value.currentCryptoKey); }

        public override string ToString() { return ((float)this).ToString(); }
    }

    [Serializable]
    public struct ObscuredBool
    {
        private int currentCryptoKey;
        private int hiddenValue;   // 1/0 与 key 异或

        private ObscuredBool(bool value)
        {
            currentCryptoKey = Random.Shared.Next();
            hiddenValue = (value ? 1 : 0) ^ currentCryptoKey;
        }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }

        public static implicit operator bool(ObscuredBool value) { return (value.hiddenValue ^ value.currentCryptoKey) != 0; }

        public override string ToString() { return ((bool)this).ToString(); }
    }
}

namespace CodeStage.AntiCheat.Storage
{
    // The scripts import this namespace (ObscuredPrefs lives there in the real plugin) but use nothing
    // from it; C# needs one type in a namespace for `using` to find it.
    internal static class StorageNamespace
    {
    }
}
