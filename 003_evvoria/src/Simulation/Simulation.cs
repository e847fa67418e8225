/*
 * Holds a simulation's tick counter, set to zero on construction, and a finished flag that callers
 * set.
 */
using evvoria.data;

namespace evvoria.Simulation
{
    public class Simulation
    {
        private bool _finished;

        public long TimeTick { get; set; }

        public bool Finished { get {return _finished;} set { _finished = value;} }

        public Simulation()
        {
            TimeTick = 0;
        }
    }
}
