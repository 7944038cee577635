/*
 * Collects the samples of a result that did not pass and writes them to an XML file. The
 * supervisor takes its list once, when built, and the helper saves one Error element for each such
 * sample with its Time, Vuser and Transaction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LraResult;

namespace ErrorsDataEnginePersistencyInf
{
	// The failed samples of a result.
	public class TErrorsDataSupervisor
	{
		public readonly List<TLra_Sample> Errors;

		public TErrorsDataSupervisor(TLra_Result AResult)
		{
			// ToList copies the filtered samples, so samples added to the result later are not in
			// Errors.
			Errors = AResult.Samples.Where(S => !S.Passed).ToList();
		}
	}

	public interface IErrorsDataPersistencyHelper
	{
		void PersistSupervisor(TErrorsDataSupervisor ASupervisor, string AXmlFile);
	}

	// Writes a supervisor's errors as XML; dat\ErrorsDataConfig.ini names it.
	public class TErrorsDataPersistencyHelper : IErrorsDataPersistencyHelper
	{
		/// <summary>
		/// An empty Errors list still writes a root element with no children, and Save replaces any
		/// file already at AXmlFile.
		/// </summary>
		public void PersistSupervisor(TErrorsDataSupervisor ASupervisor, string AXmlFile) =>
			new XElement("ErrorsDataSupervisor", ASupervisor.Errors.Select(E => new XElement("Error",
				new XAttribute("Time", E.Time), new XAttribute("Vuser", E.Vuser), new XAttribute("Transaction", E.Transaction)))).Save(AXmlFile);
	}
}

namespace ErrorsDataEnginePersistencyInf.Units
{
	public sealed class ErrorsDataEnginePersistencyInf { }
}
