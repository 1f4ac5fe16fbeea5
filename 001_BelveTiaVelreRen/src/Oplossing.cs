using System.Linq;
using System.Text;

namespace BelveTia.VelreRen
{
    /// <summary>
    /// Beschrijft een oplossing voor dit algortime.
    /// </summary>
    public class Oplossing
    {

        /// <summary>
        /// De tuin in oplossing formaat.
        /// </summary>
        public int[,] Tuin
        {
            get;
            set;
        }

        /// <summary>
        /// De score van deze tuin
        /// </summary>
        public int Score
        {
            get;
            set;
        }

        /// <summary>
        /// Het aantal verstreken ticks van dit algoritme.
        /// </summary>
        public long Ticks
        {
            get;
            set;
        }

        /// <summary>
        /// Update deze oplossing met een nieuwe tuin.
        /// </summary>
        /// <param name="tuin"></param>
        public void Update(Tuin tuin, long ticks)
        {
            // Tuin must already have the size of this raster, as Create sets it. Only the cards
            // are copied, and only the Score and Ticks passed in are kept.
            int rasterX = tuin.Raster.GetLength(0);
            int rasterY = tuin.Raster.GetLength(1);
            this.Score = tuin.Score;
            this.Ticks = ticks;

            for (int x = 0; x < rasterX; x++)
            {
                for (int y = 0; y < rasterY; y++)
                {
                    this.Tuin[x, y] = tuin.Raster[x, y].Kaart;
                }
            }
        }

        /// <summary>
        /// Maak een nieuwe oplossingsstructuur
        /// </summary>
        /// <param name="tuin"></param>
        /// <returns></returns>
        public static Oplossing Create(Tuin tuin, long ticks)
        {
            int rasterX = tuin.Raster.GetLength(0);
            int rasterY = tuin.Raster.GetLength(1);

            var result = new Oplossing
            {
                Tuin = new int[rasterX, rasterY],
                Score = tuin.Score,
                Ticks = ticks
            };

            for (int x = 0; x < rasterX; x++)
            {
                for (int y = 0; y < rasterY; y++)
                {
                    // Card values are copied, so later moves by the solver do not change this
                    // snapshot.
                    result.Tuin[x, y] = tuin.Raster[x, y].Kaart;
                }
            }

            return result;

        }

        /// <summary>
        /// Geef de tuin weer in string formaat.
        /// Score:000
        /// [%%%][%%%][%%%][%%%][%%%][%%%][%%%]
        /// [%%%][%%%][%%%][%%%][%%%][%%%][%%%]
        /// [%%%][%%%][%%%][%%%][%%%][%%%][%%%]
        /// [%%%][%%%][%%%][%%%][%%%][%%%][%%%]
        /// [%%%][%%%][%%%][%%%][%%%][%%%][%%%]
        /// [%%%][%%%][%%%][%%%][%%%][%%%][%%%]
        /// [%%%][%%%][%%%][%%%][%%%][%%%][%%%]
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.Append("Score:").Append(this.Score);

            // Rows are written from the highest y down, so y = 0 ends up as the bottom line of the
            // text.
            int tuinY = this.Tuin.GetLength(1) - 1;
            int tuinX = this.Tuin.GetLength(0);

            for (int y = tuinY; y >= 0; y--)
            {
                sb.AppendLine();

                for (int x = 0; x < tuinX; x++)
                {
                    sb.Append('[').Append(Tuinkaart.Naam(this.Tuin[x, y])).Append(']');
                }
            }

            return sb.ToString();
        }
    }
}
