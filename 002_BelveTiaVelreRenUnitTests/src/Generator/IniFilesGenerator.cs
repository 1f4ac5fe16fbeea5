/*
 * Builds a random card set for an x by y field and writes it as speelveld.ini and kaarten.ini in a
 * folder named after the arguments. Each random card type gets sun/shade and wind/shelter flags
 * and a needed and a delivered resource set, with Undouble splitting the bits the two share. Types
 * that encode to 0, or to the same number as an earlier type, are dropped. Counts are then raised
 * at random until they sum to x*y - 1 + plus, and the first type becomes huis. A fixed seed
 * reproduces the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BelveTia.VelreRen.UnitTests.Generator
{
	public class IniFilesGenerator
	{
		/// <param name="seed">Optional fixed seed for reproducible output.</param>
		public void Generate(int x, int y, int plus, int? seed = null)
		{
			Random rnd = seed == null ? new Random() : new Random(seed.Value);

			// Types drawn before duplicates are dropped: 10x10 gives 19, 5x4 gives 9.
			int kaartcount = (int)(Math.Max(x, y) * 1.9);
			// For 5x4 this is 19 + plus, e.g. 18 with plus -1.
			int reqsize = (x * y) - 1 + plus;

			List<KaartType> ktypes = new List<KaartType>();
			for (int i = 0; i < kaartcount; i++)
			{
				BeschikbaarType[] bszons = GetBeschikbaarType(rnd);
				BeschikbaarType[] bswinds = GetBeschikbaarType(rnd);
				ResourceType[] rs = Undouble(rnd, GetResourceType(rnd), GetResourceType(rnd));
				KaartType k = new KaartType
				{
					Aantal = 1,
					Naam = string.Format("k{0:000}", i),
					Nodig = rs[0],
					Levert = rs[1],
					Zon = bszons[0],
					Schaduw = bszons[1],
					Wind = bswinds[0],
					Beschutting = bswinds[1]
				};
				ktypes.Add(k);
			}
			//Remove duplicates and place house on top.
			ktypes = ktypes.Where(k => k.GetKaart() != 0).Distinct(new KaartTypeDistinct()).ToList();
			while (ktypes.Sum(k => k.Aantal) < reqsize)
			{
				// Next(1, Count) never returns 0, so huis keeps Aantal 1.
				ktypes[rnd.Next(1, ktypes.Count)].Aantal++;
			}
			KaartType tmpKaart = ktypes.First();
			tmpKaart.Naam = "huis";

			// Null is used for a negative plus because the number then formats with its own sign:
			// 5, 4, -1 gives 005x004_-001, while 5, 4, 3 gives 005x004_+003. The path is relative
			// to the working directory.
			string subpath = string.Format("{0:000}x{1:000}_{2}{3:000}", x, y, plus < 0 ? default(string) : "+", plus);
			Directory.CreateDirectory(subpath);
			using (StreamWriter sw = new StreamWriter(Path.Combine(subpath, "speelveld.ini")))
			{
				sw.WriteLine("[{0}]", "speelveld");
				sw.WriteLine("aantalveldenxas={0}", x);
				sw.WriteLine("aantalveldenyas={0}", y);
				sw.WriteLine("eerstehuisdeel={0},{1}", rnd.Next(1, x), rnd.Next(1, y + 1));
			}
			using (StreamWriter sw = new StreamWriter(Path.Combine(subpath, "kaarten.ini")))
			{
				foreach (KaartType kaart in ktypes)
				{
					sw.WriteLine("[{0}]", kaart.Naam);
					sw.WriteLine("aantal={0}", kaart.Aantal);
					sw.WriteLine("input={0}", ToString(kaart.Nodig));
					sw.WriteLine("output={0}", ToString(kaart.Levert));
					sw.WriteLine("zon={0}", ToString(kaart.Zon));
					sw.WriteLine("schaduw={0}", ToString(kaart.Schaduw));
					sw.WriteLine("wind={0}", ToString(kaart.Wind));
					sw.WriteLine("windbeschutting={0}", ToString(kaart.Beschutting));
					sw.WriteLine();
				}
			}
		}

		private String ToString<T>(T val)
		{
			// Default values (no flags) are written as an empty value; otherwise spaces are
			// removed and beide is written out as nodig,levert.
			return !val.Equals(default(T)) ? val.ToString().Replace(" ", "").Replace("beide", "nodig,levert") : string.Empty;
		}

		// Mogelijkheid:
		// :1 1/3 [ ZS / WB ]
		// :2 1/3 [ Z- / W- ]
		// :3 1/3 [ -S / -B ]
		// :4 1/5 [ -- / -- ]

		private static BeschikbaarType[] GetBeschikbaarType(Random rnd)
		{
			BeschikbaarType[] bts = new BeschikbaarType[2];

			if (rnd.Next() % 5 == 0)
			{
				return bts;
			}

			switch (rnd.Next() % 3)
			{
				case 0: bts[0] |= BeschikbaarType.levert; break;
				case 1: bts[1] |= BeschikbaarType.levert; break;
			}
			switch (rnd.Next() % 3)
			{
				case 0: bts[0] |= BeschikbaarType.nodig; break;
				case 1: bts[1] |= BeschikbaarType.nodig; break;
			}

			return bts;
		}

		private ResourceType GetResourceType(Random rnd)
		{
			if (rnd.Next() % 11 == 0)
			{
				return ResourceType.geen;
			}

			int len = rnd.Next() % 4 + 1;
			var itms =
				from kp in Tuinkaart.VraagtLevertMatch
				where kp.Value == len
				select kp.Key;

			int[] arr = itms.ToArray();
			return (ResourceType)arr[rnd.Next(arr.Length)];
		}

		private ResourceType[] Undouble(Random rnd, ResourceType nodig, ResourceType levert)
		{
			int n = (int)nodig;
			int l = (int)levert;
			// Walks bits 1 to 11 (values 2 to 2048), and for each bit set in both sets one side
			// loses it at random; e.g. n = 6 and l = 4 share 4, which ends up in only one of them.
			for (int i = 1; i <= 11; i++)
			{
				int j = (1 << i);
				if ((n & j) > 0 && (l & j) > 0)
				{
					if (rnd.Next() % 2 == 0)
					{
						n ^= j;
					}
					else
					{
						l ^= j;
					}
				}
			}
			return new[] { (ResourceType)n, (ResourceType)l };
		}
	}
}
