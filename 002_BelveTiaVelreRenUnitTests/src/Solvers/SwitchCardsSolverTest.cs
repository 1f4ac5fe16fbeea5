/*
 * Runs SwitchCardsSolver on set 005x004_+029 with a 60 second limit and expects score 87 with the
 * given layout of cards and the two-cell house.
 */
using System;
using BelveTia.VelreRen.Solvers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests.Solvers
{
    [TestClass]
    public class SwitchCardsSolverTest
    {
        public static readonly Type tp = typeof(SwitchCardsSolver);

        [TestInitialize]
        public void InitializeTest()
        {
            // Static Tuinkaart state is cleared so this run does not depend on earlier tests.
            Tuinkaart.Clear();
        }

        [TestMethod]
        public void Main_005x004_Plus029_()
        {
            // More cards than cells, so unused cards are swapped in as well.
            TuinAssert.ProgramDidRun(
@"Score:87
[k008][k001][k006][k006][k006]
[k005][k001][k007][k007][k003]
[huis][huis][k007][k006][k008]
[k008][k003][k008][k003][k003]", tp, BruteForceSolverTest.Dir, "005x004_+029", 60);
        }
    }
}
