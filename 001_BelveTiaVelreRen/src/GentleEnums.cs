/*
 * Two flag enums whose members combine with bitwise OR: BeschikbaarType's beide equals nodig |
 * levert, and each ResourceType member has its own bit.
 */
using System;

namespace BelveTia.VelreRen
{
    [Flags]
    public enum BeschikbaarType
    {
        geen = 0,
        nodig = 1,
        levert = 2,
        beide = 3,
    }

    [Flags]
    public enum ResourceType
    {
        geen = 0,
        voedsel = 1,
        water = 2,
        mest = 4,
        plantenresten = 8,
        nectar = 16,
        bevruchting = 32,
        stro = 64,
        afvalwater = 128,
        plaagbestrijders = 256,
        stroom = 512,
        afdak = 1024,
    }
}
