/*
 * Runs InnerCircleSolver through the program on saved sample sets and compares the output.ini it
 * writes with an expected layout. Each test names a set folder under Sets. The expected text is a
 * score line followed by one line per field row, with each cell shown as its card name in
 * brackets. The last argument is the time limit in seconds handed to the program, so a search cut
 * off at that limit can yield a different layout.
 */
using System;
using System.IO;
using BelveTia.VelreRen.Solvers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests.Solvers
{
	[TestClass]
	public class InnerCircleSolverTest
	{
		/// <summary>
		/// Only the type's Name is used: TuinAssert passes it to the program to select the solver.
		/// </summary>
		public static readonly Type tp = typeof(InnerCircleSolver);
		/// <summary>
		/// Sample sets are read from the Sets folder next to the test assembly, and each test names a
		/// subfolder inside it.
		/// </summary>
		public static readonly DirectoryInfo Dir = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Sets"));

		/// <summary>
		/// Tuinkaart is used through static members, so it is cleared before every test so that
		/// each run starts from the same state.
		/// </summary>
		[TestInitialize]
		public void InitializeTest()
		{
			Tuinkaart.Clear();
		}

		[TestMethod]
		[Ignore("Needs the example set of named cards, which the project does not have.")]
		public void Main_Example_()
		{
			// The expected output must match exactly, each CRLF read as the platform's newline, with no
			// trailing newline.
			string examplestring =
				"Score:96\r\n" +
				"[rijbamboe][dierenstal][huis][huis][rijbessen][pergolametdruif]\r\n" +
				"[notenboom][mesthoop][kas][mesthoop][vijver][insectenhotel]\r\n" +
				"[notenboom][insectenhotel][groentetuin][vijver][rijbessen][groentetuin]";
			TuinAssert.ProgramDidRun(examplestring, tp, Dir, "Example", 60);
		}

		[TestMethod]
		public void Main_002x002_Plus000_()
		{
			// A 2 by 2 field: the house takes the first printed row and two cards fill the other.
			string resultString =
				"Score:1\r\n" +
				"[huis][huis]\r\n" +
				"[k002][k001]";
			TuinAssert.ProgramDidRun(resultString, tp, Dir, "002x002_+000", 60);
		}

		[TestMethod]
		public void Main_003x002_Plus001_()
		{
			// Three columns and two rows; k004 appears twice, so one card type can be placed more
			// than once.
			string resultString =
				"Score:8\r\n" +
				"[k004][huis][huis]\r\n" +
				"[k004][k001][k003]";
			TuinAssert.ProgramDidRun(resultString, tp, Dir, "003x002_+001", 60);
		}

		[TestMethod]
		public void Main_005x004_Min001_()
		{
			// The expected layout leaves one cell empty, printed as []; the -001 set has fewer
			// cards than free cells.
			string resultString =
				"Score:53\r\n" +
				"[k006][huis][huis][k003][k006]\r\n" +
				"[k003][k007][k008][k008][]\r\n" +
				"[k006][k008][k001][k002][k002]\r\n" +
				"[k004][k001][k005][k005][k002]";
			TuinAssert.ProgramDidRun(resultString, tp, Dir, "005x004_-001", 60);
		}

		[TestMethod]
		public void Main_005x004_Plus001_()
		{
			// Every cell is filled here, unlike in the -001 set of the same size.
			string resultString =
				"Score:57\r\n" +
				"[k004][k006][k006][k006][k008]\r\n" +
				"[k008][k001][k007][k003][k003]\r\n" +
				"[k005][k001][k008][k008][k002]\r\n" +
				"[k005][huis][huis][k002][k002]";
			TuinAssert.ProgramDidRun(resultString, tp, Dir, "005x004_+001", 60);
		}

		[TestMethod]
		public void Main_005x004_Plus003_()
		{
			string resultString =
				"Score:58\r\n" +
				"[k003][k008][k003][k008][k005]\r\n" +
				"[k006][huis][huis][k001][k005]\r\n" +
				"[k006][k006][k007][k008][k004]\r\n" +
				"[k003][k008][k001][k001][k004]";
			TuinAssert.ProgramDidRun(resultString, tp, Dir, "005x004_+003", 60);
		}

		[TestMethod]
		public void Main_005x004_Plus029_()
		{
			// With +029 the set holds more cards than the 18 cells beside the house, so the solver
			// chooses which to leave out.
			string resultString =
				"Score:86\r\n" +
				"[k006][k003][k008][k003][k008]\r\n" +
				"[k008][k003][k008][k003][k006]\r\n" +
				"[huis][huis][k007][k007][k007]\r\n" +
				"[k008][k001][k008][k001][k001]";

			TuinAssert.ProgramDidRun(resultString, tp, Dir, "005x004_+029", 60);
		}

		[TestMethod]
		public void Main_010x010_Plus000_()
		{
			// Ten cards per line and ten lines, matching the 10x10 size in the folder name.
			string resultString =
				"Score:540\r\n" +
				"[k002][k001][k001][k001][k001][k002][k011][k015][k011][k015]\r\n" +
				"[k004][k006][k014][k006][k004][k006][k011][k005][k013][k005]\r\n" +
				"[k005][k001][k010][k016][k004][k004][k009][k015][k006][k015]\r\n" +
				"[k011][k006][k014][k012][k016][k012][k016][k004][k003][k015]\r\n" +
				"[k015][k009][k018][k012][k018][k017][k008][k008][k003][k013]\r\n" +
				"[k013][k003][k010][k012][huis][huis][k017][k004][k014][k015]\r\n" +
				"[k015][k006][k014][k012][k018][k016][k018][k008][k005][k015]\r\n" +
				"[k004][k009][k010][k008][k010][k012][k017][k003][k011][k011]\r\n" +
				"[k003][k008][k014][k006][k010][k008][k004][k008][k005][k015]\r\n" +
				"[k002][k011][k005][k008][k001][k001][k001][k001][k011][k011]";
			TuinAssert.ProgramDidRun(resultString, tp, Dir, "010x010_+000", 60);
		}

		[TestMethod]
		[Ignore("Expects the layout at which the 60-second limit cut the search on a slower machine.")]
		public void Main_017x013_Plus020_()
		{
			string resultString =
				"Score:1318\r\n" +
				"[k031][k030][k001][k030][k016][k004][k020][k028][k015][k025][k020][k028][k015][k004][k015][k028][k026]\r\n" +
				"[k031][k015][k015][k001][k015][k025][k020][k023][k027][k004][k020][k023][k027][k004][k020][k005][k015]\r\n" +
				"[k030][k008][k008][k030][k030][k011][k012][k023][k013][k025][k013][k023][k013][k004][k019][k010][k008]\r\n" +
				"[k031][k026][k015][k015][k003][k013][huis][k006][k014][k006][k006][huis][k013][k019][k020][k019][k026]\r\n" +
				"[k008][k008][k008][k008][k008][k008][k014][k007][k007][k007][k014][k008][k006][k023][k010][k005][k010]\r\n" +
				"[k015][k031][k026][k003][k003][k006][k014][k007][k014][k007][k007][k026][k003][k019][k015][k009][k009]\r\n" +
				"[k019][k028][k028][k021][k030][k030][k006][k007][k007][k021][k021][k021][k017][k028][k010][k010][k009]\r\n" +
				"[k018][k018][k018][k020][k019][k027][k011][k028][k007][k026][k024][k024][k017][k016][k002][k002][k002]\r\n" +
				"[k022][k016][k025][k019][k023][k012][k012][k011][k024][k021][k017][k017][k017][k027][k002][k016][k016]\r\n" +
				"[k018][k018][k004][k020][k027][k011][k027][k017][k024][k017][k024][k024][k023][k010][k002][k018][k009]\r\n" +
				"[k025][k016][k025][k029][k005][k029][k005][k025][k005][k012][k012][k012][k012][k015][k016][k016][k025]\r\n" +
				"[k030][k015][k021][k029][k021][k029][k021][k029][k005][k029][k028][k003][k028][k028][k002][k009][k009]\r\n" +
				"[k019][k026][k021][k026][k021][k029][k021][k029][k021][k029][k021][k018][k018][k016][k002][k010][k009]";
			TuinAssert.ProgramDidRun(resultString, tp, Dir, "017x013_+020", 60);
		}

		[TestMethod]
		[Ignore]
		public void Main_061x043_Plus172_()
		{
			// Would give the solver 300 seconds on the 61 by 43 set.
			TuinAssert.ProgramDidRun("", tp, Dir, "061x043_+172", 300);
		}

	}
}
