// The start: does the host's part for ZenleVik. It builds a chart as the host would, hands it to
// the real indicator, moves the indicator through its states, and shows the chart until it is
// closed. WPF runs only on Windows.
using System;
using System.Windows.Media;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

namespace ZenleVikExample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var chartPanel = new ChartPanel { Background = Brushes.Black };
            chartPanel.Scales.Add(new ChartScale(ScaleJustification.Right, 4700, 4600, 400));
            var barTimes = new DateTime[20];
            for (int i = 0; i < barTimes.Length; i++)
                barTimes[i] = new DateTime(2026, 12, 1, 9, 30, 0).AddMinutes(5 * i);
            var chartControl = new ChartControl(barTimes) { Content = chartPanel };
            var chart = new Chart { Title = "ZenleVik", Width = 800, Height = 450, Content = chartControl };

            var indicator = new ZenleVik
            {
                ChartControl = chartControl,
                ChartPanel = chartPanel,
                Instrument = new Instrument("ES 03-27", 0.25),
                BarsPeriod = new BarsPeriod { Value = 5 },
            };
            foreach (State state in new[] { State.SetDefaults, State.Configure, State.Historical })
                indicator.SetState(state);
            Console.WriteLine("ZenleVik state: " + indicator.State);

            chart.ShowDialog();
            indicator.SetState(State.Terminated);
        }
    }
}
