// Stand-in of the host platform: the indicator base and the host's part of its states. It holds
// only what ZenleVik.cs and the example call. The licence check always refuses.
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.NinjaScript
{
    public enum State { SetDefaults, Configure, Historical, Terminated }

    public enum Calculate { OnBarClose }

    public enum ScaleJustification { Right }
}

namespace NinjaTrader.NinjaScript.Indicators
{
    public class Indicator
    {
        private bool licenceRefused;

        // The drawing objects by tag: what each Draw call was given. Nothing is painted.
        internal readonly Dictionary<string, object[]> DrawObjects = new Dictionary<string, object[]>();

        public State State { get; private set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public Calculate Calculate { get; set; }
        public bool IsOverlay { get; set; }
        public bool DisplayInDataBox { get; set; }
        public bool DrawOnPricePanel { get; set; }
        public bool PaintPriceMarkers { get; set; }
        public ScaleJustification ScaleJustification { get; set; }
        public bool IsSuspendedWhileInactive { get; set; }

        // Handed in by the host before the indicator is set going.
        public ChartControl ChartControl { get; set; }
        public ChartPanel ChartPanel { get; set; }
        public Instrument Instrument { get; set; }
        public BarsPeriod BarsPeriod { get; set; }

        // The WPF dispatcher of the thread that runs the chart.
        public Dispatcher Dispatcher => ChartControl.Dispatcher;

        protected virtual void OnStateChange() { }

        protected virtual void OnBarUpdate() { }

        /// <summary>
        /// The host's state call: sets State and runs OnStateChange. Terminated is final, and an
        /// indicator whose licence was refused goes straight on to Terminated.
        /// </summary>
        public void SetState(State state)
        {
            if (State == State.Terminated)
                return;
            State = state;
            OnStateChange();
            if (licenceRefused && state != State.Terminated)
                SetState(State.Terminated);
        }

        // The licence server's stand-in: there is no licence server here, so it always refuses.
        protected void VendorLicense(string vendor, string product, string url, string email)
        {
            licenceRefused = true;
            Console.WriteLine("Licence refused for " + product + " by " + vendor + " (" + url + ", " + email + ")");
        }

        // Asks the chart to redraw.
        public void Update() => ChartControl.InvalidateVisual();

        public void RemoveDrawObject(string tag) => DrawObjects.Remove(tag);
    }
}
