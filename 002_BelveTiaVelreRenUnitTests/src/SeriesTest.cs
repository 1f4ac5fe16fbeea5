/*
 * Tests Series.NextPermutation by counting the arrangements it steps through in place, starting
 * from the array Series.CreateDistinct(n) returns. The starting array is recorded first, then each
 * call that returns true is recorded, and the loop ends on the first false. For distinct values
 * the expected counts are n! (6, 24, 120, 720), so the tests rely on CreateDistinct giving the
 * arrangement that NextPermutation treats as first. The last test only times a full run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests
{
    [TestClass]
    public class SeriesTest
    {
        [TestMethod]
        public void NextPermutation_length3_6()
        {
            var data = Series.CreateDistinct(3);
            var x = new List<int[]>();
            // ToArray takes a snapshot because NextPermutation rearranges data itself. Adding data
            // directly would fill the list with the same array many times.
            x.Add(data.ToArray());
            while (Series.NextPermutation(data))
            {
                x.Add(data.ToArray());
            }
            Assert.AreEqual(6,x.Count);
        }
        [TestMethod]
        public void NextPermutation_length4_24()
        {
            var data = Series.CreateDistinct(4);
            var x = new List<int[]>();
            x.Add(data.ToArray());
            while (Series.NextPermutation(data))
            {
                x.Add(data.ToArray());
            }
            Assert.AreEqual(24, x.Count);
        }
        [TestMethod]
        public void NextPermutation_length5_120()
        {
            var data = Series.CreateDistinct(5);
            var x = new List<int[]>();
            x.Add(data.ToArray());
            while (Series.NextPermutation(data))
            {
                x.Add(data.ToArray());
            }
            Assert.AreEqual(120, x.Count);
        }
        [TestMethod]
        public void NextPermutation_length5With4distinct_60()
        {
            // The values start in ascending order with 3 repeated. That gives 5!/2! = 120/2 = 60
            // arrangements, so orders that differ only by swapping the two 3s count once.
            var data = new []{0,1, 2, 3, 3 };
            var x = new List<int[]>();
            x.Add(data.ToArray());
            while (Series.NextPermutation(data))
            {
                x.Add(data.ToArray());
            }
            Assert.AreEqual(60, x.Count);
        }
        [TestMethod]
        public void NextPermutation_length6_720()
        {
            var data = Series.CreateDistinct(6);
            var x = new List<int[]>();
            x.Add(data.ToArray());
            while (Series.NextPermutation(data))
            {
                x.Add(data.ToArray());
            }
            Assert.AreEqual(720, x.Count);
        }
        [TestMethod]
        public void NextDistinct_length4_()
        {
            var data = Series.CreateDistinct(4);
            var x = new List<int[]>();
            x.Add(data.ToArray());
            while (Series.NextPermutation(data))
            {
                x.Add(data.ToArray());
            }
            Assert.AreEqual(24, x.Count);
        }
        [TestMethod]
        public void Next_length12_()
        {
            var sw = new Stopwatch();
            var data = Series.CreateDistinct(12);
            sw.Start();
            // With 12 elements the loop steps through 12! = 479,001,600 arrangements. No snapshot
            // is taken here, so only the stepping itself is timed.
            while (Series.NextPermutation(data))
            {
            }
            sw.Stop();
            Console.WriteLine(sw.ElapsedMilliseconds);
        }
        
    }
}
