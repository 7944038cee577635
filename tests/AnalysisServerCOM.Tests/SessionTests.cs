/*
 * Checks the life of an analysis session: creating it, importing results into it, cancelling an
 * import, deleting a result, saving and reopening it, converting an older workspace, and computing
 * summary data. An import copies the samples and SLA rules into the session's ATWS.mdb database
 * and rule folders, and saving writes the result list, the supervisors, the summary page and the
 * rule folders to the target folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AnalysisServerCOM_IMP;
using AnalysisServerCOM_TLB;
using LraResult;
using Xunit;

namespace AnalysisServerCOM.Tests
{
	using COMstrings = COMstrings.Units.COMstrings;

	public class SessionTests
	{
		[Fact]
		public void NewSessionMakesTheFolderAndItsDatabase()
		{
			using (TestSession S = new TestSession())
			{
				// An empty path returns a message instead of raising an error, and the trailing
				// backslash of the second call is accepted.
				Assert.Equal(COMstrings.SESSION_PATH_NULL, S.Analysis.NewSession(""));
				Assert.Equal("", S.Analysis.NewSession(S.SessionPath + @"\"));
				Assert.Single(Directory.GetFiles(S.SessionPath, "*ATWS.mdb"));
			}
		}

		[Fact]
		public void AddLra_ResultImportsTheResultIntoTheSession()
		{
			using (TestSession S = new TestSession())
			{
				// Null samples fall back to StandardSamples: 10 steps of 4 rows each, 40 samples.
				ILra_Result Result = S.NewSessionWithResult(null, "<SLAConfiguration />");
				TLra_Result Imported = Result.GetResultObject();
				Assert.Equal(1, S.Results.GetLra_ResultCount());
				Assert.Same(Result, S.Results.GetLra_Result(0));
				Assert.Equal("Run1", Result.GetResultName());
				Assert.Equal(40, Imported.Samples.Count);
				// The last sample starts at 93 s and lasts 6 s, which gives an end time of 99.
				Assert.Equal(99, Imported.EndTime.RelativeTime);
				Assert.Equal(100, S.Results.GetAnalysisProgress());
				Assert.Equal(S.SessionPath + @"\", Imported.ResultDBPath);
				// The result's SLA file is copied into a SLARules folder named after the result's
				// id in the database.
				Assert.Equal("<SLAConfiguration />", File.ReadAllText(S.SessionPath + @"\SLARules" + Imported.ResIdInDB + @"\SLAConfiguration.xml"));
				// The only failed sample is u2's last Search, at 90 + 3 = 93 s.
				Assert.Equal(new[] { 93.0 }, Imported.ErrorsDataSupervisor.Errors.Select(E => E.Time));
				Assert.Contains("Search", File.ReadAllText(Directory.GetFiles(S.SessionPath, "*ATWS.mdb")[0]));
				// Cancelling when no import is running must not raise an error.
				S.Results.CancelDataImport();
			}
		}

		[Fact]
		public void AddLra_ResultFailsOnAMissingPathOrOneThatIsNotAResult()
		{
			using (TestSession S = new TestSession())
			{
				S.Analysis.NewSession(S.SessionPath);
				// Import failures come back as a plain Exception carrying FAILED_TO_ANALYZE, with
				// the cause kept as its InnerException.
				Exception Missing = Assert.Throws<Exception>(() => S.Results.AddLra_Result(S.Folder + @"\None.lrr"));
				Assert.Equal(COMstrings.FAILED_TO_ANALYZE, Missing.Message);
				Assert.IsType<FileNotFoundException>(Missing.InnerException);
				string NotAResult = S.MakeResult("Other", new string[0]);
				// A .csv whose header and rows do not match the sample format makes the import
				// fail with a data error.
				File.WriteAllText(Path.ChangeExtension(NotAResult, ".csv"), "Vuser,Time\n");
				Assert.IsType<LRTypes.ELra_DataException>(Assert.Throws<Exception>(() => S.Results.AddLra_Result(NotAResult)).InnerException);
				// Neither failed import leaves a result in the list.
				Assert.Equal(0, S.Results.GetLra_ResultCount());
			}
		}

		[Fact]
		public void CancelDataImportStopsARunningImport()
		{
			using (TestSession S = new TestSession())
			{
				S.Analysis.NewSession(S.SessionPath);
				// The 300000 rows keep the import running long enough for the other thread to
				// cancel it.
				string Big = S.MakeResult("Big", Enumerable.Range(0, 300000).Select(I => TestSession.Row(I, "u1", "Login", 1)));
				Thread Canceller = new Thread(() =>
				{
					// A progress of 0 or 100 means no import is under way, so the thread waits for
					// a value in between before cancelling.
					while (S.Results.GetAnalysisProgress() == 100 || S.Results.GetAnalysisProgress() == 0)
						Thread.Sleep(1);
					S.Results.CancelDataImport();
				});
				Canceller.Start();
				Exception Stopped = Assert.Throws<Exception>(() => S.Results.AddLra_Result(Big));
				Canceller.Join();
				// The cancellation arrives wrapped as the InnerException, and the half-imported
				// result is not kept.
				Assert.IsType<OperationCanceledException>(Stopped.InnerException);
				Assert.Equal(0, S.Results.GetLra_ResultCount());
			}
		}

		[Fact]
		public void DeleteLra_ResultTakesTheResultOutOfTheListsAndTheSavedDatabase()
		{
			using (TestSession S = new TestSession())
			{
				S.NewSessionWithResult();
				S.Results.AddLra_Result(S.MakeResult("Run2", TestSession.StandardSamples()));
				S.Results.DeleteLra_Result(0);
				Assert.Equal(1, S.Results.GetLra_ResultCount());
				Assert.Equal("Run2", ((ILra_Result)S.Results.GetLra_Result(0)).GetResultName());
				// The global result manager drops the result as well, not only the COM list.
				Assert.Equal(1, LraGlobals.Units.LraGlobals.GLra_ResultManager.GetResultCount());
				S.Analysis.SaveSession(S.SessionPath);
				// Saving into the session's own folder writes the database as Session.mdb, named
				// after that folder.
				string DataBase = File.ReadAllText(S.SessionPath + @"\Session.mdb");
				Assert.DoesNotContain("Name=Run1", DataBase);
				Assert.Contains("Name=Run2", DataBase);
			}
		}

		[Fact]
		public void ANewOrOpenedSessionHoldsOnlyItsOwnResults()
		{
			using (TestSession S = new TestSession())
			{
				S.NewSessionWithResult();
				S.Results.AddLra_Result(S.MakeResult("Run2", TestSession.StandardSamples()));
				string Saved = S.Folder + @"\Saved";
				S.Analysis.SaveSession(Saved);
				S.Analysis.NewSession(S.SessionPath);
				// A new session starts with none of the previous session's results.
				Assert.Equal(0, S.Results.GetLra_ResultCount());
				S.Results.AddLra_Result(S.MakeResult("Run3", TestSession.StandardSamples()));
				Assert.Equal("", S.Analysis.OpenSession(Saved));
				// Opening replaces the current results with the saved ones, so Run3, added after
				// the save, is gone.
				Assert.Equal(new[] { "Run1", "Run2" }, Enumerable.Range(0, S.Results.GetLra_ResultCount()).Select(I => ((ILra_Result)S.Results.GetLra_Result(I)).GetResultName()));
			}
		}

		[Fact]
		public void SaveSessionAnswersItsErrors()
		{
			using (TestSession S = new TestSession())
			{
				// Saving before any session exists returns a message instead of raising an error.
				Assert.Equal(COMstrings.NO_CURRENT_SESSION, S.Analysis.SaveSession(S.SessionPath));
				S.NewSessionWithResult();
				Assert.Equal(COMstrings.SAVING_PATH_NULL, S.Analysis.SaveSession(""));
			}
		}

		[Fact]
		public void SavedSessionOpensWithItsResultsSupervisorsAndSummary()
		{
			using (TestSession S = new TestSession())
			{
				S.NewSessionWithResult(null, "<SLAConfiguration><SimpleRule Name=\"Login\" Threshold=\"5\" /></SLAConfiguration>");
				((ILra_Result)S.Results.GetLra_Result(0)).GetSLAResult(-1, -1);
				S.Analysis.CreateSummaryData();
				// A nested folder under SLARules1 checks that the save copies rule folders
				// recursively.
				Directory.CreateDirectory(S.SessionPath + @"\SLARules1\Old");
				File.WriteAllText(S.SessionPath + @"\SLARules1\Old\Rules.xml", "<SLAConfiguration />");
				string Saved = S.Folder + @"\Saved";
				Assert.Equal("", S.Analysis.SaveSession(Saved));
				// Saving to another folder removes the working ATWS.mdb from the old session
				// folder.
				Assert.Empty(Directory.GetFiles(S.SessionPath, "*ATWS.mdb"));
				Assert.Contains("Name=\"Login\"", File.ReadAllText(Saved + @"\SLASupervisor0.xml"));
				Assert.Contains("Time=\"93\"", File.ReadAllText(Saved + @"\ErrorsDataSupervisor0.xml"));
				Assert.Contains("<td class=\"SummaryKey\">Duration (seconds)</td><td class=\"SummaryValue\">99</td>", File.ReadAllText(Saved + @"\Saved.html"));
				Assert.True(File.Exists(Saved + @"\LraSummary.gif"));
				Assert.True(File.Exists(Saved + @"\SLARules1\Old\Rules.xml"));
				// A fresh server stands in for a new run of the client, so everything below has to
				// come from the saved files.
				S.Restart();
				Assert.Equal(COMstrings.SESSION_PATH_NULL, S.Analysis.OpenSession(""));
				// The session folder was never saved, so it has no .lra workspace to open.
				Assert.Equal(COMstrings.NO_LRA_FILE, S.Analysis.OpenSession(S.SessionPath));
				Assert.Equal("", S.Analysis.OpenSession(Saved));
				ILra_Result Result = (ILra_Result)S.Results.GetLra_Result(0);
				Assert.Equal("Run1", Result.GetResultName());
				Assert.Equal(40, Result.GetResultObject().Samples.Count);
				// Login averages 2 s, under the saved threshold of 5, so the reopened result
				// passes.
				Assert.Equal((int)SLASupervisorInf.TSLAStatus.slaPassed, Result.GetSLAResult(-1, -1));
				Assert.Equal(2, LraGlobals.Units.LraGlobals.GLra_SummaryDoc.Transactions.Count);
			}
		}

		[Fact]
		public void AnOlderWorkspaceIsConvertedWhenItOpens()
		{
			using (TestSession S = new TestSession())
			{
				S.NewSessionWithResult();
				S.Analysis.SaveSession(S.SessionPath);
				string Lra = S.SessionPath + @"\Session.lra";
				// Lowering VerNo to 9 makes the saved workspace look older than the current
				// version.
				File.WriteAllText(Lra, File.ReadAllText(Lra).Replace("VerNo=10", "VerNo=9"));
				S.Restart();
				Assert.Equal(-1, S.Analysis.CheckVersion(Lra));
				Assert.Equal("", S.Analysis.OpenSession(S.SessionPath));
				Assert.Equal(1, S.Results.GetLra_ResultCount());
				// Opening converts the workspace, and the manager then reports the current
				// version.
				Assert.Equal(TLra_ResultMgr.WORKSPACE_VERSION, LraGlobals.Units.LraGlobals.GLra_ResultManager.WorkSpaceVersion);
			}
		}

		[Fact]
		public void CreateSummaryDataFiguresTheScenario()
		{
			using (TestSession S = new TestSession())
			{
				S.NewSessionWithResult();
				S.Analysis.CreateSummaryData();
				LraSummaryData.TLra_SummaryData Summary = LraGlobals.Units.LraGlobals.GLra_SummaryDoc;
				Assert.Equal(99, Summary.Duration);
				// For Login, u1 takes 1 s and u2 3 s in every step: 20 samples, minimum 1, average
				// 2, maximum 3, none failed. For Search the average is (10 × 2 + 5 × 2 + 5 × 6) /
				// 20 = 3 and the maximum 6, and only the last u2 Search fails, giving 19 passed
				// and 1 failed.
				Assert.Equal(new[] { "Login 20 1 2 3 20 0", "Search 20 2 3 6 19 1" },
					Summary.Transactions.Select(T => $"{T.Name} {T.Count} {T.Minimum} {T.Average} {T.Maximum} {T.Passed} {T.Failed}"));
			}
		}
	}
}
