using dimension;
using filterdata;
using LRTypes;

namespace FlowFilterHelper
{
	public class TFlowFilterHelper
	{
		// A time range filter needs nothing of the result manager.
		public TFlowFilterHelper(LraResult.TLra_ResultMgr AResultMgr) { }

		// Puts ARange into AFilter as its time dimension.
		public TLra_FilterData AddTimeRangeFilter(TLra_FilterData AFilter, TRangePair ARange)
		{
			TLra_Dimension TimeDimension = new TLra_Dimension { Name = LraConstants.Units.LraConstants.TIME_DIM_NAME };
			TimeDimension.AddDimensionValue(ARange);
			AFilter.AddDimension(TimeDimension, false, false);
			return AFilter;
		}
	}
}

namespace FlowFilterHelper.Units
{
	public sealed class FlowFilterHelper { }
}
