using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BelveTia.VelreRen.Solvers {
  [Obsolete("Een vebeterde implementatie is de HuisFirstSolver", false)]
  [DebuggerDisplay("{DebugToString()}")]
  public class InnerCircleSolver : ISolver {
    public Int64 Ticks { get; protected set; }
    public Boolean Ready { get; protected set; }
    public Spel Spel { get; protected set; }
    public Int32 Score { get; protected set; }

    /// <summary>
    /// end is not used here.
    /// </summary>
    public void Init(Spel spel, DateTime end) {
      this.Spel = spel;
      // Gebruik als queue voor vrije kaarten-counter;
      VrijeKaarten = new Queue<int>(spel.Kaarten.OrderByDescending(k => GetResourceScore(k)));

      Int32 cntX = this.Spel.Speelveld.Raster.GetLength(0);
      Int32 cntY = this.Spel.Speelveld.Raster.GetLength(1);

      DoneVrijeVelden = new Boolean[cntX, cntY];
      // Starts from the grid center (e.g. 7x5 gives 3,2). When the house is there or next to it,
      // the fill starts at the house field instead.
      Tuinveld veldHuis = this.Spel.Speelveld.Raster[cntX >> 1, cntY >> 1];

      // Huis checken, deze moet in het midden liggen;
      bool slaKaartieOver = Tuinkaart.Naam(veldHuis.Kaart) == Tuinkaart.NaamHuis || veldHuis.Buren.Any(b => Tuinkaart.Naam(b.Kaart) == Tuinkaart.NaamHuis);
      if (slaKaartieOver) {
        veldHuis = this.Spel.Speelveld.HuisKaarten[0];
      } else {
        veldHuis.Kaart = VrijeKaarten.Dequeue();
      }
      DoneVrijeVelden[veldHuis.X, veldHuis.Y] = true;
      // The house field is marked too, so a fill from the centre never places a card on it.
      DoneVrijeVelden[this.Spel.Speelveld.HuisKaarten[0].X, this.Spel.Speelveld.HuisKaarten[0].Y] = true;
      
      // Breadth-first from the start field: direct neighbours go first and are marked, so no field
      // is queued twice.
      FillVrijeVelden = new Queue<Tuinveld>(veldHuis.Buren);
      foreach (var veld in veldHuis.Buren) DoneVrijeVelden[veld.X, veld.Y] = true;

      SortedVrijeVelden = spel.Speelveld.VrijeKaarten.ToArray();
    }

    /// <summary>
    /// One step per call: fill, then try swapping free cards in, then pairwise swaps. Ready is set
    /// only when none of these finds a gain.
    /// </summary>
    public Boolean DoTicks() {
      if (FillVrijeVelden.Count > 0) return FillSpeelveld();

      // Probeer eerst de vrije kaarten op de velden te wisselen;
      if (ShuffleVrijeKaarten()) return true;

      // Tries one start position per call. After a gain the scan restarts at 0, because earlier
      // pairs may now gain too.
      if (Shuffle2KaartenPositie < (SortedVrijeVelden.Length - 1)) {
        if (ShuffleKaarten(Shuffle2KaartenPositie)) {
          Shuffle2KaartenPositie = 0;
          return true;
        }
        else Shuffle2KaartenPositie++;
        return false;
      }

      // Zijn er onderhand géén veranderingen aan te brengen - stop dan maar;
      this.Score = this.Spel.Speelveld.Score;
      Ready = true;
      return true;
    }
    private Tuinveld[] SortedVrijeVelden { get; set; }
    private Queue<Tuinveld> FillVrijeVelden { get; set; }
    private Queue<Int32> VrijeKaarten { get; set; }
    private Boolean[,] DoneVrijeVelden { get; set; }
    private Int32 Seed { get; set; }
    private Int32 Shuffle2KaartenPositie { get; set; }

    private Boolean FillSpeelveld() {
      Int32 cnt, i, bestScore, kaart, vrijeKaarten, kaartStek;
      Tuinveld veld;
      while (FillVrijeVelden.Count > 0) {
        // Beperk de buren te lopen tot de lengte op dit moment in de queue - 'tijdelijk' toegevoegde buren mee nemen is onnodig;
        cnt = FillVrijeVelden.Count;
        for (i = 0; i < cnt; i++) {
          // Zet de score op de allerkleinst mogelijke waarde; We gaan op zoek naar de beste..
          bestScore = Int32.MinValue;

          // Pak de volgende buur helemaal naar achter van de buren (via dit pad nemen we de tuin rand voor rand aan).
          veld = FillVrijeVelden.Dequeue();

          vrijeKaarten = VrijeKaarten.Count;
          // Out of cards: the remaining queued fields keep their card, and the outer loop drains
          // them without placing any.
          if (vrijeKaarten == 0) break;
          // Each free card is tried once; tried cards go back to the end, so the count of free
          // cards stays the same.
          for(int j = 0; j < vrijeKaarten; j++) {
            Ticks++;
            // Pak de volgende vrije kaart.
            kaart = VrijeKaarten.Dequeue();

            // Wissel de kaarten om.
            kaartStek = veld.Kaart;
            veld.Kaart = kaart;
            veld.UpdateScoreBurenAndSelf(this.Spel.Speelveld);

            // Als de nieuwe kaart een betere uitkomst oplevert, zet die vast.
            if (this.Spel.Speelveld.Score > bestScore) {
              bestScore = this.Spel.Speelveld.Score;

              // Sla 'oude' kaart op in het aantal vrije kaart-geheugen;
              if (kaartStek != Tuinkaart.Leeg) VrijeKaarten.Enqueue(kaartStek);
            }
            // Als de score éven goed is, houd dan de nieuwe kaart;
            else if (this.Spel.Speelveld.Score == bestScore) {
              // Sla 'oude' kaart op in het aantal vrije kaart-geheugen;
              if (kaartStek != Tuinkaart.Leeg) VrijeKaarten.Enqueue(kaartStek);
            }
            // Is deze kaart niet slimmer gekozen, zet deze dan terug in de vrije kaarten;
            else {
              // Sla 'nieuwe' kaart weg in de vrije kaarten-geheugen; en pak de oude kaart terug;
              VrijeKaarten.Enqueue(veld.Kaart);
              // A worse card is undone and the card that was there before is put back.
              veld.Kaart = kaartStek;
              veld.UpdateScoreBurenAndSelf(this.Spel.Speelveld);
            }
          }
          // Als de kaart wordt bepaald, geef dan de aangrenzende velden een beurt.
          foreach (var buur in veld.Buren.Where(b => !DoneVrijeVelden[b.X, b.Y])) {
            FillVrijeVelden.Enqueue(buur);
            DoneVrijeVelden[buur.X, buur.Y] = true;
          }
        }
      }
      return true;
    }



    private Boolean ShuffleKaarten(Int32 positie) {
      Int32 bestScore = this.Spel.Speelveld.Score;
      Tuinveld veldOrigineel = SortedVrijeVelden[positie];


      for (Int32 j = positie + 1; j < SortedVrijeVelden.Length; j++) {
        Ticks++;

        // Haal het te vergelijken veld uit het array;
        Tuinveld veldVergelijken = SortedVrijeVelden[j];

        // Bewaar de huidige kaarten in het veld.
        int origKaart = veldOrigineel.Kaart;
        int vergKaart = veldVergelijken.Kaart;

        // Wissel beide velden met elkaar uit;
        veldOrigineel.Kaart = vergKaart;
        veldVergelijken.Kaart = origKaart;

        // Update de beide velden en, als gewenst, meteen de buren en hun score;
        veldOrigineel.UpdateScoreBurenAndSelf(this.Spel.Speelveld);
        veldVergelijken.UpdateScoreBurenAndSelf(this.Spel.Speelveld);

        // Controleer de score, en als deze hoger is dan kies in voor deze kaart.
        if (this.Spel.Speelveld.Score > bestScore) {
          return true;
        }
        // Is de score niet hoger, wissel terug en probeer er de volgende keer vast weer wat nuttigs van te maken!
        // Bewaar de huidige kaarten in het veld.
        veldOrigineel.Kaart = origKaart;
        veldVergelijken.Kaart = vergKaart;

        // Update de beide velden en, als gewenst, meteen de buren en hun score;
        veldOrigineel.UpdateScoreBurenAndSelf(this.Spel.Speelveld);
        veldVergelijken.UpdateScoreBurenAndSelf(this.Spel.Speelveld);
      }
      return false;
    }

    private Boolean ShuffleVrijeKaarten() {
      // Als er geen vrije kaarten zijn, probeer maar niet te sorteren want dat heeft geen zin.
      Int32 bestScore  = this.Spel.Speelveld.Score;
      // Plus one for the card already on the field, which is queued first and so can come back.
      int vrijeKaarten = this.VrijeKaarten.Count + 1;
      if (vrijeKaarten == 1) return false;

      // Sorteer de velden aesthetisch, zodat de beste velden - met het minste aantal 'score-buren' - prio hebben;
      SortVrijeVelden();

      // Pak van ieder nog onbekend veld (qua score wissel mogelijkheden) de score van de buren;
      foreach (var veld in SortedVrijeVelden) {
        for (int i = 0; i < vrijeKaarten; i++) {
          Ticks++;
          // Doe experimentele wissel met de kaarten op het veld.
          VrijeKaarten.Enqueue(veld.Kaart);
          veld.Kaart = VrijeKaarten.Dequeue();
          veld.UpdateScoreBurenAndSelf(this.Spel.Speelveld);

          // Controleer de score, en als deze hoger is dan kies in voor deze kaart.
          if (this.Spel.Speelveld.Score > bestScore) return true;
        }
        // Undoes the extra tick that was counted for the card being put back.
        Ticks--;
      }
      return false;
    }
    private void SortVrijeVelden() {
      // Sorteer de velden aesthetisch, zodat de beste velden - met het minste aantal 'score-buren' - prio hebben;
      Int32 sortedVeldenIndex = 0;
      // SortedVrijeVelden was sized in Init from the same source; a larger count here would
      // overflow the array.
      foreach (var veld in this.Spel.Speelveld.VrijeKaarten.OrderBy(v => v.Score)) {
        SortedVrijeVelden[sortedVeldenIndex++] = veld;
      }
    }
    private static Int32 GetResourceScore(Int32 kaart) {
      // Ranks a card by the table values of its needed and supplied sets.
      return Tuinkaart.VraagtLevertMatch[kaart & Tuinkaart.MaskResources] + Tuinkaart.VraagtLevertMatch[kaart >> 16 & Tuinkaart.MaskResources];
    }
    [ExcludeFromCodeCoverage]
    private String DebugToString() {
      return String.Format("InnerCircleSolver: {0}", Score);
    }
  }
}
