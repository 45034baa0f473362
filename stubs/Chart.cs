// Stand-in of the host platform: the chart window, its control, panel and price scale, written
// from what ZenleVik.cs calls. They are plain WPF elements; the chart's renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NinjaTrader.NinjaScript;

namespace NinjaTrader.Gui.Chart
{
    public class Chart : Window
    {
        // The toolbar items of the chart window.
        public List<object> MainMenu { get; } = new List<object>();
    }

    public class ChartControl : ContentControl
    {
        private readonly DateTime[] barTimes;

        // The bars' times, one a slot, spread evenly across the control's width.
        public ChartControl(params DateTime[] barTimes)
        {
            this.barTimes = barTimes;
        }

        public PresentationSource PresentationSource => PresentationSource.FromVisual(this);

        public int GetSlotIndexByX(int x) => (int)(x * barTimes.Length / ActualWidth.ConvertToHorizontalPixels(PresentationSource));

        public DateTime GetTimeBySlotIndex(int slotIndex) => barTimes[slotIndex];
    }

    public class ChartPanel : Grid
    {
        public List<ChartScale> Scales { get; } = new List<ChartScale>();
    }

    public class ChartScale
    {
        private readonly double maxValue, minValue, height;

        // The prices at the top and the bottom of the scale, and its height in device pixels.
        public ChartScale(ScaleJustification scaleJustification, double maxValue, double minValue, double height)
        {
            ScaleJustification = scaleJustification;
            this.maxValue = maxValue;
            this.minValue = minValue;
            this.height = height;
        }

        public ScaleJustification ScaleJustification { get; }

        public double GetValueByY(float y) => maxValue - y / height * (maxValue - minValue);
    }

    public static class ChartExtensions
    {
        // Device-independent units to device pixels.
        public static double ConvertToHorizontalPixels(this double value, PresentationSource source)
            => value * source.CompositionTarget.TransformToDevice.M11;

        public static double ConvertToVerticalPixels(this double value, PresentationSource source)
            => value * source.CompositionTarget.TransformToDevice.M22;
    }
}
