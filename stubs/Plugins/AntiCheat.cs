// Replacement for the Anti-Cheat Toolkit's ObscuredInt: an int kept in memory XOR-ed with a random key
// of its own, converting to and from int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredInt
	{
		static readonly System.Random keys = new System.Random();

		int key;
		int hidden;

		ObscuredInt(int value)
		{
			key = keys.Next(int.MinValue, int.MaxValue);
			hidden = value ^ key;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.hidden ^ value.key;
		}

		// Equal when the values are, whatever the keys.
		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && (int)(ObscuredInt)obj == (int)this;
		}

		public override int GetHashCode()
		{
			return ((int)this).GetHashCode();
		}

		public override string ToString()
		{
			return ((int)this).ToString();
		}
	}
}
