/*
 * Treats two card types as equal when GetKaart gives the same number, which also serves as the
 * hash code.
 */
using System.Collections.Generic;

namespace BelveTia.VelreRen.UnitTests.Generator
{
	public class KaartTypeDistinct : IEqualityComparer<KaartType>
	{

		#region IEqualityComparer<KaartType> members

		public bool Equals(KaartType x, KaartType y)
		{
			return x.GetKaart() == y.GetKaart();
		}

		public int GetHashCode(KaartType obj)
		{
			return obj.GetKaart();
		}

		#endregion
	}
}
