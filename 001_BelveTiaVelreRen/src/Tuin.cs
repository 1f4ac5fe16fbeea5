using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelveTia.VelreRen
{
    /// <summary>
    /// Eeen raster van verschillende velden.
    /// </summary>
    [DebuggerDisplay("{DebugToString()}")]
    public class Tuin
    {

        /// <summary>
        /// Builds an x by y grid. At first every field counts as free; SetHuis later takes the
        /// house fields out.
        /// </summary>
        public Tuin(int x, int y)
        {
            this.Raster = new Tuinveld[x, y];
            
            List<Tuinveld> allFields = new List<Tuinveld>();
            
            int minX = 0;
            int minY = 0;
            int maxX = x - 1;
            int maxY = y - 1;
            
            for (int i = 0; i < x; i++)
                for (int j = 0; j < y; j++)
            {
                this.Raster[i,j] = new Tuinveld(i,j);
                allFields.Add(this.Raster[i,j]);
            }

            this.AlleVelden = allFields.ToArray();
            this.VrijeKaarten = allFields.ToArray();

            for (int i = 0; i < x; i++) {
                for (int j = 0; j < y; j++) {
                    // Neighbours outside the grid become null and are filtered out below, so edge
                    // fields have fewer neighbours.
                    Tuinveld buurLinks = i > minX ? this.Raster [i - 1, j] : null;
                    Tuinveld buurBoven = j < maxY ? this.Raster [i, j + 1] : null;
                    Tuinveld buurRechts = i < maxX ? this.Raster [i + 1, j] : null;
                    Tuinveld buurOnder = j > minY ? this.Raster [i, j - 1] : null;

                    Tuinveld zonBuurOnderLinks = i > minX && j > minY ? this.Raster [i - 1, j - 1] : null;
                    Tuinveld zonBuurBovenLinks = i > minX && j < maxY ? this.Raster [i - 1, j + 1] : null;
                    Tuinveld zonBuurOnderRechts = i < maxX && j > minY ? this.Raster [i + 1, j - 1] : null;
                    Tuinveld zonBuurBovenRechts = i < maxX && j < maxY ? this.Raster [i + 1, j + 1] : null;

                    // Buren lists the up-to-8 neighbours clockwise from the top. Zonburen is the
                    // row below (j - 1), and Windburen is the column to the left (i - 1).
                    this.Raster [i, j].Buren = new Tuinveld[] { buurBoven, zonBuurBovenRechts, buurRechts, zonBuurOnderRechts,
                        buurOnder, zonBuurOnderLinks, buurLinks, zonBuurBovenLinks
                    }.Where(v => v != null).ToArray();
                    this.Raster [i, j].Zonburen = new Tuinveld[] { zonBuurOnderLinks, buurOnder, zonBuurOnderRechts }.Where(v => v != null).ToArray();
                    this.Raster [i, j].Windburen = new Tuinveld[] { zonBuurBovenLinks, buurLinks, zonBuurOnderLinks }.Where(v => v != null).ToArray();
                }
            }

            
        }
        
        /// <summary>
        /// Huis x as
        /// </summary>
        public int HuisX
        {
            get;
            set;
        }

        /// <summary>
        /// Huis y as
        /// </summary>
        public int HuisY
        {
            get;
            set;
        }

        /// <summary>
        /// De totale tuincore
        /// </summary>
        public int Score
        {
            get;
            internal set;
        }

        /// <summary>
        /// Het raster van velden. 
        /// </summary>
        public Tuinveld[,] Raster
        {
            get;
            private set;
        }

        /// <summary>
        /// Alle bestaande velden
        /// </summary>
        public Tuinveld[] AlleVelden
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Alle vrije kaarten, waarop we kaarten mogen plaatsen
        /// </summary>
        public Tuinveld[] VrijeKaarten
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Alle velden waar wij het huis op willen plaatsen. Is maar twee lang.
        /// </summary>
        public Tuinveld[] HuisKaarten
        {
            get;
            private set;
        }

        /// <summary>
        /// Herbereken de scores voor alle velden.
        /// </summary>
        public int UpdateScore()
        {
            return this.AlleVelden.Sum(veld => veld.UpdateScore(this));
        }

        /// <summary>
        /// Zet het huis op de tuin, door de twee bovenste 
        /// tuinvelden gelijk te maken aan het huis, waardoor het
        /// huis effectief wordt geplaatst.
        /// </summary>
        /// <param name="huis"></param>
        public void SetHuis(int huis)
        {
            // Get the right correct houses.
            var huis0 = this.Raster[HuisX, HuisY];
            // The house covers HuisX and HuisX + 1 on row HuisY, so HuisX must be at most width -
            // 2.
            var huis1 = this.Raster[HuisX + 1, HuisY];

            huis0.Kaart = huis;
            huis1.Kaart = huis;

            this.HuisKaarten = new Tuinveld[] { huis0, huis1 };

            // Remove the end-house
            // the other one will be the big one :P
            this.AlleVelden = this.AlleVelden.Where(veld => veld != huis1).ToArray();
            this.VrijeKaarten = this.AlleVelden.Where(veld => veld != huis0).ToArray();

            foreach (var veld in this.VrijeKaarten)
            {
                // References to huis1 are swapped for huis0, and Distinct removes the double entry
                // for fields that bordered both halves.
                veld.Buren = SubsituutHuis1ByHuis0(veld.Buren, huis0, huis1);
                veld.Zonburen = SubsituutHuis1ByHuis0(veld.Zonburen, huis0, huis1);
                veld.Windburen = SubsituutHuis1ByHuis0(veld.Windburen, huis0, huis1);
            }

            // The merged neighbour list leaves out both halves, so the house is never counted as
            // its own neighbour.
            huis0.Buren = MergeBurenHuis0AndHuis1(huis0.Buren, huis1.Buren, huis0, huis1);
            huis0.Zonburen = MergeBurenHuis0AndHuis1(huis0.Zonburen, huis1.Zonburen, huis0, huis1);
            huis0.Windburen = MergeBurenHuis0AndHuis1(huis0.Windburen, huis1.Windburen, huis0, huis1);

            // de huisnummer twee wordt niet meer gebruikt, zet zodat niet meer gerkend wordt.
            huis1.Buren = new Tuinveld[0];
            huis1.Zonburen = new Tuinveld[0];
            huis1.Windburen = new Tuinveld[0];
        }

        /// <summary>
        /// Verwijder het tweede huisdeel en vervang door het eerste huisdeel.
        /// </summary>
        /// <param name="velden"></param>
        /// <param name="huis0"></param>
        /// <param name="huis1"></param>
        /// <returns></returns>
        private static Tuinveld[] SubsituutHuis1ByHuis0(Tuinveld[] velden, Tuinveld huis0, Tuinveld huis1)
        {
            var result = velden.ToList();

            if (result.Contains(huis1))
            {
                result.Remove(huis1);
                if (false == result.Contains(huis0)) result.Add(huis0);
            }

            return result.Distinct().ToArray();
        }

        /// <summary>
        /// Voeg de buren van beide huisdelen samen, zonder de huisdelen zelf.
        /// </summary>
        /// <param name="buren0"></param>
        /// <param name="buren1"></param>
        /// <param name="huis0"></param>
        /// <param name="huis1"></param>
        /// <returns></returns>
        private static Tuinveld[] MergeBurenHuis0AndHuis1(Tuinveld[] buren0, Tuinveld[] buren1, Tuinveld huis0, Tuinveld huis1)
        {
            var result = buren0.ToList();
            result.AddRange(buren1);
            result.Remove(huis0);
            result.Remove(huis1);

            return result.Distinct().ToArray();
        }

        /// <summary>
        /// Maak een nieuwe tuin aan op basis van raster instructies.
        /// </summary>
        /// <param name="instructions"></param>
        /// <returns></returns>
        public static Tuin Create(IEnumerable<TuinInstructie> instructions)
        {
            // Single throws if a setting is missing or appears twice. The Waarde values are cast
            // directly to int and int[].
            int x = (int)instructions.Single(instr => instr.Naam == "aantalveldenxas").Waarde;
            int y = (int)instructions.Single(instr => instr.Naam == "aantalveldenyas").Waarde;
            var eersteHuis = (int[])instructions.Single(instr => instr.Naam == "eerstehuisdeel").Waarde;
            
            // Input coordinates start at 1, so 1 is subtracted to get array indices.
            return new Tuin(x, y)
            {
                HuisX = eersteHuis[0] - 1,
                HuisY = eersteHuis[1] - 1
            };
        }

        /// <summary>
        /// Gets the current tuin as a string.
        /// </summary>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public string DebugToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Score:").Append(this.Score);

            int maxY = this.Raster.GetLength(1) - 1;
            int maxX = this.Raster.GetLength(0);

            for (int y = maxY; y >= 0; y--)
            {
                sb.AppendLine();

                for (int x = 0; x < maxX; x++)
                {
                    sb.AppendFormat("[{0}, {1}]", Tuinkaart.Naam(this.Raster[x, y].Kaart), this.Raster[x, y].Score);
                }
            }

            return sb.ToString();
        }
    }
}
