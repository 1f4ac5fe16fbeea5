/*
 * Exercises Tuin, a grid of Tuinveld fields indexed [x, y], through construction, the neighbour
 * lists SetHuis builds, and scoring. After SetHuis, the house field at HuisX, HuisY stands for
 * both house fields in every neighbour list, and the second house field gets none. Score stays 0
 * until UpdateScore runs. UpdateScoreBurenAndSelf recomputes one field and its neighbours, and the
 * tests compare the result with a full UpdateScore through the DebugToString output.
 */
namespace BelveTia.VelreRen.UnitTests
{
    using System;
    using System.Linq;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class TuinTest
    {
        [TestMethod]
        public void Ctor_2x3_AreEqual()
        {
            // Arrange & Act
            var tuin = new Tuin(2, 3);
            // Assert
            Assert.IsNotNull(tuin);
        }

        [TestMethod]
        public void GetScore_1x2_AreEqual()
        {
            // Arrange & Act
            var exp = 1;
            var tuin = new Tuin(1, 2);
            // Raster is indexed [x, y] and the tuin is 1 wide and 2 high, so these two cards are
            // vertical neighbours.
            tuin.Raster[0, 0].Kaart = TestInstances.SchikdraadWeide;
            tuin.Raster[0, 1].Kaart = TestInstances.Windmolen;
            // Placing cards alone leaves Score at 0; only UpdateScore computes it, and it returns
            // the new total, here 1.
            Assert.AreEqual(0, tuin.Score, "Score voor update.");
            var act = tuin.UpdateScore();
            // Assert
            Assert.AreEqual(exp, act);
        }
        
        [TestMethod]
        public void SetHuis_4x3_AreEqual()
        {
            // Arrange
            var tuin = new Tuin(x: 4, y: 3) { HuisX = 1, HuisY = 1 };
            // Act
            tuin.SetHuis(TestInstances.Huis);
            // Assert
            var rc = tuin.Raster;
            var rc00 = rc[0, 0];
            var rc01 = rc[0, 1];
            var rc02 = rc[0, 2];
            var rc10 = rc[1, 0];
            var rc11 = rc[1, 1];
            var rc12 = rc[1, 2];
            var rc20 = rc[2, 0];
            var rc21 = rc[2, 1];
            var rc22 = rc[2, 2];
            var rc30 = rc[3, 0];
            var rc31 = rc[3, 1];
            var rc32 = rc[3, 2];
            // Buren are the up to eight fields around a field, Zonburen the fields on the row
            // below (y - 1, columns x - 1 to x + 1) and Windburen those in the column to the left
            // (x - 1, rows y - 1 to y + 1). A house field in range appears only as rc11, and only
            // once.
            this.BurenAreEqual(rc00, new[] { rc01, rc11, rc10 }, new Tuinveld[] { }, new Tuinveld[] { }, "[0, 0]");
            this.BurenAreEqual(rc01, new[] { rc02, rc12, rc11, rc10, rc00 }, new[] { rc00, rc10 }, new Tuinveld[] { }, "[0, 1]");
            this.BurenAreEqual(rc02, new[] { rc01, rc11, rc12 }, new[] { rc01, rc11 }, new Tuinveld[] { }, "[0, 2]");
            this.BurenAreEqual(rc10, new[] { rc00, rc01, rc11, rc20 }, new Tuinveld[] { }, new[] { rc00, rc01 }, "[1, 0]");
            // The house at [1, 1] and [2, 1] gathers the neighbours of both its fields: Zonburen
            // are the whole row y = 0, and Windburen include rc10 and rc12, which lie left of the
            // second house field.
            this.BurenAreEqual(rc11, new[] { rc00, rc01, rc02, rc10, rc12, rc20, rc22, rc30, rc31, rc32 }, new[] { rc00, rc10, rc20, rc30 }, new[] { rc00, rc01, rc02, rc10, rc12 }, "[huis1]");
            this.BurenAreEqual(rc12, new[] { rc01, rc02, rc11, rc22 }, new[] { rc01, rc11 }, new[] { rc01, rc02 }, "[1, 2]");
            this.BurenAreEqual(rc20, new[] { rc10, rc11, rc30, rc31 }, new Tuinveld[] { }, new[] { rc10, rc11 }, "[2, 0]");
            // The second house field [2, 1] keeps empty lists, since rc11 stands for the whole
            // house.
            this.BurenAreEqual(rc21, new Tuinveld[] { }, new Tuinveld[] { }, new Tuinveld[] { }, "[huis2]");
            this.BurenAreEqual(rc22, new[] { rc12, rc11, rc31, rc32 }, new[] { rc11, rc31 }, new[] { rc12, rc11 }, "[2, 2]");
            this.BurenAreEqual(rc30, new[] { rc20, rc11, rc31 }, new Tuinveld[] { }, new[] { rc20, rc11 }, "[3, 0]");
            this.BurenAreEqual(rc31, new[] { rc20, rc30, rc11, rc22, rc32 }, new[] { rc20, rc30 }, new[] { rc20, rc11, rc22 }, "[3, 1]");
            this.BurenAreEqual(rc32, new[] { rc11, rc22, rc31 }, new[] { rc11, rc31 }, new[] { rc22, rc11 }, "[3, 2]");
        }

        [TestMethod]
        public void UpdateScore_4x3_AreEqual()
        {
            // Arrange
            var tuin = new Tuin(x: 4, y: 3) { HuisX = 1, HuisY = 1 };
            tuin.SetHuis(TestInstances.Huis);
            tuin.Raster[0, 0].Kaart = TestInstances.Windmolen;
            tuin.Raster[0, 1].Kaart = TestInstances.Waterpomp;
            tuin.Raster[0, 2].Kaart = TestInstances.SchikdraadWeide;
            tuin.Raster[1, 0].Kaart = TestInstances.Boomgaard;
            tuin.Raster[1, 2].Kaart = TestInstances.Boomgaard;
            tuin.Raster[2, 0].Kaart = TestInstances.Groentetuin;
            tuin.Raster[2, 2].Kaart = TestInstances.Boomgaard;
            tuin.Raster[3, 0].Kaart = TestInstances.Boomgaard;
            tuin.Raster[3, 1].Kaart = TestInstances.Boomgaard;
            tuin.Raster[3, 2].Kaart = TestInstances.Waterpomp;

            // DebugToString prints the rows from the highest y down, which is why the windmill at
            // [0, 0] shows as the first item of the last line.
            var def = tuin.DebugToString().Replace(Environment.NewLine, "\r\n");
            Console.WriteLine(def);
            var expDef = "Score:0\r\n[schikdraadweide, 0][boomgaard, 0][boomgaard, 0][waterpomp, 0]\r\n[waterpomp, 0][huis, 0][huis, 0][boomgaard, 0]\r\n[windmolen, 0][boomgaard, 0][groentetuin, 0][boomgaard, 0]";
            Assert.AreEqual(expDef, def, "Before update.");
            // Act
            tuin.Raster[0, 0].UpdateScoreBurenAndSelf(tuin);
            var now = tuin.DebugToString().Replace(Environment.NewLine, "\r\n");
            Console.WriteLine(now);
            // Score is the sum of the field scores: after updating around the windmill at [0, 0],
            // only the waterpomp (1) and the house (8) changed, so 1 + 8 = 9.
            var exp = "Score:9\r\n[schikdraadweide, 0][boomgaard, 0][boomgaard, 0][waterpomp, 0]\r\n[waterpomp, 1][huis, 8][huis, 0][boomgaard, 0]\r\n[windmolen, 0][boomgaard, 0][groentetuin, 0][boomgaard, 0]";
            Assert.AreEqual(exp, now, "After update [0, 0].");
            // Act
            tuin.Raster[0, 1].UpdateScoreBurenAndSelf(tuin);
            now = tuin.DebugToString().Replace(Environment.NewLine, "\r\n");
            Console.WriteLine(now);
            // Updating [0, 1] adds the schikdraadweide (2) and the boomgaard at [1, 2] (-1): 9 + 2
            // - 1 = 10.
            exp = "Score:10\r\n[schikdraadweide, 2][boomgaard, -1][boomgaard, 0][waterpomp, 0]\r\n[waterpomp, 1][huis, 8][huis, 0][boomgaard, 0]\r\n[windmolen, 0][boomgaard, 0][groentetuin, 0][boomgaard, 0]";
            Assert.AreEqual(exp, now, "After update [1, 0].");
            // Act
            tuin.UpdateScore();
            now = tuin.DebugToString().Replace(Environment.NewLine, "\r\n");
            Console.WriteLine(now);
            // The full UpdateScore also reaches fields no partial update touched, [2, 0] (2), [3,
            // 0] (1) and [3, 1] (1): 10 + 4 = 14.
            exp = "Score:14\r\n[schikdraadweide, 2][boomgaard, -1][boomgaard, 0][waterpomp, 0]\r\n[waterpomp, 1][huis, 8][huis, 0][boomgaard, 1]\r\n[windmolen, 0][boomgaard, 0][groentetuin, 2][boomgaard, 1]";
            Assert.AreEqual(exp, now, "After update all.");
            // Act
            tuin.Raster[0, 0].Kaart = TestInstances.Boomgaard;
            tuin.Raster[2, 2].Kaart = TestInstances.Windmolen;
            // Updating only the two swapped fields also refreshes their neighbours: the waterpomp
            // at [0, 1] drops to 0 without the windmill, and the waterpomp at [3, 2] rises to 1
            // next to the new one.
            tuin.Raster[0, 0].UpdateScoreBurenAndSelf(tuin);
            tuin.Raster[2, 2].UpdateScoreBurenAndSelf(tuin);
            now = tuin.DebugToString().Replace(Environment.NewLine, "\r\n");
            Console.WriteLine(now);
            exp = "Score:12\r\n[schikdraadweide, 2][boomgaard, -1][windmolen, -2][waterpomp, 1]\r\n[waterpomp, 0][huis, 8][huis, 0][boomgaard, 0]\r\n[boomgaard, 0][boomgaard, 1][groentetuin, 2][boomgaard, 1]";
            Assert.AreEqual(exp, now, "After switch.");
            // Act
            tuin.UpdateScore();
            now = tuin.DebugToString().Replace(Environment.NewLine, "\r\n");
            Console.WriteLine(now);
            // The expectation is unchanged, so the two local updates already left the grid as a
            // full recompute does.
            exp = "Score:12\r\n[schikdraadweide, 2][boomgaard, -1][windmolen, -2][waterpomp, 1]\r\n[waterpomp, 0][huis, 8][huis, 0][boomgaard, 0]\r\n[boomgaard, 0][boomgaard, 1][groentetuin, 2][boomgaard, 1]";
            Assert.AreEqual(exp, now, "After switch All.");
        }
        
        /// <summary>
        /// Checks all three neighbour lists of one field against the expected sets; naam only
        /// labels the failure message.
        /// </summary>
        public void BurenAreEqual(Tuinveld act, Tuinveld[] buren, Tuinveld[] zon, Tuinveld[] wind, string naam)
        {
            this.ContainSameElements(act.Buren, buren, naam, "Buren");
            this.ContainSameElements(act.Zonburen, zon, naam, "Zonburen");
            this.ContainSameElements(act.Windburen, wind, naam, "Windburen");
        }

        public void ContainSameElements(Tuinveld[] act, Tuinveld[] exp, string naam, string tp)
        {
            // Equal length plus every expected item being present proves both arrays hold the same
            // fields when the expected items are distinct, whatever their order.
            Assert.AreEqual(
                act.Length,
                exp.Length,
                "Bij veld {0}, komen de lengtes voor {1} niet overeen.",
                naam,
                tp);
            for (int i = 0; i < exp.Length; i++)
            {
                // The message's {2} and {3} take the expected field's X and Y, so a failure names
                // the missing neighbour's position.
                Assert.IsTrue(
                    act.Contains(exp[i]),
                    "Bij veld {0} komt item [{2}, {3}] niet voor voor {1}.",
                    naam,
                    tp,
                    exp[i].X,
                    exp[i].Y);
            }
        }
    }
}
