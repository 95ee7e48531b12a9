using System;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Bezpecne vraci instanci generatoru nahodnych cisel pro aktualni vlakno
    /// </summary>
    public static class RandomGenerator
    {
        /// <summary>
        /// <para>Vraci implicitne nenastavenou instanci System.Random pro kazde jine vlakno.</para>
        /// <para>Pokud vlakno z nejakeho duvodu instanci neziska, tak provede nove vytvoreni instance.</para>
        /// </summary>
        [ThreadStatic]
        static Random _random;

        /// <summary>
        /// The static constructor runs on one thread only, so the [ThreadStatic] field is null on
        /// every other thread. The getter then creates that thread's own instance.
        /// </summary>
        static RandomGenerator()
        {
            _random = new Random();
        }
        public static Random Random
        {
            get { return (_random == null ? _random = new Random() : _random); }
        }
    }
}
