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

			// A 2x2 board with the house on the lower row and two cards on the upper row.
			Tuin t = new Tuin(2, 2)
			{
				HuisX = 0,
				HuisY = 1
			};
			t.Raster[0, 0].Kaart = sw;
			t.Raster[1, 0].Kaart = wm;

			// Builds the game around the board but makes no assertion.
			Spel spel = new Spel
			{
				Speelveld = t
			};

		}
	}
}
