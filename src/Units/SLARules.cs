using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using SLARulesInf;
using SLAThresholds;

namespace SLARules
{
	// The average response time of the transaction within the filter must not exceed Threshold.
	public class SLASimpleRuleDef : ISLARuleDef
	{
		public string Name { get; set; }
		public double Threshold;
	}

	// Per threshold: while the load (CriteriaMeasurement, "RunningVusers" or "None") is in the threshold's
	// range, the average response time must not exceed the threshold's value.
	public class SLALoadRuleDef : ISLARuleDef
	{
		public string Name { get; set; }
		public string CriteriaMeasurement = "None";
		public readonly SLAThresholdsContainer ThresholdsContainer = new SLAThresholdsContainer();
	}
}

namespace SLARules.Units
{
	public sealed class SLARules
	{
		// The rules of an SLA configuration:
		// <SLAConfiguration>
		//   <SimpleRule Name="Login" Threshold="2" />
		//   <LoadRule Name="Search" CriteriaMeasurement="RunningVusers">
		//     <Threshold StartLoadValue="-Infinity" EndLoadValue="5" Value="1.5" /> ...
		//   </LoadRule>
		// </SLAConfiguration>
		public static List<ISLARuleDef> ReadRules(string AConfiguration)
		{
			List<ISLARuleDef> Rules = new List<ISLARuleDef>();
			foreach (XElement Rule in string.IsNullOrEmpty(AConfiguration) ? new XElement[0] : XElement.Parse(AConfiguration).Elements())
				if (Rule.Name == "SimpleRule")
					Rules.Add(new global::SLARules.SLASimpleRuleDef { Name = (string)Rule.Attribute("Name"), Threshold = Number(Rule, "Threshold") });
				else if (Rule.Name == "LoadRule")
				{
					global::SLARules.SLALoadRuleDef LoadRule = new global::SLARules.SLALoadRuleDef { Name = (string)Rule.Attribute("Name"), CriteriaMeasurement = (string)Rule.Attribute("CriteriaMeasurement") ?? "None" };
					foreach (XElement Threshold in Rule.Elements("Threshold"))
						LoadRule.ThresholdsContainer.ThresholdsCollection.Add(new SLAThreshold
						{
							StartLoadValue = Number(Threshold, "StartLoadValue"),
							EndLoadValue = Number(Threshold, "EndLoadValue"),
							ThresholdValue = Number(Threshold, "Value")
						});
					Rules.Add(LoadRule);
				}
			return Rules;
		}

		private static double Number(XElement AElement, string AName) => double.Parse((string)AElement.Attribute(AName), CultureInfo.InvariantCulture);
	}
}
