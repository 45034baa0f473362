// Stand-in of the host platform: the line and plot styles, brush serialization, the property
// grid's category order and the resource type that ZenleVik.cs names.
using System;
using System.Windows.Media;

namespace NinjaTrader.Gui
{
    public enum DashStyleHelper { Solid, Dash, DashDot, DashDotDot, Dot }

    public enum PlotStyle { Line, Bar, Block, Cross, Dot, Hash, HLine, Square, TriangleDown, TriangleLeft, TriangleRight, TriangleUp }

    // Brushes to and from WPF's own brush text, so that they can be written as strings.
    public static class Serialize
    {
        public static string BrushToString(Brush brush) => new BrushConverter().ConvertToInvariantString(brush);

        public static Brush StringToBrush(string text) => (Brush)new BrushConverter().ConvertFromInvariantString(text);
    }

    // The order of a category in the host's property grid.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CategoryOrderAttribute : Attribute
    {
        public CategoryOrderAttribute(string category, int order) { }
    }
}

namespace NinjaTrader.Custom
{
    // The host's resource type for display names.
    public static class Resource { }
}
