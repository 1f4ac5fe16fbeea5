/*
 * Builds a game from a flat instruction stream: the garden comes from the whole stream, and the
 * cards come from blocks that each start at a card instruction and are expanded into copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveTia.VelreRen {
  public class Spel {
    public Tuin Speelveld { get; set; }
    public Int32[] Kaarten { get; set; }

    public static Spel Create(IEnumerable<TuinInstructie> instructions) {
      Spel res = new Spel();
      res.Speelveld = Tuin.Create(instructions);

      List<TuinInstructie> load = new List<TuinInstructie>();
      List<Int32> kaarten = new List<Int32>();
      KaartType createKaart;
      foreach(var instr in instructions) {
        if (instr.IsKaart) {
          // Nieuwe kaart, sla eerst de vorige op.
          if (load.Any(k => k.IsKaart)) {
            createKaart = KaartType.Create(load);
            kaarten.AddRange( createKaart.GetKaarten() );
          }
          load.Clear();
          load.Add(instr);
        }
        else {
          // Aanvullende instructie voor kaart.
          load.Add(instr);
        }
      }
      // Sla laatste kaart op.
      createKaart = KaartType.Create(load);
      kaarten.AddRange(createKaart.GetKaarten());

      // Opslag: Huis + Overige kaarten.
      res.Speelveld.SetHuis(kaarten.Single(kaart => Tuinkaart.Naam(kaart) == Tuinkaart.NaamHuis));
      res.Kaarten = kaarten.Where(kaart => Tuinkaart.Naam(kaart) != Tuinkaart.NaamHuis).ToArray();

      return res;
    }
  }
}
