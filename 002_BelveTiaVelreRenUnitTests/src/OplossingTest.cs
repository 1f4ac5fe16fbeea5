using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests
{
	[TestClass]
	public class OplossingTest
	{
		[TestMethod]
		public void ToString_2x2_AreEqual()
		{
			int sw = TestInstances.SchikdraadWeide;
			int wm = TestInstances.Windmolen;
			int hs = TestInstances.Huis;

			// A 2x2 board with the house on row 1 and two cards on row 0, which prints last.
			Tuin t = new Tuin(2, 2)
			{
				HuisX = 0,
				HuisY = 1
			};
			t.SetHuis(hs);
			t.Raster[0, 0].Kaart = sw;
			t.Raster[1, 0].Kaart = wm;

			Spel spel = new Spel
			{
				Speelveld = t
			};

			string exp = "Score:0\n[huis][huis]\n[schikdraadweide][windmolen]";
			Assert.AreEqual(exp.Replace("\n", System.Environment.NewLine), Oplossing.Create(spel.Speelveld, 0).ToString());
		}
	}
}
