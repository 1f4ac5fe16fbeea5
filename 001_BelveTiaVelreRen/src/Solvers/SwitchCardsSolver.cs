using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using BelveTia.VelreRen;

namespace BelveTia.VelreRen.Solvers
{
    [DebuggerDisplay("{DebugToString()}")]
    [Obsolete("Een vebeterde implementatie is de HuisFirstSolver", false)]
    public class SwitchCardsSolver : ISolver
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

            this.KaartCount = alleKaarten.Count;

            // Cards are ordered by GetResourceScoreTotal, highest first; the inner descending sort
            // breaks ties by the card value itself.
            alleKaarten = (
                from k in
                    (from k in alleKaarten orderby k descending select k)
                orderby GetResourceScoreTotal(k) descending
                select k
                ).ToList();

            // Sorteer de vrije velden.
            var centerX = Spel.Speelveld.Raster.GetLength(0) >> 1;
            var centerY = Spel.Speelveld.Raster.GetLength(1) >> 1;
            
            // Free fields are ordered by centre score, highest first. The loop below fills them
            // from the end of this array, so the strongest cards land on the fields with the
            // lowest centre score.
            this.SortedVrijeVelden = (
                from veld in spel.Speelveld.VrijeKaarten
                orderby veld.GetCentrumScore(centerX, centerY) descending 
                select veld
                ).ToArray();

            // ken de kaarten toe
            int i = 0;

            // The list was padded with 0 up to the number of free fields, so it is never shorter
            // than SortedVrijeVelden. When there are more cards than fields, i ends at the field
            // count and the remaining cards become unused.
            for (; i < SortedVrijeVelden.Length; i++)
            {
                // Assignment runs in reverse field order. With 5 fields, card 0 goes to index 4
                // and card 4 goes to index 0.
                SortedVrijeVelden[SortedVrijeVelden.Length - 1 - i].Kaart = alleKaarten[i];
            }

            // The starting score is a full recount. Later steps only update a field and its
            // neighbours, and they rely on this total being right.
            this.Score = spel.Speelveld.UpdateScore();

            // The cards that did not get a field. A swap in TestUnusedKaarten puts the replaced
            // card back into this array, so the total set of cards never changes.
            this.UnusedKaarten = alleKaarten.Skip(i).ToArray(); 
        }


        /// <summary>
        /// Voer één rekenactie uit. 
        /// </summary>
        /// <returns>true indien er een betere score gevonden is of het algoritme klaar is</returns>
        public bool DoTicks()
        {

            // zijn we klaar?
            if (this.VrijveldPointer >= SortedVrijeVelden.Length)
            {
                Ready = true;
                return true;
            }
            

            // Test 1: kijk of we een nieuwe kaart voor een veld kunnen gebruiken.
            var veld = SortedVrijeVelden[this.VrijveldPointer];
            
            // The operator || short-circuits, so field swaps are only tried when no unused card
            // improved the score. Any improvement sends the pointer back to the first field, and
            // the search ends only after a full pass finds nothing better.
            if (TestUnusedKaarten(veld) || TestVeldWissel(veld))
            {
                // Af en toe hersorteren wij het veld, om de beste kaarten op plekken te zetten die er nog niet zo goed uitzien
                if (Ticks % 3 == 0)
                    this.SortVrijeVelden();
                // Reset de pointers.
                this.VrijveldPointer = 0;
                return true;
            }

            // The current field has no improving move, so go on to the next one. Once the pointer
            // passes the last field, the next call reports Ready.
            this.VrijveldPointer++;
            ShuffleKaartCount = 2;
            
            return false;
        }

        /// <summary>
        /// Tries each distinct unused card on the field, the card already there included. It keeps
        /// the first one that raises the score; otherwise it puts back both the field and the
        /// array.
        /// </summary>
        private bool TestUnusedKaarten(Tuinveld veld)
        {

            // Seeding the list with the current card skips swapping a card for an equal value.
            // Duplicate unused cards are also tried only once.
            List<int> solvedKaarten = new List<int> { veld.Kaart };

            for (int i = 0; i < UnusedKaarten.Length; i++)
            {
                var k = UnusedKaarten[i];

                // Test of er nog nieuwe kaart in de mix zit.
                if (false == solvedKaarten.Contains(k))
                {
                    solvedKaarten.Add(k);

                    // Niet vergeten, we hebben een tik gebruikt.
                    Ticks++;

                    // Swap new with old.
                    var old = veld.Kaart;
                    var nieuw = k;

                    UnusedKaarten[i] = old;
                    veld.Kaart = nieuw;

                    // Only the changed field and its neighbours are rescored. This assumes
                    // Speelveld.Score is kept up to date by the same call.
                    veld.UpdateScoreBurenAndSelf(Spel.Speelveld);

                    // Als het resultaat beter is dan voorheen, keep dan up we new result.
                    var tempScore = Spel.Speelveld.Score;
                    // Only a strict improvement is kept, so swaps between cards of equal score are
                    // undone and the search cannot cycle on them.
                    if (tempScore > Score)
                    {
                        this.Score = tempScore;
                        return true;
                    }

                    // Anders gaan wij weer resetten.
                    veld.Kaart = old;
                    UnusedKaarten[i] = nieuw;

                    // The restore is scored again so the board total goes back to the last
                    // accepted value before the next card is tried.
                    veld.UpdateScoreBurenAndSelf(Spel.Speelveld);
                }
            }

            return false;
        }

        /// <summary>
        /// Test of het wisselen met andere vrije velden beter is.
        /// </summary>
        /// <param name="veld"></param>
        /// <returns></returns>
        private bool TestVeldWissel(Tuinveld veld)
        {
            // Test of we nog een beter resultaat kunnen krijgen door de kaarten van velden om te wisselen.
            for (int j = this.VrijveldPointer + 1; j < SortedVrijeVelden.Length; j++)
            {
                // k1 is read inside the loop. Every rejected swap is put back, so it equals
                // veld.Kaart on each pass.
                var k1 = veld.Kaart;
                var otherVeld = SortedVrijeVelden[j];
                var k2 = otherVeld.Kaart;

                // Kleine optimalisatie om ruilactitie alleen toe te staan als de kaarten verschillen.
                if (k2 != k1)
                {

                    // Niet vergeten, we hebben een tik gebruikt.
                    Ticks++;


                    // Wissel de kaarten met elkaar om.
                    SortedVrijeVelden[j].Kaart = k1;
                    veld.Kaart = k2;

                    // Both fields are rescored because each one's card changed, and they may be
                    // neighbours of each other.
                    veld.UpdateScoreBurenAndSelf(Spel.Speelveld);
                    SortedVrijeVelden[j].UpdateScoreBurenAndSelf(Spel.Speelveld);

                    // Als het resultaat beter is dan voorheen, keep dan up we new result.
                    var tempScore = Spel.Speelveld.Score;
                    if (tempScore > Score)
                    {
                        this.Score = tempScore;
                        return true;
                    }

                    // Anders gaan wij weer resetten.
                    veld.Kaart = k1;
                    SortedVrijeVelden[j].Kaart = k2;

                    // Passende score herberekenen we weer.
                    veld.UpdateScoreBurenAndSelf(Spel.Speelveld);
                    SortedVrijeVelden[j].UpdateScoreBurenAndSelf(Spel.Speelveld);
                }
            }

            return false;
        }

        /// <summary>
        /// Sorteer de vrije velden, op basis van hun score.
        /// </summary>
        private void SortVrijeVelden()
        {
            // Sorts free fields by current score, lowest first, so the weakest fields are visited
            // first after a reset. The array is refilled in place because VrijeKaarten holds the
            // same number of fields as SortedVrijeVelden.
            var sortedVelden = from v in Spel.Speelveld.VrijeKaarten orderby v.Score ascending select v;
            
            int i = 0;
            foreach (var v in sortedVelden)
            {
                this.SortedVrijeVelden[i++] = v;
            }
        }


        #endregion

        #region Locals

        /// <summary>
        /// De vrije velden die wij gaan onderzoeken.
        /// </summary>
        private Tuinveld[] SortedVrijeVelden
        {
            get;
            set;
        }

        /// <summary>
        /// Het aantal kaarten dat wij voor het opdracht hebben.
        /// </summary>
        private int KaartCount
        {
            get;
            set;
        }

        /// <summary>
        /// Het huidige veld dat wij onderzoeken.
        /// </summary>
        private int VrijveldPointer
        {
            get;
            set;
        }

        /// <summary>
        /// De hoeveelheid kaarten die wij gaan shufflen.
        /// </summary>
        private int ShuffleKaartCount
        {
            get;
            set;
        }

        /// <summary>
        /// De kaarten die op dit moment niet gebruikt worden.
        /// </summary>
        private int[] UnusedKaarten
        {
            get;
            set;
        }

        #endregion

        #region Statics

        /// <summary>
        /// Teltwee om het aantal resource nodes te tellen.
        /// </summary>
        /// <param name="kaart"></param>
        /// <returns></returns>
        public static int GetResourceScoreTotal(int kaart)
        {
            // The low 11 bits and bits 16 to 26 of a card each index VraagtLevertMatch. The upper
            // part counts twice. For example, lookups of 1 and 3 give 1 + (3 << 1) = 7.
            return Tuinkaart.VraagtLevertMatch[kaart & Tuinkaart.MaskResources] +
                (Tuinkaart.VraagtLevertMatch[(kaart >> 16) & Tuinkaart.MaskResources] << 1);
        }

        #endregion


        [ExcludeFromCodeCoverage]
        private string DebugToString()
        {
            return "SwitchCardsSolver: " + this.Score;
        }
    }
}
