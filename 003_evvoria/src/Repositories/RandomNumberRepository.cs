using System;

namespace evvoria.Repositories
{
    /// <summary>
    /// One source of uniform random numbers, shared by every caller through Instance.
    /// </summary>
    public class RandomNumberRepository
    {
        private static readonly RandomNumberRepository _instance = new RandomNumberRepository();

        private readonly Random _random = new Random();

        public static RandomNumberRepository Instance { get { return _instance; } }

        /// <summary>
        /// The next uniform value in [0, 1).
        /// </summary>
        public double NextDouble { get { return _random.NextDouble(); } }

        private RandomNumberRepository()
        {
        }
    }
}
