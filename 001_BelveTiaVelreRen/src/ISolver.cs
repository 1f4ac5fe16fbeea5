using System;
using System.Diagnostics.CodeAnalysis;

namespace BelveTia.VelreRen
{
    public interface ISolver
    {
        /// <summary>
        /// Ticks since start
        /// </summary>
        long Ticks { get; }

        /// <summary>
        /// Set if processing if done
        /// </summary>
        bool Ready { get; }

        /// <summary>
        /// Current spel
        /// </summary>
        Spel Spel { get; }

        /// <summary>
        /// Score of current spel
        /// </summary>
        int Score { get; }

        /// <summary>
        /// Initialize this solver. DoTicks() will iterate.
        /// </summary>
        /// <param name="spel"></param>
        /// <param name="end"></param>
        void Init(Spel spel, DateTime end);

        /// <summary>
        /// Do a round of calculations. Returns if data has changed.
        /// </summary>
        /// <returns></returns>
        bool DoTicks();
    }
}
