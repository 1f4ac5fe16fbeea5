using System;
using BelveTia.VelreRen.Solvers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests.Solvers
{
    [TestClass]
    public class HuisFirstSolverTest
    {
        public static readonly Type tp = typeof(HuisFirstSolver);
        public const string Uitkomst005x004Plus003 =
@"Score:60
[k005][k005][k001][k008][k003]
[k006][huis][huis][k008][k003]
[k006][k007][k006][k008][k004]
[k001][k008][k003][k001][k004]";

        [TestInitialize]
        public void InitializeTest()
        {
            Tuinkaart.Clear();
        }

        [TestMethod]
        public void Main_005x004_Plus003_()
        {
            // The program's default 300 seconds: the fill stops 120 seconds before the end it
            // gets, so a shorter time changes the layout.
            TuinAssert.ProgramDidRun(Uitkomst005x004Plus003, tp, BruteForceSolverTest.Dir, "005x004_+003", 300);
        }
    }
}
