/*
 * Loads the two ini fixtures from the Input folder under the test output directory and parses each
 * into TuinInstructie values with TuinInstructie.Create. It then builds a Spel from them and
 * checks where the house lands on the board and which other cards the game holds, in which order.
 */
namespace BelveTia.VelreRen.UnitTests
{
    using System.IO;
    using System.Linq;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class SpelTest
    {
        [TestMethod]
        public void Create_SimpleIni_AreEqual()
        {
            using (var sr = new StreamReader(Path.Combine(System.AppContext.BaseDirectory, "Input", "Simple.ini")))
            {
                // StringSplitOptions.None keeps blank lines as empty strings, so
                // TuinInstructie.Create receives every line of the file as it stands.
                var input = sr.ReadToEnd().Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                TuinInstructie[] instructies = TuinInstructie.Create(input);
                var spel = Spel.Create(instructies);

                // The house stands on its two fields; the other cards once per aantal.
                Assert.AreEqual("huis", Tuinkaart.Naam(spel.Speelveld.Raster[0, 0].Kaart));
                Assert.AreEqual("huis", Tuinkaart.Naam(spel.Speelveld.Raster[1, 0].Kaart));
                Assert.AreEqual("vijver,vijver", string.Join(",", spel.Kaarten.Select(Tuinkaart.Naam)));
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

                // Places the second card on field [1, 2].
                spel.Speelveld.Raster[1, 2].Kaart = spel.Kaarten[1];

                Assert.AreEqual("huis", Tuinkaart.Naam(spel.Speelveld.Raster[1, 0].Kaart));
                Assert.AreEqual("huis", Tuinkaart.Naam(spel.Speelveld.Raster[2, 0].Kaart));
                // ResourceType values are combined with |, so the house field is expected to need
                // water and stroom together as one flag value.
                Assert.AreEqual(ResourceType.water | ResourceType.stroom, Tuinkaart.Nodig(spel.Speelveld.Raster[1, 0].Kaart));
                // Kaarten still lists all seven names after one of them was placed on [1, 2]
                // above, so placing a card on the board does not take it out of this array.
                Assert.AreEqual("vijver,vijver,vijver,windmolen,windmolen,boomgaard,boomgaard", string.Join(",", spel.Kaarten.Select(Tuinkaart.Naam)));
            }
        }
    }
}
