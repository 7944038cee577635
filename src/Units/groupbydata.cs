using System.Collections.Generic;

namespace groupbydata
{
	public enum TTimeScaleType { tstnone = 1, tstdataset, tstseconds, tsthours, tstdays }

	// How a graph groups its x values: each item names a dimension and the size of its groups.
	public class TLra_GranularityData
	{
		private readonly List<(string GroupByName, string ItemStr, TTimeScaleType TimeScale)> m_Items = new List<(string, string, TTimeScaleType)>();

		public int GranularityItemsCount => m_Items.Count;

		public void GetGranularityItem(int AIndex, ref string AGroupByName, ref string AItemStr, ref TTimeScaleType ATimeScale) =>
			(AGroupByName, AItemStr, ATimeScale) = m_Items[AIndex];

		public void ClearAll() => m_Items.Clear();

		public void AddGranularityItem(string AGroupByName, string AItemStr, TTimeScaleType ATimeScale) => m_Items.Add((AGroupByName, AItemStr, ATimeScale));

		// The size in seconds of the groups of the first item, or 0 when there is none.
		public double GetGranularitySeconds()
		{
			if (m_Items.Count == 0)
				return 0;
			double Unit = m_Items[0].TimeScale == TTimeScaleType.tsthours ? 3600 : m_Items[0].TimeScale == TTimeScaleType.tstdays ? 86400 : 1;
			return double.Parse(m_Items[0].ItemStr, System.Globalization.CultureInfo.InvariantCulture) * Unit;
		}
	}
}

namespace groupbydata.Units
{
	public sealed class groupbydata { }
}
