using System;
using System.Collections.Generic;
using System.Numerics;

namespace BelveTia.VelreRen {
  /// <summary>
  /// Packs one card into a single Int32: bits 0-10 hold the needed resources, bits 11-14 the sun,
  /// shade, wind and shelter needs, bits 16-26 the supplied resources, bits 27-30 the supplied
  /// sides. Bit 31 stays clear, so a card is never negative.
  /// </summary>
  public static class Tuinkaart {
    public const String NaamHuis = "huis";
    public const Int32 Leeg = 0;

    // Masks.
    public const Int32 MaskResources = 2047;
    /// <summary>
    /// The four side-need flags sit directly above MaskResources (2047 = bits 0-10), so Nodig can
    /// mask them off with MaskResources alone.
    /// </summary>
    public const Int32 Z_nodig = 2048;
    public const Int32 S_nodig = 4096;
    public const Int32 W_nodig = 8192;
    public const Int32 B_nodig = 16384;
    /// <summary>
    /// The supply flags are the resource bits shifted 16 further up; 134217728 is 2^27, clear of
    /// the supplied resources in bits 16-26.
    /// </summary>
    public const Int32 Z_levert = 134217728;
    public const Int32 S_levert = 268435456;
    public const Int32 W_levert = 536870912;
    public const Int32 B_levert = 1073741824;
    /// <summary>
    /// 6144 = Z_nodig | S_nodig; 402653184 = Z_levert | S_levert. The wind masks pair W and B the
    /// same way.
    /// </summary>
    public const Int32 MaskZonzijde = 6144;
    public const Int32 MaskSchaduwzijde = 402653184;
    public const Int32 MaskWindzijde = 24576;
    public const Int32 MaskBeschuttingzijde = 1610612736;

    // Tabellen.
    public static readonly Dictionary<String, Int32> IntTabel = new Dictionary<String,Int32>() {{"", 0}};
    public static readonly Dictionary<Int32, String> NaamTabel = new Dictionary<Int32, String>() {{0, String.Empty}};
    /// <summary>
    /// Keys are 11-bit resource sets and the value is the number of resources in the set. The
    /// static constructor adds the sets the list below leaves out (above 1608, or five or more bits).
    /// </summary>
    public static readonly Dictionary<Int32, Int32> VraagtLevertMatch = new Dictionary<Int32, Int32>() {{0,0},{1,1},{2,1},{3,2},{4,1},{5,2},{6,2},{7,3},{8,1},{9,2},{10,2},{11,3},{12,2},{13,3},{14,3},{15,4},{16,1},{17,2},{18,2},{19,3},{20,2},{21,3},{22,3},{23,4},{24,2},{25,3},{26,3},{27,4},{28,3},{29,4},{30,4},{32,1},{33,2},{34,2},{35,3},{36,2},{37,3},{38,3},{39,4},{40,2},{41,3},{42,3},{43,4},{44,3},{45,4},{46,4},{48,2},{49,3},{50,3},{51,4},{52,3},{53,4},{54,4},{56,3},{57,4},{58,4},{60,4},{64,1},{65,2},{66,2},{67,3},{68,2},{69,3},{70,3},{71,4},{72,2},{73,3},{74,3},{75,4},{76,3},{77,4},{78,4},{80,2},{81,3},{82,3},{83,4},{84,3},{85,4},{86,4},{88,3},{89,4},{90,4},{92,4},{96,2},{97,3},{98,3},{99,4},{100,3},{101,4},{102,4},{104,3},{105,4},{106,4},{108,4},{112,3},{113,4},{114,4},{116,4},{120,4},{128,1},{129,2},{130,2},{131,3},{132,2},{133,3},{134,3},{135,4},{136,2},{137,3},{138,3},{139,4},{140,3},{141,4},{142,4},{144,2},{145,3},{146,3},{147,4},{148,3},{149,4},{150,4},{152,3},{153,4},{154,4},{156,4},{160,2},{161,3},{162,3},{163,4},{164,3},{165,4},{166,4},{168,3},{169,4},{170,4},{172,4},{176,3},{177,4},{178,4},{180,4},{184,4},{192,2},{193,3},{194,3},{195,4},{196,3},{197,4},{198,4},{200,3},{201,4},{202,4},{204,4},{208,3},{209,4},{210,4},{212,4},{216,4},{224,3},{225,4},{226,4},{228,4},{232,4},{240,4},{256,1},{257,2},{258,2},{259,3},{260,2},{261,3},{262,3},{263,4},{264,2},{265,3},{266,3},{267,4},{268,3},{269,4},{270,4},{272,2},{273,3},{274,3},{275,4},{276,3},{277,4},{278,4},{280,3},{281,4},{282,4},{284,4},{288,2},{289,3},{290,3},{291,4},{292,3},{293,4},{294,4},{296,3},{297,4},{298,4},{300,4},{304,3},{305,4},{306,4},{308,4},{312,4},{320,2},{321,3},{322,3},{323,4},{324,3},{325,4},{326,4},{328,3},{329,4},{330,4},{332,4},{336,3},{337,4},{338,4},{340,4},{344,4},{352,3},{353,4},{354,4},{356,4},{360,4},{368,4},{384,2},{385,3},{386,3},{387,4},{388,3},{389,4},{390,4},{392,3},{393,4},{394,4},{396,4},{400,3},{401,4},{402,4},{404,4},{408,4},{416,3},{417,4},{418,4},{420,4},{424,4},{432,4},{448,3},{449,4},{450,4},{452,4},{456,4},{464,4},{480,4},{512,1},{513,2},{514,2},{515,3},{516,2},{517,3},{518,3},{519,4},{520,2},{521,3},{522,3},{523,4},{524,3},{525,4},{526,4},{528,2},{529,3},{530,3},{531,4},{532,3},{533,4},{534,4},{536,3},{537,4},{538,4},{540,4},{544,2},{545,3},{546,3},{547,4},{548,3},{549,4},{550,4},{552,3},{553,4},{554,4},{556,4},{560,3},{561,4},{562,4},{564,4},{568,4},{576,2},{577,3},{578,3},{579,4},{580,3},{581,4},{582,4},{584,3},{585,4},{586,4},{588,4},{592,3},{593,4},{594,4},{596,4},{600,4},{608,3},{609,4},{610,4},{612,4},{616,4},{624,4},{640,2},{641,3},{642,3},{643,4},{644,3},{645,4},{646,4},{648,3},{649,4},{650,4},{652,4},{656,3},{657,4},{658,4},{660,4},{664,4},{672,3},{673,4},{674,4},{676,4},{680,4},{688,4},{704,3},{705,4},{706,4},{708,4},{712,4},{720,4},{736,4},{768,2},{769,3},{770,3},{771,4},{772,3},{773,4},{774,4},{776,3},{777,4},{778,4},{780,4},{784,3},{785,4},{786,4},{788,4},{792,4},{800,3},{801,4},{802,4},{804,4},{808,4},{816,4},{832,3},{833,4},{834,4},{836,4},{840,4},{848,4},{864,4},{896,3},{897,4},{898,4},{900,4},{904,4},{912,4},{928,4},{960,4},{1024,1},{1025,2},{1026,2},{1027,3},{1028,2},{1029,3},{1030,3},{1031,4},{1032,2},{1033,3},{1034,3},{1035,4},{1036,3},{1037,4},{1038,4},{1040,2},{1041,3},{1042,3},{1043,4},{1044,3},{1045,4},{1046,4},{1048,3},{1049,4},{1050,4},{1052,4},{1056,2},{1057,3},{1058,3},{1059,4},{1060,3},{1061,4},{1062,4},{1064,3},{1065,4},{1066,4},{1068,4},{1072,3},{1073,4},{1074,4},{1076,4},{1080,4},{1088,2},{1089,3},{1090,3},{1091,4},{1092,3},{1093,4},{1094,4},{1096,3},{1097,4},{1098,4},{1100,4},{1104,3},{1105,4},{1106,4},{1108,4},{1112,4},{1120,3},{1121,4},{1122,4},{1124,4},{1128,4},{1136,4},{1152,2},{1153,3},{1154,3},{1155,4},{1156,3},{1157,4},{1158,4},{1160,3},{1161,4},{1162,4},{1164,4},{1168,3},{1169,4},{1170,4},{1172,4},{1176,4},{1184,3},{1185,4},{1186,4},{1188,4},{1192,4},{1200,4},{1216,3},{1217,4},{1218,4},{1220,4},{1224,4},{1232,4},{1248,4},{1280,2},{1281,3},{1282,3},{1283,4},{1284,3},{1285,4},{1286,4},{1288,3},{1289,4},{1290,4},{1292,4},{1296,3},{1297,4},{1298,4},{1300,4},{1304,4},{1312,3},{1313,4},{1314,4},{1316,4},{1320,4},{1328,4},{1344,3},{1345,4},{1346,4},{1348,4},{1352,4},{1360,4},{1376,4},{1408,3},{1409,4},{1410,4},{1412,4},{1416,4},{1424,4},{1440,4},{1472,4},{1536,2},{1537,3},{1538,3},{1539,4},{1540,3},{1541,4},{1542,4},{1544,3},{1545,4},{1546,4},{1548,4},{1552,3},{1553,4},{1554,4},{1556,4},{1560,4},{1568,3},{1569,4},{1570,4},{1572,4},{1576,4},{1584,4},{1600,3},{1601,4},{1602,4},{1604,4},{1608,4}};
    static Tuinkaart() {
      // Vul VraagtLevertMatch aan tot alle 11-bit sets, zodat elke overlap een score heeft.
      for (Int32 set = 0; set <= MaskResources; set++) {
        VraagtLevertMatch.TryAdd(set, BitOperations.PopCount((UInt32)set));
      }
    }
    /// <summary>
    /// Keys are a 2-bit need (2048/4096 or 8192/16384) ORed with a 2-bit supply (2^27/2^28 or
    /// 2^29/2^30). Need Z with supply Z gives 134219776 =&gt; +1, need Z with supply S gives
    /// 134221824 =&gt; -1; both or neither scores 0.
    /// </summary>
    public static readonly Dictionary<Int32, Int32> ZonEnWindzijdeMatch = new Dictionary<Int32, Int32>() {{0,0},{2048,0},{4096,0},{6144,0},{134217728,0},{134219776,1},{134221824,-1},{134223872,0},{268435456,0},{268437504,-1},{268439552,1},{268441600,0},{402653184,0},{402655232,0},{402657280,0},{402659328,0},{8192,0},{16384,0},{24576,0},{536870912,0},{536879104,1},{536887296,-1},{536895488,0},{1073741824,0},{1073750016,-1},{1073758208,1},{1073766400,0},{1610612736,0},{1610620928,0},{1610629120,0},{1610637312,0}};

    /// <summary>
    /// Resets the lookups but puts back the empty-card entries (name "" &lt;-&gt; 0), so
    /// Tuinkaart.Leeg still resolves to a name.
    /// </summary>
    public static void Clear() {
      IntTabel.Clear();
      IntTabel[""] = 0;
      NaamTabel.Clear();
      NaamTabel[0] = "";
    }
    /// <summary>
    /// Throws KeyNotFoundException for a packed value not made by Create since the last Clear.
    /// </summary>
    public static String Naam(this Int32 kaart) {
      return NaamTabel[kaart];
    }
    public static ResourceType Nodig(this Int32 kaart) {
      return (ResourceType)(kaart & MaskResources);
    }
    public static ResourceType Levert(this Int32 kaart) {
      // Shifts the supply half down so it lines up with the need bits; the mask drops the
      // side-supply flags above bit 26.
      return (ResourceType)((kaart >> 16) & MaskResources);
    }
    public static Boolean HasNodig(this Int32 kaart, ResourceType resources) {
      // Controleer of de env/kaart/veld aan de vereiste resources HEEFT.
      // Dus: Of de resource(s) terug te vinden zijn in de 'nodig' bitset.
      return ((kaart & (Int32)resources) == (Int32)resources);
    }
    /// <summary>
    /// &gt;&gt; binds tighter than &amp;, so this tests the supply half: (kaart &gt;&gt; 16) &amp;
    /// resources.
    /// </summary>
    public static Boolean DoLevert(this Int32 kaart, ResourceType resources) {
      // Controleer of de env/kaart/veld aan de vereiste resources LEVERT.
      // Dus: Of de resource(s) terug te vinden zijn in de 'levert' bitset.
      return ((kaart >> 16 & (Int32)resources) == (Int32)resources);
    }
    public static Int32 Int(String kaart) {
      return IntTabel[kaart];
    }
    /// <summary>
    /// nodig is a full card value and levert is the other card's full value; only resources both
    /// needed here and supplied there count. E.g. need bits 3 against supply bits 1 &lt;&lt; 16
    /// gives 1, which scores 1.
    /// </summary>
    public static Int32 GetResourceScore(this Int32 nodig, Int32 levert) {
      // Maak huis maken, als nodig is gedefinieerd; met normale levering
      // (op hetzelfde vlak), geeft dit bonuspunten (ten opzichte van tuin met inverse waardes);

      // Noteer gedefinieerde waarden als 'Levert', en noteer nog-te-vereisen waarden als 'Nodig',
      // dan zou er eigenlijk gegeven mogen worden (Nodig vs Levert):
      // insert(4+3); zonlicht(2=>+2); schaduw (4=>-4)
      // insert(3); zonlicht(2); 0 (4=>-4)
      // insert(2); schaduw(2=>+2); 0
      // insert(0); 0; 0
      // zonlicht(2=>+2); insert(5);  0
      // schaduw(3=>-3); insert(5); 0
      // zonlicht(1=>+1); insert(5); insert(1=>-1)
      // schaduw(0); insert(1=>-1); insert(1=>-1)

      // NB: timing: modulo2: 27 ns, multiply/vermenigvuldig 9.7 ns, multiply+bitshift: 9.7 ns, bitshift: 6.5 ns,
      // omdat deze veelvuldig gebruikt wordt in het algoritme, bitshift gebruiken, please :).

      // NB: Normaliseer en hou het getal uit de buurt van de masks als deze binnenkomen bij de functie,
      //     en gebruik (eventueel) verplaatsing met >> ipv. <<.
      Int32 shl = ((nodig & (levert >> 16)) & MaskResources);
      return VraagtLevertMatch[shl];
    }
    public static Int32 GetZonzijdeScore(this Int32 nodig, Int32 levert) {
      // Schaduwzijde is: 134217728 | 268435456 | 402653184 (2^27 | 2^28 | 2^27+2^28) of 0x08000000 | 0x10000000 | 0x18000000
      // Schijnt is: 2048 of 0x00000800
      Int32 match = (nodig & MaskZonzijde) | (levert & MaskSchaduwzijde);
      // Side flags outside the masks are dropped, so only the 2+2 bit key reaches the table, and
      // every key it can build is present.
      return ZonEnWindzijdeMatch[match];
    }
    public static Int32 GetWindzijdeScore(this Int32 nodig, Int32 levert) {
      // WindBeschutte zijde is : 536870912 | 1073741824 | 1610612736 (2^29 | 2^30 | 2^29+2^30) of 0x20000000 | 0x40000000 | 0x60000000
      // Windzijde is: 8192 | 16384 (2^13 | 2^14) of 0x00002000 | 0x00004000
      Int32 match = (nodig & MaskWindzijde) | (levert & MaskBeschuttingzijde);
      return ZonEnWindzijdeMatch[match];
    }
    
    /// <summary>
    /// Each call also registers the name in both lookup tables. Resource sets must fit in 11 bits,
    /// or the shift pushes them into the side-flag bits.
    /// </summary>
    public static Int32 Create(KaartType kaartType) {
      Int32 kaart = Tuinkaart.Leeg;

      // Nodig
      kaart |= (Int32)kaartType.Nodig;

      // Levert
      kaart |= (Int32)kaartType.Levert << 16;

      // Zon, schaduw, wind en beschutting.
      if (kaartType.Zon.HasFlag(BeschikbaarType.nodig))
      {
        kaart |= Z_nodig;
      }
      if (kaartType.Schaduw.HasFlag(BeschikbaarType.nodig))
      {
        kaart |= S_nodig;
      }
      if (kaartType.Wind.HasFlag(BeschikbaarType.nodig))
      {
        kaart |= W_nodig;
      }
      if (kaartType.Beschutting.HasFlag(BeschikbaarType.nodig))
      {
        kaart |= B_nodig;
      }
      if (kaartType.Zon.HasFlag(BeschikbaarType.levert))
      {
        kaart |= Z_levert;
      }
      if (kaartType.Schaduw.HasFlag(BeschikbaarType.levert))
      {
        kaart |= S_levert;
      }
      if (kaartType.Wind.HasFlag(BeschikbaarType.levert))
      {
        kaart |= W_levert;
      }
      if (kaartType.Beschutting.HasFlag(BeschikbaarType.levert))
      {
        kaart |= B_levert;
      }
      
      // Registered after all bits are set, so the key is the final card value.
      NaamTabel[kaart] = kaartType.Naam;
      IntTabel[kaartType.Naam] = kaart;

      return kaart;
    }
  }
}
