namespace BelveTia.VelreRen.UnitTests
{
    using System.IO;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class SpelTest
    {
        [TestMethod]
        public void Create_SimpleIni_AreEqual()
        {
            using (var sr = new StreamReader(Path.Combine(System.AppContext.BaseDirectory, "Input", "Simple.ini")))
            {
                // The file is split on Environment.NewLine only, so a file saved with other line
                // endings arrives as fewer, longer lines; None keeps empty lines in the array.
                var input = sr.ReadToEnd().Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                TuinInstructie[] instructies = TuinInstructie.Create(input);
                var spel = Spel.Create(instructies);
            }
        }

        [TestMethod]
        public void Create_TestSetIni_AreEqual()
        {
            using (var sr = new StreamReader(Path.Combine(System.AppContext.BaseDirectory, "Input", "TestSet.ini")))
            {
                var input = sr.ReadToEnd().Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                TuinInstructie[] instructies = TuinInstructie.Create(input);
                var spel = Spel.Create(instructies);

                // Places the second card on field [1, 2]; nothing is asserted, so this test only
                // fails if creation or placement throws.
                spel.Speelveld.Raster[1, 2].Kaart = spel.Kaarten[1];
            }
        }
    }
}
