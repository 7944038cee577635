/*
 * Keeps the dimensions that filter a graph's samples. AddDimension either replaces entries of the
 * same name or keeps them beside the new one, Assign copies another filter's list into fresh
 * copies, and Accepts checks one value against every entry of one name.
 */
using System;
using System.Collections.Generic;
using dimension;

namespace filterdata
{
	// The dimensions a graph's data is filtered on: a sample passes when it lies in every dimension.
	public class TLra_FilterData : MarshalByRefObject
	{
		private readonly List<TLra_Dimension> m_Dimensions = new List<TLra_Dimension>();

		public void AddDimension(TLra_Dimension ADimension, bool ACopy, bool AMerge)
		{
			TLra_Dimension Dimension = ADimension;
			if (ACopy)
			{
				Dimension = new TLra_Dimension();
				Dimension.Assign(ADimension);
			}
			if (!AMerge)
				m_Dimensions.RemoveAll(D => D.Name == ADimension.Name);
			m_Dimensions.Add(Dimension);
		}

		public void Assign(MarshalByRefObject ASource)
		{
			m_Dimensions.Clear();
			foreach (TLra_Dimension Dimension in ((TLra_FilterData)ASource).m_Dimensions)
				AddDimension(Dimension, true, true);
		}

		/// <summary>
		/// A name with no entries accepts every value, because TrueForAll over no matching entries
		/// is true.
		/// </summary>
		public bool Accepts(string ADimensionName, double AValue) => m_Dimensions.TrueForAll(D => D.Name != ADimensionName || D.Contains(AValue));

		public void Free() => m_Dimensions.Clear();
	}
}

namespace filterdata.Units
{
	public sealed class filterdata { }
}
