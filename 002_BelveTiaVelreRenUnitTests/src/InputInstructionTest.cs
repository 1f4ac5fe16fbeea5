/*
 * Tests that TuinInstructie.Create turns one text line into a name, a value and a card flag, and
 * turns a whole file into an ordered list of instructions. A line written as name=number gives an
 * int, name=a,b gives an int array, and a bracketed name gives a card with no value. The file test
 * reads Simple.ini from the Input folder next to the test assembly and checks the names in order.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests
{
    [TestClass]
    public class InputInstructionTest
    {
        [TestMethod]
        public void Create_aantalIs2_AreEqual()
        {
            var ii = TuinInstructie.Create("aantal=2");
            Assert.AreEqual("aantal", ii.Naam);
            // The assertion compares as objects, so it passes only when the boxed value is an int
            // equal to 2.
            Assert.AreEqual(2, ii.Waarde);
            Assert.AreEqual(false, ii.IsKaart);
        }
        [TestMethod]
        public void Create_eerstehuisdeelIs3Comma3_AreEqual()
        {
            var ii = TuinInstructie.Create("eerstehuisdeel=3,14");
            Assert.AreEqual("eerstehuisdeel", ii.Naam);
            // Waarde holds a different type per instruction: an int above, an int array here and
            // null for cards below. It must be cast before it can be indexed.
            Assert.AreEqual(3, ((int[])ii.Waarde)[0]);
            Assert.AreEqual(14, ((int[])ii.Waarde)[1]);
            Assert.AreEqual(false, ii.IsKaart);
        }
        [TestMethod]
        public void Create_schuur_AreEqual()
        {
            var ii = TuinInstructie.Create("[schuur]");
            Assert.AreEqual("schuur", ii.Naam);
            Assert.AreEqual(null, ii.Waarde);
            Assert.AreEqual(true, ii.IsKaart);
        }
        [TestMethod]
        public void Create_lines_AreEqual()
        {
            using(var sr = new StreamReader(Path.Combine(AppContext.BaseDirectory, "Input", "Simple.ini")))
            {
                // The file is split on Environment.NewLine, so a file whose line endings differ
                // from the platform's comes through as one line. Blank lines and [speelveld] are
                // dropped.
                var lines = sr.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                var instructions = TuinInstructie.Create(lines);
                Assert.AreEqual("aantalveldenxas,aantalveldenyas,eerstehuisdeel,huis,aantal,input,output,vijver,aantal,input,output,zon",
                    string.Join(",", instructions.Select(i => i.Naam)));
                // The joined list has twelve names, so index 11 is the last one, zon, which must
                // carry BeschikbaarType.nodig.
                Assert.AreEqual(BeschikbaarType.nodig, instructions[11].Waarde);
            }
        }
    }
}
