/*
 * Places cards on the free fields of a garden, then raises the total score by local search. Init
 * orders the unplaced cards and seeds a breadth-first frontier with the neighbours of the first
 * house field. The first DoTicks call fills the fields ring by ring outward from the house, giving
 * each field the best-scoring card still free. Later calls first try exchanging placed cards with
 * free ones, then swap cards between placed fields, and set Ready once neither step improves the
 * score. All scoring goes through UpdateScoreBurenAndSelf, which adjusts Spel.Speelveld.Score
 * incrementally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BelveTia.VelreRen.Solvers
{
    [DebuggerDisplay("{DebugToString()}")]
    public class HuisFirstSolver : ISolver
    {
        /// <summary>
        /// Breadth-first frontier of fields still to fill; DoneVrijeVelden ensures each field
        /// enters it at most once.
        /// </summary>
        Queue<Tuinveld> FillVrijeVelden { get; set; }
        /// <summary>
        /// Pool of cards on no field; cards are taken from the front and returned at the back.
        /// </summary>
        Queue<int> VrijeKaarten { get; set; }
        /// <summary>
        /// Marks fields already queued, indexed [X, Y] with the same dimensions as the Raster.
        /// </summary>
        bool[,] DoneVrijeVelden { get; set; }
        Tuinveld[] SortedVrijeVelden { get; set; }
        int Seed { get; set; }
        /// <summary>
        /// Index in SortedVrijeVelden where the pairwise swap search resumes.
        /// </summary>
        int Shuffle2KaartenPositie { get; set; }
        DateTime Einde { get; set; }

        public long Ticks { get; protected set; }
        public bool Ready { get; protected set; }
        public Spel Spel { get; protected set; }

        public int Score { get; protected set; }

        public void Init(Spel spel, DateTime end)
        {
            Spel = spel;

            // Once past this time, FillSpeelveld keeps the first card it tries on each remaining
            // field and compares no others.
            Einde = end.AddSeconds(-120);

            // Cards with the best match score for their two resource parts come first, so they are
            // tried first on the fields nearest the house.
            VrijeKaarten = new Queue<int>(spel.Kaarten.OrderByDescending(k => GetResourceScore(k)));

            Tuinveld huis = Spel.Speelveld.HuisKaarten[0];
            DoneVrijeVelden = new bool[Spel.Speelveld.Raster.GetLength(0), Spel.Speelveld.Raster.GetLength(1)];
            // The house field is marked as visited so it is never queued for a card.
            DoneVrijeVelden[huis.X, huis.Y] = true;
            FillVrijeVelden = new Queue<Tuinveld>(huis.Buren);
            foreach (var t in huis.Buren)
            {
                DoneVrijeVelden[t.X, t.Y] = true;
            }
            // SortVrijeVelden later reorders this array in place, so its length fixes how many
            // fields it holds.
            SortedVrijeVelden = spel.Speelveld.VrijeKaarten.ToArray();
        }


        /// <summary>
        /// Returns if done
        /// </summary>
        /// <returns>Returns true if done or when there is an improvement. False if there was no improvement.</returns>
        public bool DoTicks()
        {
            // The fill phase runs completely within one call, so every later call goes on to the
            // improvement phases.
            if (FillVrijeVelden.Count > 0)
            {
                return FillSpeelveld();
            }
            if (ShuffleVrijeKaarten())
            {
                return true;
            }
            // A position with no gain advances the cursor and returns false; any gain resets it to
            // 0, so earlier fields are tried again.
            if (Shuffle2KaartenPositie < SortedVrijeVelden.Length - 1)
            {
                if (ShuffleKaarten(Shuffle2KaartenPositie))
                {
                    Shuffle2KaartenPositie = 0;
                    return true;
                }
                Shuffle2KaartenPositie++;
                return false;
            }

            // Reached only when neither the free-card exchange nor a pairwise swap from any
            // position raises the score.
            Score = Spel.Speelveld.Score;
            Ready = true;
            return true;
        }

        bool FillSpeelveld()
        {
            List<int> done = new List<int>();
            while (FillVrijeVelden.Count > 0)
            {
                // Taking the count first makes one pass handle one ring; fields queued during the
                // pass wait for the next pass.
                int count = FillVrijeVelden.Count;
                for (int i = 0; i < count; i++)
                {
                    int bestScore = int.MinValue;
                    var t = FillVrijeVelden.Dequeue();
                    var vrijeKaartenCount = VrijeKaarten.Count;
                    // With no free cards left, the dequeued field stays unfilled and its
                    // neighbours are not queued, so the while loop drains the remaining fields one
                    // per pass.
                    if (vrijeKaartenCount == 0)
                    {
                        break;
                    }
                    // done holds the cards already tried on this field, so a returned card that
                    // reappears at the back is skipped instead of being tried again.
                    done.Clear();
                    for (int k = 0; k < vrijeKaartenCount; k++)
                    {
                        Ticks++;
                        int kaart = VrijeKaarten.Dequeue();
                        if (done.Contains(kaart))
                        {
                            // only once
                            VrijeKaarten.Enqueue(kaart);
                            continue;
                        }
                        done.Add(kaart);

                        int oldKaart = t.Kaart;
                        t.Kaart = kaart;
                        t.UpdateScoreBurenAndSelf(Spel.Speelveld);
                        // The first card always beats int.MinValue and is kept; a later card stays
                        // only if the total is at least as high, and the card it displaces goes
                        // back to the pool. Example: totals 10, 12, 12, 9 keep the first card,
                        // then the second, then the third, and reject the fourth.
                        if (Spel.Speelveld.Score > bestScore)
                        {
                            bestScore = Spel.Speelveld.Score;
                            // Leeg is never added to the pool.
                            if (oldKaart != Tuinkaart.Leeg)
                            {
                                VrijeKaarten.Enqueue(oldKaart);
                            }
                        }
                        else if (Spel.Speelveld.Score == bestScore)
                        {
                            if (oldKaart != Tuinkaart.Leeg)
                            {
                                VrijeKaarten.Enqueue(oldKaart);
                            }
                        }
                        else
                        {
                            VrijeKaarten.Enqueue(t.Kaart);
                            t.Kaart = oldKaart;
                            t.UpdateScoreBurenAndSelf(Spel.Speelveld);
                        }
                        // Stops only after the tried card is kept or returned, so no card is lost.
                        if (DateTime.Now > Einde)
                        {
                            break;
                        }
                    }

                    // fill buren of t
                    foreach (var b in t.Buren.Where(b => !DoneVrijeVelden[b.X, b.Y]))
                    {
                        // Marking a field when it is queued, rather than when it is filled, keeps
                        // a field shared by two filled neighbours from being queued twice.
                        FillVrijeVelden.Enqueue(b);
                        DoneVrijeVelden[b.X, b.Y] = true;
                    }

                }
            }
            // Always reports a change, even when the deadline cut the fill short.
            return true;
        }

        bool ShuffleKaarten(int positie)
        {
            int improvements = 0;
            // Each swap is compared with the score on entry, not with the score after earlier kept
            // swaps.
            int oldScore = Spel.Speelveld.Score;

            var t1 = SortedVrijeVelden[positie];
            for (int i2 = positie + 1; i2 < SortedVrijeVelden.Length; i2++)
            {
                Ticks++;
                var t2 = SortedVrijeVelden[i2];
                int k1 = t1.Kaart;
                int k2 = t2.Kaart;
                // A swap leaves both cards on the board, so VrijeKaarten does not change.
                t1.Kaart = k2;
                t2.Kaart = k1;
                // Both fields are rescored because each change affects that field's own score and
                // its neighbours' scores.
                t1.UpdateScoreBurenAndSelf(Spel.Speelveld);
                t2.UpdateScoreBurenAndSelf(Spel.Speelveld);
                if (Spel.Speelveld.Score > oldScore)
                {
                    improvements++;
                }
                else
                {
                    t1.Kaart = k1;
                    t2.Kaart = k2;
                    t1.UpdateScoreBurenAndSelf(Spel.Speelveld);
                    t2.UpdateScoreBurenAndSelf(Spel.Speelveld);
                }
                // Returns after the third kept swap; with fewer gains, it returns only after every
                // later field has been tried.
                if (improvements > 2)
                {
                    return true;
                }
            }
            return improvements > 0;
        }

        bool ShuffleVrijeKaarten()
        {
            int oldScore = Spel.Speelveld.Score;

            // Counts the field's own card together with the pool, because rotating that many times
            // brings the original card back.
            int totalVrijeKaarten = VrijeKaarten.Count + 1;
            // An empty pool leaves nothing to exchange.
            if (totalVrijeKaarten == 1)
            {
                return false;
            }
            // When Ticks is a multiple of three, the fields are reordered so the lowest-scoring
            // ones are tried first.
            if (Ticks % 3 == 0) { SortVrijeVelden(); }
            foreach (var v in SortedVrijeVelden)
            {
                for (int i = 0; i < totalVrijeKaarten; i++)
                {
                    Ticks++;
                    // Each step puts the field's card at the back and takes the front one.
                    // Example: with pool [A,B] and C on the field, the steps place A, then B, then
                    // C again, leaving the pool [A,B] unchanged.
                    VrijeKaarten.Enqueue(v.Kaart);
                    v.Kaart = VrijeKaarten.Dequeue();
                    v.UpdateScoreBurenAndSelf(Spel.Speelveld);
                    // The first card that raises the total stays on the field, and the call
                    // reports a change.
                    if (Spel.Speelveld.Score > oldScore)
                    {
                        return true;
                    }
                }
                // Ticks is lowered once for each field cycled through completely, which shifts the
                // Ticks % 3 check in the next call.
                Ticks--;
            }
            return false;
        }

        void SortVrijeVelden()
        {
            int sortedVeldenIndex = 0;
            // Sorted by ascending field score; the source must yield exactly as many fields as the
            // array created in Init holds.
            foreach (var v in Spel.Speelveld.VrijeKaarten.OrderBy(v => v.Score))
            {
                SortedVrijeVelden[sortedVeldenIndex++] = v;
            }
        }

        static int GetResourceScore(int kaart)
        {
            // A card packs two resource parts, the low bits and the bits from 16 up, each masked
            // with MaskResources and looked up in VraagtLevertMatch; Init orders the cards by the
            // sum.
            return Tuinkaart.VraagtLevertMatch[kaart & Tuinkaart.MaskResources] + Tuinkaart.VraagtLevertMatch[(kaart >> 16) & Tuinkaart.MaskResources];
        }

        [ExcludeFromCodeCoverage]
        string DebugToString()
        {
            return string.Format("HuisFirstSolver: {0}", Score);
        }
    }
}
