/*
 * Checks how a result judges its samples against SLA rules read from SLAConfiguration.xml. It
 * covers a simple rule on one transaction, a load rule whose threshold depends on the running
 * Vusers, reloading the rules after the file changes, and the per-load values the statistics
 * object reports. Each test imports the shared Samples as Run1, together with a rule set.
 */
using System.IO;
using System.Linq;
using AnalysisServerCOM_IMP;
using AnalysisServerCOM_TLB;
using SLASupervisorInf;
using Xunit;

namespace AnalysisServerCOM.Tests
{
	public class SLATests
	{
		// Every 2 s, Login by u1: 1 s until 50 s, then 3 s. Search: until 50 s by u1 (1 s), then by u2 (4 s),
		// so the running Vusers are 1, then 2.
		private static readonly string[] Samples = Enumerable.Range(0, 50).SelectMany(I => new[]
		{
			TestSession.Row(2 * I + 0.1, "u1", "Login", I < 25 ? 1 : 3),
			I < 25 ? TestSession.Row(2 * I + 0.6, "u1", "Search", 1) : TestSession.Row(2 * I + 0.5, "u2", "Search", 4)
		}).ToArray();

		/// <summary>
		/// Login must stay under 1.5 s. Search gets 2 s below 2 running Vusers and 5 s from 2 up,
		/// so Search passes in both halves of Samples: 1 s at load 1 and 4 s at load 2.
		/// </summary>
		private const string Rules = "<SLAConfiguration>"
			+ "<SimpleRule Name=\"Login\" Threshold=\"1.5\" />"
			+ "<LoadRule Name=\"Search\" CriteriaMeasurement=\"RunningVusers\">"
			+ "<Threshold StartLoadValue=\"-Infinity\" EndLoadValue=\"2\" Value=\"2\" /><Threshold StartLoadValue=\"2\" EndLoadValue=\"Infinity\" Value=\"5\" />"
			+ "</LoadRule></SLAConfiguration>";

		/// <summary>
		/// Wraps a single rule in the root element, so each test can judge one rule alone.
		/// </summary>
		private static string Config(string ARule) => "<SLAConfiguration>" + ARule + "</SLAConfiguration>";

		[Fact]
		public void GetSLAResultJudgesTheSamplesInTheTimeRange()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult(Samples, Config("<SimpleRule Name=\"Login\" Threshold=\"1.5\" />"));
				// Over the whole run Login averages (25 × 1 + 25 × 3) / 50 = 2 s, above 1.5, so
				// the run fails. Every Login in 0–49 s takes 1 s, so that range passes.
				Assert.Equal((int)TSLAStatus.slaFailed, Result.GetSLAResult(-1, -1));
				Assert.Equal((int)TSLAStatus.slaPassed, Result.GetSLAResult(0, 49));
				Assert.Equal(3, ((ILra_Result)new TLraCOM_Result()).GetSLAResult(-1, -1));
				ILra_Result Other = (ILra_Result)S.Results.AddLra_Result(S.MakeResult("Run2", Samples, Config("<SimpleRule Name=\"Logout\" Threshold=\"1\" />")));
				// A rule on a transaction with no samples yields no data rather than a pass or a
				// fail.
				Assert.Equal((int)TSLAStatus.slaNoData, Other.GetSLAResult(-1, -1));
			}
		}

		[Fact]
		public void ALoadRuleJudgesEachRangeOfTheLoad()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult(Samples, Config("<LoadRule Name=\"Search\" CriteriaMeasurement=\"RunningVusers\">"
					+ "<Threshold StartLoadValue=\"-Infinity\" EndLoadValue=\"2\" Value=\"2\" /><Threshold StartLoadValue=\"2\" EndLoadValue=\"Infinity\" Value=\"3\" /></LoadRule>"));
				// From 50 s on, Search takes 4 s at 2 Vusers, above the threshold of 3 for that
				// range, so the whole run fails. Before 50 s it takes 1 s at load 1, under 2.
				Assert.Equal((int)TSLAStatus.slaFailed, Result.GetSLAResult(-1, -1));
				Assert.Equal((int)TSLAStatus.slaPassed, Result.GetSLAResult(0, 49));
			}
		}

		[Fact]
		public void UpdateSlaSupervisorReloadsTheConfigurationAndRecalculates()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult(Samples, Rules);
				Assert.Equal((int)TSLAStatus.slaFailed, Result.GetSLAResult(-1, -1));
				TSLaSupervisorAbstract Supervisor = Result.GetSlaSupervisor();
				// The supervisor handed out is the imported result's own object, so it sees the
				// reload below.
				Assert.Same(Result.GetResultObject().SLASupervisor, Supervisor);
				// The result's rules live in SLARules1 under the session folder. This file is the
				// one UpdateSlaSupervisor reads again.
				File.WriteAllText(S.SessionPath + @"\SLARules1\SLAConfiguration.xml", Config("<SimpleRule Name=\"Login\" Threshold=\"2\" />"));
				Result.UpdateSlaSupervisor();
				// With the threshold at 2, Login's 2 s average over the run no longer fails.
				Assert.Equal(TSLAStatus.slaPassed, Supervisor.GetTotalSLAResult());
			}
		}

		[Fact]
		public void GetMsrsCorrelatedValuesGivesEachRulesActualValuesByLoad()
		{
			using (TestSession S = new TestSession())
			{
				S.NewSessionWithResult(Samples, Rules);
				ILra_Statistics Statistics = (ILra_Statistics)S.Reports.CreateStatistics();
				object[] Names = { "Login", "Search", "Logout" }, Loads = { -1.0, 2.0, -2.0 };
				// There is one row per name and one column per load. Logout has neither a rule nor
				// samples, so every column of its row is -1.
				Assert.Equal(new object[,] { { 2.0, -1.0, -1.0 }, { -1.0, 1.0, 4.0 }, { -1.0, -1.0, -1.0 } },
					(object[,])Statistics.GetMsrsCorrelatedValues("", "", Names, Loads, -1, -1));
				// Computing these values also writes the supervisor's statuses to
				// SLASupervisor0.xml and a Session.html into the session folder.
				Assert.Contains("Name=\"Search\" Type=\"Load\" Status=\"slaPassed\"", File.ReadAllText(S.SessionPath + @"\SLASupervisor0.xml"));
				Assert.True(File.Exists(S.SessionPath + @"\Session.html"));
				// Names or loads given as a single value instead of an array make the call return
				// null.
				Assert.Null(Statistics.GetMsrsCorrelatedValues("", "", "Login", Loads, -1, -1));
				Assert.Null(Statistics.GetMsrsCorrelatedValues("", "", Names, 2.0, -1, -1));
			}
		}
	}
}
