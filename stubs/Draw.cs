// Stand-in of the host platform: the drawing tools that ZenleVik.cs calls. Each keeps what it was
// given under its tag on the owner, one object a tag; the chart's renderer is not rebuilt, so
// nothing is painted.
using System;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript.DrawingTools
{
    public static class Draw
    {
        public static void VerticalLine(Indicator owner, string tag, DateTime time, Brush brush, DashStyleHelper dashStyle = DashStyleHelper.Solid, int width = 1)
            => owner.DrawObjects[tag] = new object[] { time, brush, dashStyle, width };

        public static void HorizontalLine(Indicator owner, string tag, double price, Brush brush, DashStyleHelper dashStyle = DashStyleHelper.Solid, int width = 1)
            => owner.DrawObjects[tag] = new object[] { price, brush, dashStyle, width };

        public static void Ray(Indicator owner, string tag, DateTime time1, double price1, DateTime time2, double price2, Brush brush, DashStyleHelper dashStyle, int width)
            => owner.DrawObjects[tag] = new object[] { time1, price1, time2, price2, brush, dashStyle, width };
    }
}
