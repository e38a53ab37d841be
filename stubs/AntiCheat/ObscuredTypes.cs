// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): the Obscured types hold
// their value plainly and convert to and from the plain type.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : System.IEquatable<ObscuredInt>
    {
        /// <summary>
        /// This stub holds the value as it is. The Anti-Cheat Toolkit's ObscuredInt instead keeps
        /// it encrypted in memory with a key and decrypts it on read.
        /// </summary>
        private readonly int value;
        private ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }
        public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt(v.value + 1); }
        public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt(v.value - 1); }
        public bool Equals(ObscuredInt other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }

    public struct ObscuredFloat
    {
        private readonly float value;
        private ObscuredFloat(float value) { this.value = value; }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }

    public struct ObscuredBool
    {
        private readonly bool value;
        private ObscuredBool(bool value) { this.value = value; }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }

    public sealed class ObscuredString
    {
        private readonly string value;
        private ObscuredString(string value) { this.value = value; }
        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return value?.value; }
        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is ObscuredString o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value; }
    }
}

namespace CodeStage.AntiCheat { }
