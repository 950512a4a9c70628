namespace TalveVo
{
	/// <summary>
	/// A mailpiece type identified by its enum value.
	/// </summary>
	internal class Mailpiece
	{
		/// <summary>
		/// Readonly, so equality and the hash code stay stable while an instance sits in a hash set
		/// or dictionary.
		/// </summary>
		internal readonly int EnumValue;

		// CTOR - creates an unknown
		//
		internal Mailpiece()
			: this (TalveVoBatch.Mailpieces.UnknownValue)
		{
		}

		// CTOR - mailpiece copy c'tor
		//
		internal Mailpiece(Mailpiece ff)
			: this (ff.EnumValue)
		{
		}

		// CTOR - create a mailpiece on the enum value.
		//
		internal Mailpiece(int enumValue)
		{
			EnumValue = enumValue;
		}

		// Operator== - compare two mailpieces by their enum values.
		//
		public static bool operator== (Mailpiece lhs, Mailpiece rhs)
			{ return ReferenceEquals(lhs, rhs) || (!ReferenceEquals(lhs, null) && lhs.Equals(rhs)); }

		// Operator!= - compare two mailpieces by their enum values.
		//
		public static bool operator!= (Mailpiece lhs, Mailpiece rhs)
			{ return !(lhs == rhs); }

		// Mailpiece.Equals - compare this mailpiece to another for value equality.
		//
		public override bool Equals (object obj)
		{
			// Compares only EnumValue, so two distinct instances with the same value are equal,
			// matching GetHashCode.
			return ((obj != null)
				&& (obj is Mailpiece)
				&& (((Mailpiece)obj).EnumValue == this.EnumValue));
		}

		// Mailpiece.GetHashCode - get the hashcode for this object.
		//
		public override int GetHashCode() { return EnumValue.GetHashCode(); }

		// Mailpiece.IsValid - is this mailpiece valid or not?
		//
		internal bool IsValid
		{
			// Valid means any value other than the unknown mailpiece's value, including ones the
			// native layer may not know.
			get { return (EnumValue != TalveVoBatch.Mailpieces.UnknownValue.EnumValue); }
		}

		// Mailpiece.IsFlatRate - is this mailpiece supposed to be flat rate?
		//
		internal bool IsFlatRate() { return SmuiApi.IsMailpieceFlatRate(this); }

		// Mailpiece.IsLarge - is this mailpiece supposed to be large?
		//
		internal bool IsLarge() { return SmuiApi.IsMailpieceLarge(this); }

		// Mailpiece.IsSmall - is this mailpiece supposed to be small?
		//
		internal bool IsSmall() { return SmuiApi.IsMailpieceSmall(this); }

		// Mailpiece.IsLegalSize - is this mailpiece supposed to be legal size?
		//
		internal bool IsLegalSize() { return SmuiApi.IsMailpieceLegalSize(this); }
	}
}
