/*
 * Fixed card types for the tests. Each property builds a new KaartType on every read and returns
 * its number from GetKaart, so tests compare and score cards through those numbers. Properties
 * left unset, such as Aantal, keep their defaults.
 */
namespace BelveTia.VelreRen.UnitTests
{
	/// <summary>
	/// The resources are mainly just set random.
	/// </summary>
	public class TestInstances
	{
		/// <summary>
		/// Needs water, afvalwater and plantenresten, which the resource-score tests match against
		/// Windmolen and against a card delivering all three.
		/// </summary>
		public static int Huis
		{
			get
			{
				KaartType huis = new KaartType
				{
					Naam = "huis",
					Nodig = ResourceType.water | ResourceType.afvalwater | ResourceType.plantenresten,
					Levert = ResourceType.nectar | ResourceType.voedsel | ResourceType.bevruchting,
					Zon = BeschikbaarType.nodig,
					Schaduw = BeschikbaarType.levert,
					Beschutting = BeschikbaarType.beide
				};
				return huis.GetKaart();
			}
		}

		public static int SchikdraadWeide
		{
			get
			{
				KaartType schikdraadweide = new KaartType
				{
					Naam = "schikdraadweide",
					Nodig = ResourceType.water | ResourceType.voedsel | ResourceType.afvalwater,
					Levert = ResourceType.stro | ResourceType.stroom,
					Wind = BeschikbaarType.levert
				};
				return schikdraadweide.GetKaart();
			}
		}

		/// <summary>
		/// Delivers only water and needs wind. GetResourceScore(Huis, Windmolen) is 1 from that one
		/// shared resource, and the windzijde test pairs its wind need with a wind supplier.
		/// </summary>
		public static int Windmolen
		{
			get
			{
				KaartType windmolen = new KaartType
				{
					Naam = "windmolen",
					Levert = ResourceType.water,
					Wind = BeschikbaarType.nodig
				};
				return windmolen.GetKaart();
			}
		}

		public static int Waterpomp
		{
			get
			{
				KaartType waterpomp = new KaartType
				{
					Naam = "waterpomp",
					Nodig = ResourceType.water,
					Levert = ResourceType.afvalwater
				};
				return waterpomp.GetKaart();
			}
		}

		public static int Boomgaard
		{
			get
			{
				KaartType boomgaard = new KaartType
				{
					Naam = "boomgaard",
					Nodig = ResourceType.mest | ResourceType.plaagbestrijders | ResourceType.stroom,
					Levert = ResourceType.afdak | ResourceType.bevruchting | ResourceType.plantenresten,
					Zon = BeschikbaarType.nodig,
					Schaduw = BeschikbaarType.levert,
					Beschutting = BeschikbaarType.beide
				};
				return boomgaard.GetKaart();
			}
		}

		public static int Groentetuin
		{
			get
			{
				// Delivers the same set as Boomgaard but also needs afvalwater, needs shelter
				// rather than both, and sets no shade flag.
				KaartType groentetuin = new KaartType
				{
					Naam = "groentetuin",
					Nodig = ResourceType.mest | ResourceType.plaagbestrijders | ResourceType.stroom | ResourceType.afvalwater,
					Levert = ResourceType.afdak | ResourceType.bevruchting | ResourceType.plantenresten,
					Zon = BeschikbaarType.nodig,
					Beschutting = BeschikbaarType.nodig
				};
				return groentetuin.GetKaart();
			}
		}
	}
}
