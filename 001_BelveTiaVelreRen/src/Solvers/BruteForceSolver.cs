using System.Diagnostics.CodeAnalysis;
using System;
using System.Linq;

namespace BelveTia.VelreRen.Solvers
{
    public class BruteForceSolver : ISolver
    {

        #region ISolver Members

        /// <summary>
        /// Het aantal verstreken ticks
        /// </summary>
        public long Ticks
        {
            get;
            protected set;
        }

        /// <summary>
        /// Is het algoritme klaar
        /// </summary>
        public bool Ready
        {
            get;
            protected set;
        }

        /// <summary>
        /// Het te onderzoeken spel en de tuin
        /// </summary>
        public Spel Spel
        {
            get;
            protected set;
        }

        /// <summary>
        /// De beste tuinstructie tot nu toe.
        /// </summary>
        private int[] BesteKaarten
        {
            get;
            set;
        }

        /// <summary>
        /// De hoogste score tot nu toe
        /// </summary>
        public int Score
        {
            get;
            protected set;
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
            Spel = spel;
            
            // ---------------
            // kaarten sorteren
            // ----------------

            // kaarten toekennen aan velden


            var alleKaarten = spel.Kaarten.ToList();	

            // Vul de array aan met lege plaatsjes.
            while (alleKaarten.Count < spel.Speelveld.VrijeKaarten.Length)
            {
                alleKaarten.Add(Tuinkaart.Leeg);
            }

            // Sorted ascending, which is the first permutation. NextPermutation then walks through
            // every distinct ordering exactly once, even when cards repeat, such as the added
            // zeros.
            AlleKaarten = alleKaarten.OrderBy(k => k).ToArray();
            // Holds the arrangement last written to the board. It starts as all zeros, and only
            // positions that differ from it are written and rescored.
            this.ReeksBackup = new int[Spel.Speelveld.VrijeKaarten.Length];
            this.BesteKaarten = new int[Spel.Speelveld.VrijeKaarten.Length];
        }


        /// <summary>
        /// Voer één rekenactie uit. 
        /// </summary>
        /// <returns>true indien er een betere score gevonden is</returns>
        public bool DoTicks()
        {
            // The baseline is the score when this call starts, not the best ever seen. An
            // improvement returns right away and becomes the new baseline on the next call.
            var score = Spel.Speelveld.Score;

            while (false == Ready)
            {
                for (int i = 0; i < this.ReeksBackup.Length; i++)
                {
                    // Only the first VrijeKaarten.Length cards are placed. Cards past that point
                    // are still permuted, but they never reach the board.
                    if (this.ReeksBackup[i] != this.AlleKaarten[i])
                    {
                        Spel.Speelveld.VrijeKaarten[i].Kaart = this.AlleKaarten[i];
                        Spel.Speelveld.VrijeKaarten[i].UpdateScoreBurenAndSelf(this.Spel.Speelveld);
                    }
                }

                Ticks++;
                Array.Copy(this.AlleKaarten, this.ReeksBackup, this.ReeksBackup.Length);

                // This permutes to the next ordering after the current one has been applied, so
                // the last ordering is scored before Ready is set.
                Ready = (false == AlleKaarten.NextPermutation());

                if (Spel.Speelveld.Score > score)
                {
                    // Bewaar de beste kaarten en meld de verbetering.
                    this.Score = Spel.Speelveld.Score;
                    for (int i = 0; i < this.BesteKaarten.Length; i++)
                    {
                        this.BesteKaarten[i] = Spel.Speelveld.VrijeKaarten[i].Kaart;
                    }

                    return true;
                }
            }

            // Reached only once every permutation has been tried. The board gets the best cards
            // from the last improvement, then a full rescore.
            for (int i = 0; i < this.BesteKaarten.Length; i++)
            {
                Spel.Speelveld.VrijeKaarten[i].Kaart = this.BesteKaarten[i];
            }

            this.Spel.Speelveld.UpdateScore();
            return false;
        }


        #endregion

        #region Locals


        private int[] ReeksBackup
        {
            get;
            set;
        }

        private int[] AlleKaarten
        {
            get;
            set;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        private string DebugToString()
        {
            return "BruteForceSolver: " + this.Score;
        }
    }
}
