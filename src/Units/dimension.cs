/*
 * Keeps a named dimension as a list of min–max range pairs that can be copied from another
 * dimension, cleared, appended to, read back by index and tested against a value.
 */
using System.Collections.Generic;
using LRTypes;

namespace dimension
{
	// A named dimension of the data and the ranges of it that are selected.
	public class TLra_Dimension
	{
		public string Name = "";
		private readonly List<TRangePair> m_Values = new List<TRangePair>();

		public void GetDimensionValue(int AIndex, ref TRangePair AValue) => AValue = m_Values[AIndex];

		public void GetDimensionValue(int AIndex, ref TRelatedContinuousDimensionValue AValue) => AValue.Value = m_Values[AIndex];

		public void Assign(TLra_Dimension ASource)
		{
			Name = ASource.Name;
			m_Values.Clear();
			m_Values.AddRange(ASource.m_Values);
		}

		public void ClearAll() => m_Values.Clear();

		public void AddDimensionValue(TRangePair AValue) => m_Values.Add(AValue);

		/// <summary>
		/// Both ends count: a pair 2..5 holds 2 and 5 but not 5.1, and with no pairs stored every
		/// value gives false.
		/// </summary>
		public bool Contains(double AValue) => m_Values.Exists(R => R.min <= AValue && AValue <= R.max);

		public void Free() => ClearAll();
	}

	public class TLra_RelatedContinuousDimension : TLra_Dimension { }
}

namespace dimension.Units
{
	public sealed class dimension { }
}
