using System;

namespace LRTypes
{
	// ctSingleGraph: a graph of one definition; the others are the kinds of merged graphs.
	public enum TLra_ChartType { ctSingleGraph, ctCurrRTM, ctCurrTPS, ctRTM_SLA }

	public struct TRangePair
	{
		public double min;
		public double max;
	}

	public struct TRelatedContinuousDimensionValue
	{
		public TRangePair Value;
	}

	// What a refresh of a graph's data found: the data as it was (nothing to redraw), no data left, or other data.
	public enum TReturnCodes { rcgraphvalid, rcnodata, rcgraphchanged }

	// Thrown when a graph has no data to show.
	public class ELra_DataException : Exception
	{
		public ELra_DataException(string AMessage) : base(AMessage) { }
	}
}

namespace LRTypes.Units
{
	public sealed class LRTypes { }
}
