/*
 * Runs HibrideSolver on a small and a larger set with 300 seconds each and expects the layouts
 * other solvers give there.
 */
using System;
using BelveTia.VelreRen.Solvers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests.Solvers
{
    [TestClass]
    public class HibrideSolverTest
    {
        public static readonly Type tp = typeof(HibrideSolver);

        [TestInitialize]
        public void InitializeTest()
        {
            // Tuinkaart keeps static state; clearing it first keeps each run free of what an
            // earlier test left.
            Tuinkaart.Clear();
        }

        [TestMethod]
        public void Main_003x002_Plus001_BruteForce()
        {
            // Five cards on four fields, both fewer than 12: BruteForceSolver's layout.
            TuinAssert.ProgramDidRun(
@"Score:8
[k004][huis][huis]
[k004][k001][k003]", tp, BruteForceSolverTest.Dir, "003x002_+001", 300);
        }

        /// <summary>
        /// Shares HuisFirstSolverTest's expected text, so both tests change together.
        /// </summary>
        [TestMethod]
        public void Main_005x004_Plus003_HuisFirst()
        {
            // Twenty-one cards on eighteen fields: HuisFirstSolver's layout.
            TuinAssert.ProgramDidRun(HuisFirstSolverTest.Uitkomst005x004Plus003, tp, BruteForceSolverTest.Dir, "005x004_+003", 300);
        }
    }
}
