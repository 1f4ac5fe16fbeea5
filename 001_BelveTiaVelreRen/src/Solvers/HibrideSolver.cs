using System.Diagnostics.CodeAnalysis;
using System;
using System.Linq;

namespace BelveTia.VelreRen.Solvers
{
    /// <summary>
    /// Een lafaards algoritme welke uitkijkt naar de grootte van het veld, en het 
    /// beste soort algoritme daarmee uitkiest.
    /// </summary>
    public class HibrideSolver : ISolver
    {

        protected ISolver Underlying
        {
            get;
            set;
        }

        #region ISolver Members

        /// <summary>
        /// Het aantal verstreken ticks
        /// </summary>
        public long Ticks
        {
            get
            {
                return this.Underlying.Ticks;
            }
        }

        /// <summary>
        /// Is het algoritme klaar
        /// </summary>
        public bool Ready
        {
            get
            {
                return this.Underlying.Ready;
            }
        }

        /// <summary>
        /// Het te onderzoeken spel en de tuin
        /// </summary>
        public Spel Spel
        {
            get
            {
                return this.Underlying.Spel;
            }
        }

        /// <summary>
        /// De hoogste score tot nu toe
        /// </summary>
        public int Score
        {
            get
            {
                return this.Underlying.Score;
            }
        }

        #endregion

        #region ISolver Members


        /// <summary>
        /// Initialiseer het search algoritme
        /// </summary>
        /// <param name="spel">Het spel met kaarten en speelveld</param>
        /// <param name="end">Het eindtijdstip waarop dit algoritme klaar moet zijn</param>
        public void Init(Spel spel, DateTime end)
        {
            // Fewer than 12 cards and fields together use the exhaustive permutation search. For
            // 12 or more the number of orderings is too large, so HuisFirstSolver is used.
            if (Math.Max(spel.Kaarten.Length, spel.Speelveld.VrijeKaarten.Length) < 12)
            {
                this.Underlying = new BruteForceSolver();
            }
            else
            {
                this.Underlying = new HuisFirstSolver();
            }

            this.Underlying.Init(spel, end);
        }


        /// <summary>
        /// Voer één rekenactie uit. 
        /// </summary>
        /// <returns>het resultaat van het onderliggende algoritme</returns>
        public bool DoTicks()
        {
            // Init must run first; until then Underlying is null and this throws.
            return this.Underlying.DoTicks();
        }


        #endregion

        [ExcludeFromCodeCoverage]
        private string DebugToString()
        {
            return "HibrideSolver: " + this.Score;
        }
    }
}
