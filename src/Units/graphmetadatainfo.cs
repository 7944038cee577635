using System.Collections.Generic;
using dimension;

namespace graphmetadatainfo
{
	// The dimensions a graph's data has, each with its whole range.
	public class TLra_DimensionMetaDataInfo
	{
		public readonly List<TLra_Dimension> Dimensions = new List<TLra_Dimension>();

		public TLra_Dimension GetDimensionObj(string AName) => Dimensions.Find(D => D.Name == AName);
	}
}

namespace graphmetadatainfo.Units
{
	public sealed class graphmetadatainfo { }
}
