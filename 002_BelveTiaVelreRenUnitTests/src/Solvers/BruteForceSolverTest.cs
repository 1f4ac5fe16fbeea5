/*
 * Runs BruteForceSolver on small garden puzzles. Tuinkaart keeps static name and integer tables
 * shared by every test in the process, and these are cleared before each test. The timing test
 * fills those tables itself, builds a Spel for a growing number of cards and drives the solver by
 * calling Init and then DoTicks until Ready. The other tests pass the solver type, the Sets folder
 * and a set folder name to TuinAssert.ProgramDidRun, along with the exact output text expected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BelveTia.VelreRen.Solvers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests.Solvers
{
    [TestClass]
    public class BruteForceSolverTest
    {
        /// <summary>
        /// This is the solver type handed to TuinAssert.ProgramDidRun, so every Main_ test runs
        /// BruteForceSolver.
        /// </summary>
        public static readonly Type tp = typeof(BruteForceSolver);
        /// <summary>
        /// The card set folders are looked up in the Sets folder that the build copies next to the
        /// test assembly.
        /// </summary>
        public static readonly DirectoryInfo Dir = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Sets"));
        [TestInitialize]
        public void InitializeTest()
        {
            // Tuinkaart is used through its type name, so its tables outlive a test. Without this,
            // entries written by one test would still be visible in the next.
            Tuinkaart.Clear();
        }

        [TestMethod]
        [Ignore]
        public void FindMax_Unique_Test()
        {
            int huis = 1073759312;
            // Maps the house value to the name huis in the shared name table.
            Tuinkaart.NaamTabel[huis] = "huis";
            var allCards = new[]
                               {
                                   135139481,
                                   1242450484,
                                   6556328,
                                   1346377250,
                                   67634226,
                                   33884160,
                                   336662917,
                                   339804160,
                                   1342721024,
                                   201336842,
                                   811994416,
                                   805317700,
                                   69534724,
                                   1115836704,
                                   1158959204,
                                   273809924,
                                   1075392576,
                                   71630880,
                                   838872064,
                                   553658674,
                                   271585280,
                                   1076903952,
                                   311561281,
                                   848830592,
                                   675549312,
                                   1107378176,
                                   1082130496,
                                   151016449,
                                   1074277649,
                                   1174424576
                               };

            // Keys are the index padded to three digits, so card 7 is stored under 007.
            for (int i = 0; i < allCards.Length; i++)
            {
                Tuinkaart.IntTabel[i.ToString("000")] = allCards[i];
            }

            // Rows are indexed by card count, and each row's first two values are the garden width
            // and height. Rows 0 and 1 are empty, which is why the loop starts at 2. For example,
            // cnt = 5 reads {3, 2, 1} and builds a 3 by 2 garden.
            var optimums = new[]
                               {
                                   new int[0], // 0
                                   new int[0], // 1
                                   new[] { 2, 2, 0 }, // 2
                                   new[] { 2, 2, 1 }, // 3
                                   new[] { 3, 2, 0 }, // 4
                                   new[] { 3, 2, 1 }, // 5
                                   new[] { 4, 2, 0 }, // 6
                                   new[] { 3, 3, 0 }, // 7
                                   new[] { 5, 2, 0 }, // 8
                                   new[] { 5, 2, 1 }, // 9
                                   new[] { 4, 3, 0 }, // 10
                                   new[] { 4, 3, 1 }, // 11
                                   new[] { 7, 2, 0 }, // 12
                                   new[] { 5, 3, 0 }, // 13
                                   new[] { 4, 4, 0 }, // 14
                               };

            Stopwatch sw = new Stopwatch();
            for (int cnt = 2; cnt < 12; cnt++)
            {
                // Resetting before each start makes every line report the time for one card count
                // alone.
                sw.Reset();
                sw.Start();
                // A new solver for each count means no state carries over from the previous run.
                var bf = new BruteForceSolver();
                var spel = new Spel
                               {
                                   Kaarten = allCards.Take(cnt).ToArray(),
                                   Speelveld = new Tuin(optimums[cnt][0], optimums[cnt][1]) { HuisX = 0, HuisY = 0 }
                               };
                // The house is placed at position 0,0, as set on the line above.
                spel.Speelveld.SetHuis(huis);
                bf.Init(spel, DateTime.Now);
                // Init only prepares the solver, and the work happens in DoTicks steps. This loop
                // ends only once the solver reports Ready.
                while (!bf.Ready)
                {
                    bf.DoTicks();
                }
                sw.Stop();
                // The count is printed with two digits and the time with three decimals, as in 04
                // kaarten koste: 0.123.
                Console.WriteLine("{0:00} kaarten koste: {1:0.000}", cnt, sw.Elapsed.TotalSeconds);
            }
        }

        [TestMethod][Ignore]
        public void Main_Example_()
        {
            // The expected output is a score line followed by three rows of six cells, with the
            // house in two adjacent cells of the first row.
            TuinAssert.ProgramDidRun(@"Score:96
[rijbamboe][dierenstal][huis][huis][rijbessen][pergolametdruif]
[notenboom][mesthoop][kas][mesthoop][vijver][insectenhotel]
[notenboom][insectenhotel][groentetuin][vijver][rijbessen][groentetuin]", tp, Dir, "Example", 60);
        }

       
        [TestMethod]
        public void Main_002x002_Plus000_()
        {
            // The expected output begins with the score line and then lists the grid row by row,
            // and the house takes up two cells on the top row.
            TuinAssert.ProgramDidRun(
@"Score:1
[huis][huis]
[k002][k001]", tp, Dir, "002x002_+000", 60);
        }

        [TestMethod]
        public void Main_003x002_Plus001_()
        {
            // On this 3 by 2 grid the house fills two cells of the top row, and k004 appears in
            // both rows of the first column.
            TuinAssert.ProgramDidRun(
@"Score:8
[k004][huis][huis]
[k004][k001][k003]", tp, Dir, "003x002_+001", 60);
        }					
    }
}
