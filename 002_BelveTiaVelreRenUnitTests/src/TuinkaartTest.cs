/*
 * Tests Tuinkaart's name lookup and its resource, sun-side and wind-side scores on cards turned
 * into numbers by KaartType. It also holds two tests that print entry lists for Tuinkaart's lookup
 * tables instead of asserting. GetResourceScore takes the needing card first and the supplying
 * card second, and scores one point per needed resource the supplier delivers.
 */
using System.Linq;
using BelveTia.VelreRen.Solvers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests
{
	[TestClass]
	public class TuinkaartTest
	{

		[TestMethod]
		public void Naam_Huis_huis()
		{
			// Arrange.
			int index = TestInstances.Huis;

			// Act.
			string strKaart = Tuinkaart.Naam(index);

			// Assert.
			Assert.AreEqual("huis", strKaart);
		}

		[TestMethod]
		public void Int_StringEmpty_0()
		{
			// An empty name maps to 0, the value the generator filters out as an empty card.
			string strKaart = string.Empty;

			// Act.
			int index = Tuinkaart.Int(strKaart);

			// Assert.
			Assert.AreEqual(0, index);
		}

		[TestMethod]
		public void GetResourceScore_HuisVanWindmolen_1()
		{
			int huis = TestInstances.Huis;
			int wind = TestInstances.Windmolen;

			int score = Tuinkaart.GetResourceScore(huis, wind);

			Assert.AreEqual(1, score);
		}

		[TestMethod]
		public void GetResourceScore_WindmolenVanHuis_0()
		{
			int huis = TestInstances.Huis;
			int wind = TestInstances.Windmolen;

			// Reversed, the score is 0: Windmolen needs nothing that Huis delivers.
			int score = Tuinkaart.GetResourceScore(wind, huis);

			Assert.AreEqual(0, score);
		}

		[TestMethod]
		public void GetResourceScore_HuisVanHuistoevoer_3()
		{
			KaartType huistoevoerType = new KaartType
			{
				Aantal = 1,
				Naam = "huistoevoer",
				Levert = ResourceType.water | ResourceType.afvalwater | ResourceType.plantenresten
			};

			int huis = TestInstances.Huis;
			int huistoevoer = huistoevoerType.GetKaarten()[0];

			// Huistoevoer delivers exactly the three resources Huis needs, so the score is 3.
			int score = Tuinkaart.GetResourceScore(huis, huistoevoer);

			Assert.AreEqual(3, score);
		}

		[TestMethod]
		public void GetResourceScore_SetsBovenDeLijst_AantalResources()
		{
			// Three high resources (1792 = bits 8, 9 and 10) and five resources (31) both score one
			// point per shared resource.
			Assert.AreEqual(3, Tuinkaart.GetResourceScore(1792, 1792 << 16));
			// 31 is the five lowest bits; the supplier side is again shifted 16 bits to the left.
			Assert.AreEqual(5, Tuinkaart.GetResourceScore(31, 31 << 16));
		}

		[TestMethod]
		public void GetZonzijdeScore_SchaduwNodigZonGeleverd_Min1()
		{
			KaartType schaduwNodig = new KaartType
			{
				Aantal = 1,
				Naam = "schaduwnodig",
				Schaduw = BeschikbaarType.nodig
			};
			KaartType zonlevert = new KaartType
			{
				Aantal = 1,
				Naam = "zonlevert",
				Zon = BeschikbaarType.levert
			};

			int nodig = schaduwNodig.GetKaarten()[0];
			int geleverd = zonlevert.GetKaarten()[0];

			// Needing shade next to a card that delivers sun costs a point.
			int score = Tuinkaart.GetZonzijdeScore(nodig, geleverd);

			Assert.AreEqual(-1, score);
		}

		[TestMethod]
		public void GetWindzijdeScore_WindNodigWindGeleverd_Plus1()
		{
			int wind = TestInstances.Windmolen;
			KaartType windlevert = new KaartType
			{
				Aantal = 1,
				Naam = "windlevert",
				Wind = BeschikbaarType.levert
			};

			int geleverd = windlevert.GetKaarten()[0];

			// Windmolen needs wind and the other card delivers it, which gives a point.
			int score = Tuinkaart.GetWindzijdeScore(wind, geleverd);

			Assert.AreEqual(1, score);
		}

		[TestMethod]
		public void GenerateVraagtLevertMatch_None_ConsoleWriteLine()
		{
			// The eleven single resource bits; mx = 2048 covers every combination of them.
			int[] rint = { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024 };
			System.Console.WriteLine("            #region entries");
			System.Console.WriteLine();
			int j = 0;
			int mx = rint.Last() * 2;
			for (int i = 0; i < mx; i++)
			{
				foreach (int q in rint)
				{
					if ((i & q) != 0)
					{
						j++;
					}
				}
				// Only sets of at most four resources are printed, each with its bit count; e.g. i
				// = 7 prints { 0x007, 3 }. These counts are the sizes GetResourceType looks up in
				// VraagtLevertMatch.
				if (j < 5)
				{
					System.Console.WriteLine("            // {0}", (ResourceType)i);
					System.Console.WriteLine("            { 0x" + i.ToString("X3") + ", " + j + " },");
				}
				j = 0;
			}
			System.Console.WriteLine();
			System.Console.WriteLine("            #endregion");
		}

		[TestMethod]
		public void GenerateZonWindzijdMatch_None_ConsoleWriteLine()
		{
			string[] rs = { "Zonzijde", "Windzijde" };
			string[] zw = { "--", "Z-", "-S", "ZS", "--", "W-", "-B", "WB" };
			System.Console.WriteLine("            #region entries");
			System.Console.WriteLine();
			System.Console.WriteLine("            // Geen vraag of aanbod");
			System.Console.WriteLine();
			System.Console.WriteLine("            // Nodig: --, levert: --");
			System.Console.WriteLine("            { 0x00000000, 0 },");
			for (int s = 0; s < 2; s++)
			{
				System.Console.WriteLine();
				System.Console.WriteLine("            // {0}", rs[s]);
				System.Console.WriteLine();
				for (int i = 1; i < 16; i++)
				{
					// i runs over the 15 non-empty pairs: the low two bits are the needed flags
					// and the next two bits are the delivered flags.
					int n = i & 3;
					int l = (i >> 2) & 3;
					// Needed flags sit at bit 11 for sun and bit 13 for wind, with delivered flags
					// 16 bits higher. For example, i = 5 with s = 0 gives 0x800 + 0x08000000 and
					// prints 0x08000800.
					int vn = n << (11 + s * 2);
					int vl = l << (27 + s * 2);

					int vs = 0;
					// Each flag in the needed pair adds one if the delivered pair has the same
					// flag and subtracts one if it has the other flag.
					if (n != 0)
					{
						if ((n & (int)BeschikbaarType.nodig) == (int)BeschikbaarType.nodig)
						{
							if ((l & (int)BeschikbaarType.nodig) == (int)BeschikbaarType.nodig)
							{
								vs++;
							}
							if ((l & (int)BeschikbaarType.levert) == (int)BeschikbaarType.levert)
							{
								vs--;
							}
						}
						if ((n & (int)BeschikbaarType.levert) == (int)BeschikbaarType.levert)
						{
							if ((l & (int)BeschikbaarType.levert) == (int)BeschikbaarType.levert)
							{
								vs++;
							}
							if ((l & (int)BeschikbaarType.nodig) == (int)BeschikbaarType.nodig)
							{
								vs--;
							}
						}
					}

					int bl = vn + vl;
					// zw maps the two bits to letters, offset by four for the wind side; e.g. s =
					// 1 and n = 1 prints W-.
					System.Console.WriteLine("            // Nodig: {0}, levert: {1} ({2})", zw[n + s * 4], zw[l + s * 4], bl);
					System.Console.WriteLine("            { 0x" + bl.ToString("X8") + ", " + vs + " },");
				}
			}
			System.Console.WriteLine();
			System.Console.WriteLine("            #endregion");
		}
	}
}
