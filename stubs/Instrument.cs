// Stand-in of the host platform: the instrument and bar period that ZenleVik.cs reads.
using System;

namespace NinjaTrader.Cbi
{
    public class Instrument
    {
        public Instrument(string fullName, double tickSize)
        {
            FullName = fullName;
            MasterInstrument = new MasterInstrument(tickSize);
        }

        public string FullName { get; }
        public MasterInstrument MasterInstrument { get; }
    }

    public class MasterInstrument
    {
        private readonly double tickSize;

        public MasterInstrument(double tickSize)
        {
            this.tickSize = tickSize;
        }

        // The nearest whole tick.
        public double RoundToTickSize(double price) => Math.Round(price / tickSize) * tickSize;
    }

    public class BarsPeriod
    {
        public int Value { get; set; }
    }
}
