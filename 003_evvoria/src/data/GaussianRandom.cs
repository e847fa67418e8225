/*
 * Produces normally distributed doubles with the Box–Muller transform. Each call takes two uniform
 * draws from the shared RandomNumberRepository instance. It then scales the standard normal result
 * by StdDev and shifts it by Mean.
 */
using evvoria.Repositories;
using System;

namespace evvoria.data
{
    public class GaussianRandom
    {
        private RandomNumberRepository _randomNumbersRepository;

        public double Mean { get; set; }
        public double StdDev { get; set; }

        public GaussianRandom()
        {
            _randomNumbersRepository = RandomNumberRepository.Instance;
        }

        public double NextDouble()
        {
            var u1 = _randomNumbersRepository.NextDouble;
            var u2 = _randomNumbersRepository.NextDouble;

            // Sine branch of Box–Muller: for example, u1 = e^-0.5 and u2 = 0.25 give sqrt(1) *
            // sin(pi/2) = 1, so the call returns Mean + StdDev.
            var randStdNormal = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Sin(2.0 * Math.PI * u2);

            return Mean + StdDev * randStdNormal; 
        }
    }
}
