/*
 * Turns one card's block of parsed instructions into a card type, then into packed integer cards.
 * Create takes the block's first instruction as the name and looks up optional attributes by
 * instruction name. GetKaart passes the type to Tuinkaart.Create, which packs the bits and records
 * the name in the lookup tables, and GetKaarten repeats that one value Aantal times.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BelveTia.VelreRen {
  [DebuggerDisplay("{DebugToString()}")]
  public class KaartType {
    public String Naam { get; set; }
    public Int32 Aantal { get; set; }
    public ResourceType Nodig { get; set; }
    public ResourceType Levert { get; set; }
    public BeschikbaarType Zon { get; set; }
    public BeschikbaarType Schaduw { get; set; }
    public BeschikbaarType Wind { get; set; }
    public BeschikbaarType Beschutting { get; set; }

    /// <summary>
    /// The subset must not be empty, because First supplies the card name.
    /// </summary>
    public static KaartType Create(List<TuinInstructie> subset) {
      String name = subset.First().Naam;
      // SingleOrDefault throws when the block holds the same attribute twice. A missing attribute
      // takes the type's default, so a block without aantal yields zero copies.
      Int32 aantal = ValueOrDefault<Int32>(subset.SingleOrDefault(instr => instr.Naam == "aantal"));
      ResourceType input = ValueOrDefault<ResourceType>(subset.SingleOrDefault(instr => instr.Naam == "input"));
      ResourceType output = ValueOrDefault<ResourceType>(subset.SingleOrDefault(instr => instr.Naam == "output"));
      BeschikbaarType zon = ValueOrDefault<BeschikbaarType>(subset.SingleOrDefault(instr => instr.Naam == "zon"));
      BeschikbaarType schaduw = ValueOrDefault<BeschikbaarType>(subset.SingleOrDefault(instr => instr.Naam == "schaduw"));
      BeschikbaarType wind = ValueOrDefault<BeschikbaarType>(subset.SingleOrDefault(instr => instr.Naam == "wind"));
      BeschikbaarType beschutting = ValueOrDefault<BeschikbaarType>(subset.SingleOrDefault(instr => instr.Naam == "windbeschutting"));

      KaartType res = new KaartType() {
        Naam = name,
        Aantal = aantal,
        Nodig = input,
        Levert = output,
        Zon = zon,
        Schaduw = schaduw,
        Wind = wind,
        Beschutting = beschutting
      };

      return res;
    }

    /// <summary>
    /// The stored value is cast straight to T, so it must already be that type. A missing
    /// instruction or a null value gives default(T).
    /// </summary>
    private static T ValueOrDefault<T>(TuinInstructie instruction) {
       if (instruction != null && instruction.Waarde != null)
        return (T)instruction.Waarde;
      return default(T);
    }

    public Int32 GetKaart() {
      return Tuinkaart.Create(this);
    }
    public List<Int32> GetKaarten() {
      List<Int32> res = new List<Int32>();
      // The card is encoded once, outside the loop, so the name tables are written once. Aantal 3
      // gives [k, k, k], and Aantal 0 or below gives an empty list.
      Int32 kaart = GetKaart();
      for(Int32 i = 0; i < this.Aantal; i++) {
        res.Add(kaart);
      }
      return res;
    }

    [ExcludeFromCodeCoverage]
    private String DebugToString() {
      return String.Format("[{0}], In: {1}, Out: {2}", Naam, Nodig, Levert);
    }
  }

 
}
