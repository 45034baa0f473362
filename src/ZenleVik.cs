/*
 * Lets the user pick two chart points and draws a fan of rays from the first one. A left click
 * moves a blue crosshair and stores its time and price. The Start Point and End Point toolbar
 * buttons copy that selection into point A and point B, and the DrawGann button calls DrawGann,
 * which reads both points. Save File writes the two points to a CSV named after the instrument and
 * bar period, and LoadGannValues reads them back and redraws during configuration. Line colors,
 * widths and styles are properties that can also be saved to and restored from a separate template
 * CSV.
 */
#region Using declarations
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using System.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
#endregion
namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
    /// <summary>
    /// Gann Angles for trading on NinjaTrader 8
    /// </summary>
    [CategoryOrder("Template", 1)]
    public class ZenleVik : Indicator
    {
        /// <summary>
        /// Reused by every click. MouseClicked overwrites both coordinates with the click position,
        /// converted to device pixels, before any price or time lookup.
        /// </summary>
        private Point clickPoint = new Point();
        /// <summary>
        /// Anchor times of the fan. Every ray starts at tPointA, and the gap from tPointA to
        /// tPointB sets how far along the time axis each ray's second point lies. They are set by
        /// the Start Point and End Point buttons or by LoadGannValues.
        /// </summary>
        private DateTime tPointA, tPointB;
        /// <summary>
        /// Price of point B. The eight time-fraction rays all aim at this price, and it is one end
        /// of the range the fractional levels are cut from.
        /// </summary>
        private double dPointB;
        /// <summary>
        /// Price of point A, the price every ray starts from.
        /// </summary>
        private double dPointA;
        private DateTime tEndPoint;
        /// <summary>
        /// Price levels filled by DrawGann. d125 to d875 are the seven inner levels that the S rays
        /// end on, and d0 and d100 hold the prices of A and B.
        /// </summary>
        private double d0, d125, d25, d375, d50, d625, d75, d875, d100;
        /// <summary>
        /// Set during State.Historical to the panel scale whose justification matches the
        /// indicator's. MouseClicked turns a click's Y pixel into a price through it. If several
        /// scales match, the last one met in the loop is kept.
        /// </summary>
        private ChartScale chartScale = null;
        /// <summary>
        /// Price and time of the latest click, rounded to a tick and snapped to a bar slot.
        /// </summary>
        private double convertedPrice;
        private DateTime convertedTime;
        /// <summary>
        /// The five toolbar buttons are created only by the instance that adds them to the chart
        /// window. In any other instance they stay null.
        /// </summary>
        private Button btnCalculateButton;
        private Button btnDrawButton;
        private Button btnResetButton;
        private Button btnSaveFileButton;
        private Button btnEndLineButton;
        /// <summary>
        /// Becomes true when a toolbar item with the automation id endLineButton is already
        /// present. This way a chart window gets one set of buttons even when it runs several
        /// instances.
        /// </summary>
        private bool isToolBarButtonAdded = false;
        /// <summary>
        /// The chart window that owns the toolbar. It is kept so State.Terminated can remove the
        /// buttons from the same menu they were added to.
        /// </summary>
        private Chart chartWindow = null;
        /// <summary>
        /// When true, clicks move the blue crosshair and update the selection. It is cleared by End
        /// Point's first press, by the second DrawGann press and by a successful LoadGannValues. It
        /// is set again by Reset and by End Point's second press.
        /// </summary>
        private bool bShowMarkerLine = true;
        /// <summary>
        /// Written by DrawEndLine and DrawSecondLine with the current selection time.
        /// </summary>
        private DateTime tTime2;
        /// <summary>
        /// The selection: the bar time and tick-rounded price of the last click made while
        /// bShowMarkerLine was true. DrawEndLine and DrawSecondLine copy it into point A and point
        /// B.
        /// </summary>
        private DateTime tSelectedTime;
        private double dSelectedPrice;

        //line A
        private bool bShowLineA = true;
        /// <summary>
        /// Style of the rays at one eighth and seven eighths: Line125, Line875, Line125S and
        /// Line875S. ShowLineA turns all four off together.
        /// </summary>
        private Brush pLineAColor = Brushes.Olive;
        private int nLineALineWidth = 1;
        private DashStyleHelper eLineALineStyle = DashStyleHelper.Solid;

        //line B
        private bool bShowLineB = true;
        /// <summary>
        /// Style of Line25, Line75, Line25S and Line75S, which are drawn only when bShowLineB is
        /// true.
        /// </summary>
        private Brush pLineBColor = Brushes.Chartreuse;
        private int nLineBLineWidth = 2;
        private DashStyleHelper eLineBLineStyle = DashStyleHelper.DashDot;

        //line C
        private bool bShowLineC = true;
        /// <summary>
        /// Style of Line375, Line625, Line375S and Line625S, which are drawn only when bShowLineC
        /// is true.
        /// </summary>
        private Brush pLineCColor = Brushes.LemonChiffon;
        private int nLineCWidth = 1;
        private DashStyleHelper eLineCLineStyle = DashStyleHelper.Solid;

        //mid line
        private bool bShowMidLine = true;
        /// <summary>
        /// Style of the two half-way rays, Line50 and Line50S.
        /// </summary>
        private Brush pMidLineColor = Brushes.MediumBlue;
        private int nMidLineWidth = 2;
        private DashStyleHelper eMidLineStyle = DashStyleHelper.Dash;

        //main line
        private Brush pMainLineColor = Brushes.Green;
        /// <summary>
        /// Width and style of Line100, the ray that reaches point B's price at the end of the
        /// stretched span. It has no show flag, so DrawGann draws it every time.
        /// </summary>
        private int nMainLineWidth = 4;
        private DashStyleHelper eMainLineStyle = DashStyleHelper.Dash;

        /// <summary>
        /// Runs once for each platform state change. SetDefaults fills the defaults. Configure
        /// applies the template options and reloads a saved pair of points. Historical hooks the
        /// chart's mouse and toolbar, and Terminated removes those hooks.
        /// </summary>
        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description = @"Enter the description for your new custom Indicator here.";
                Name = "ZenleVik";
                // The indicator overlays the price panel and calculates on bar close. OnBarUpdate
                // is empty, so every drawing comes from the button handlers and LoadGannValues
                // rather than from bar updates.
                Calculate = Calculate.OnBarClose;
                IsOverlay = true;
                DisplayInDataBox = true;
                DrawOnPricePanel = true;
                PaintPriceMarkers = true;
                ScaleJustification = ScaleJustification.Right ;
                IsSuspendedWhileInactive = true;

                string indicatorText = "ABC123SingleIndicator";
                string Company = "ExampleVendor";
                string Email = "register@examplevendor.example";
                string websiteLink = "https://examplevendor.example";

                // Passes the four strings above to the platform's vendor licensing call while
                // defaults are set.
                VendorLicense(Company, indicatorText, websiteLink, Email);
            }
            else if (State == State.Configure)
            {
                // Clears the display name that SetDefaults gave.
                Name = "";
                // Save runs before load. When both options are on, readParameters reads back the
                // line that SaveTemplateParameters has just written.
                if (bSaveTemplate)
                {
                    SaveTemplateParameters();
                }
                if (bLoadTemplate)
                {
                    readParameters();
                }

                // Reads the saved points for this instrument and bar period. When that file
                // exists, the fan is drawn right away and the crosshair is turned off.
                LoadGannValues();
            }
            else if (State == State.Historical)
            {


                // The mouse and toolbar hooks need a chart. With no ChartControl, the indicator
                // still loads but takes no clicks and shows no buttons.
                if (ChartControl != null)
                {
                    // Scans every scale of the indicator's panel. Nothing stops the loop early, so
                    // each match overwrites the previous one.
                    foreach (ChartScale cs in ChartPanel.Scales)
                    { 
                        
                        // Matches the scale to the indicator's own justification, Right by
                        // default, so click prices come from the axis the indicator is drawn
                        // against.
                        if (cs.ScaleJustification == ScaleJustification)
                        {
                            chartScale = cs;
                        }
                    }
                    // From here on, MouseClicked runs on every left button press on the chart.
                    // Terminated removes the same handler.
                    ChartControl.MouseLeftButtonDown += MouseClicked;
                }
                // The toolbar buttons need a chart too, and are added only once per chart window.
                if (ChartControl != null && !isToolBarButtonAdded)
                {
                    // The chart window and its menu are WPF objects, so they are reached through
                    // the dispatcher that owns them. isToolBarButtonAdded is set inside this call.
                    Dispatcher.Invoke(() =>
                    {
                        // Walks up from the chart control to its window.
                        chartWindow = Window.GetWindow(this.ChartControl.Parent) as Chart;

                        // If the window is not a Chart, the lambda ends here and no buttons are
                        // added.
                        if (chartWindow == null) return;

                        foreach (object toolBarItem in chartWindow.MainMenu)
                        {
                            // Looks for the automation id given to the Start Point button below. A
                            // second instance on the same chart finds it and adds nothing.
                            if (AutomationProperties.GetAutomationId((DependencyObject)toolBarItem) == "endLineButton")
                                isToolBarButtonAdded = true;
                        }
                        // Reached only when no instance has added buttons to this window yet. Each
                        // button is then added to the menu, wired to its handler and tagged with
                        // an automation id.
                        if (!isToolBarButtonAdded)
                        {

                            // Start Point takes point A from the current selection. Only this
                            // button's id is searched for above.
                            btnEndLineButton = new Button { Content = "Start Point" };
                            chartWindow.MainMenu.Add(btnEndLineButton);
                            btnEndLineButton.Click += new RoutedEventHandler(btnEndLine_Click);
                            AutomationProperties.SetAutomationId(btnEndLineButton, "endLineButton");

                            // End Point takes point B from the selection and freezes the
                            // crosshair.
                            btnDrawButton = new Button { Content = "End Point" };
                            chartWindow.MainMenu.Add(btnDrawButton);
                            btnDrawButton.Click += new RoutedEventHandler(btnDraw_Click);
                            AutomationProperties.SetAutomationId(btnDrawButton, "drawButton");

                            // DrawGann draws the fan from the stored A and B.
                            btnCalculateButton = new Button { Content = "DrawGann" };
                            chartWindow.MainMenu.Add(btnCalculateButton);
                            btnCalculateButton.Click += new RoutedEventHandler(btnCalculate_Click);
                            AutomationProperties.SetAutomationId(btnCalculateButton, "calculateButton");

                            // Save File writes A and B to the per-instrument CSV.
                            btnSaveFileButton = new Button { Content = "Save File" };
                            chartWindow.MainMenu.Add(btnSaveFileButton);
                            btnSaveFileButton.Click += new RoutedEventHandler(btnSaveFile_Click);
                            AutomationProperties.SetAutomationId(btnSaveFileButton, "saveFileButton");

                            // Reset removes the rays and returns the workflow buttons to their
                            // first labels.
                            btnResetButton = new Button { Content = "Reset" };
                            chartWindow.MainMenu.Add(btnResetButton);
                            btnResetButton.Click += new RoutedEventHandler(btnReset_Click);
                            AutomationProperties.SetAutomationId(btnResetButton, "resetButton");

                        }
                    });
                }
            }
            else if (State == State.Terminated)
            {
                // Unhooks the click handler. The empty catch swallows the exception thrown when
                // there is no chart control to unhook from.
                try { ChartControl.MouseLeftButtonDown -= MouseClicked; } catch { }
                if (chartWindow != null)
                {
                    // Only the instance that created the buttons has a non-null btnEndLineButton,
                    // so only that instance removes them. The other four buttons were created in
                    // the same step.
                    if (btnEndLineButton != null)
                    {
                        // Removal goes through the UI dispatcher, as the adding did.
                        Dispatcher.Invoke(() =>
                        {
                            chartWindow.MainMenu.Remove(btnEndLineButton);
                            // A new delegate for the same method and target compares equal, so
                            // this detaches the handler that was attached in State.Historical.
                            btnEndLineButton.Click -= new RoutedEventHandler(btnEndLine_Click);
                            btnEndLineButton = null;

                            chartWindow.MainMenu.Remove(btnDrawButton);
                            btnDrawButton.Click -= new RoutedEventHandler(btnDraw_Click);
                            btnDrawButton = null;

                            chartWindow.MainMenu.Remove(btnCalculateButton);
                            btnCalculateButton.Click -= new RoutedEventHandler(btnCalculate_Click);
                            btnCalculateButton = null;

                            chartWindow.MainMenu.Remove(btnSaveFileButton);
                            btnSaveFileButton.Click -= new RoutedEventHandler(btnSaveFile_Click);
                            btnSaveFileButton = null;

                            chartWindow.MainMenu.Remove(btnResetButton);
                            btnResetButton.Click -= new RoutedEventHandler(btnReset_Click);
                            btnResetButton = null;
                        });
                    }
                    // Dropped so the window is not held after the indicator ends.
                    chartWindow = null;
                }
            }
        }
        /// <summary>
        /// Does nothing per bar. The fan depends only on clicked or loaded points.
        /// </summary>
        protected override void OnBarUpdate()
        {
        }
        /// <summary>
        /// Turns a click into a price and a bar time. The position relative to the chart panel is
        /// in device-independent units, so it is first scaled to device pixels with the
        /// presentation source. Those are the units the chart scale and slot lookups take.
        /// </summary>
        protected void MouseClicked(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //convert click point to chart coordinate
            clickPoint.X = e.GetPosition(ChartPanel).X.ConvertToHorizontalPixels(ChartControl.PresentationSource);
            clickPoint.Y = e.GetPosition(ChartPanel).Y.ConvertToVerticalPixels(ChartControl.PresentationSource);

            // Example: with a tick size of 0.25, a raw price of 100.13 from the scale rounds to
            // 100.25.
            convertedPrice = Instrument.MasterInstrument.RoundToTickSize(chartScale.GetValueByY((float)clickPoint.Y));
            // Maps the X pixel to a bar slot and then to that slot's time, so the time lands on a
            // bar.
            convertedTime = ChartControl.GetTimeBySlotIndex(ChartControl.GetSlotIndexByX((int)clickPoint.X));

            // While the crosshair is frozen, clicks are still converted but leave the crosshair
            // and the selection as they are. The point later copied into B therefore stays where
            // it was.
            if (bShowMarkerLine)
            {
                // The fixed tags VLine and HLine make each click move the same two lines instead
                // of adding new ones. btnCalculate_Click removes them by these tags.
                Draw.VerticalLine(this, "VLine", convertedTime, Brushes.Blue);
                Draw.HorizontalLine(this, "HLine", convertedPrice, Brushes.Blue);

                tSelectedTime = convertedTime;
                dSelectedPrice = convertedPrice;
            }
        }

        /// <summary>
        /// The first press copies the selection into point A and marks it with tan lines. A second
        /// press only restores the label and colors, and leaves A as it is.
        /// </summary>
        private void btnEndLine_Click(object sender, RoutedEventArgs e)
        {
            // The label text is the button's state. Start Point means A has not been taken since
            // the last Reset or second press.
            if (btnEndLineButton.Content == "Start Point")
            {
                btnEndLineButton.Content = "Complete";
                btnEndLineButton.FontStyle = FontStyles.Normal;
                btnEndLineButton.FontSize = 6;
                btnEndLineButton.Foreground = Brushes.White;
                btnEndLineButton.Background = Brushes.Gray;
                btnEndLineButton.FontFamily = new FontFamily("Times New Roman");

                // This needs a click to have set the selection first. With no click yet, A takes
                // the default DateTime and a zero price.
                DrawEndLine();

                Update();
                
            }
            else
            {
                btnEndLineButton.Content = "Start Point";
                btnEndLineButton.FontSize = 6;
                btnEndLineButton.FontStyle = FontStyles.Normal;
                btnEndLineButton.Foreground = Brushes.White;
                btnEndLineButton.Background = Brushes.Black;
            }
        }

        /// <summary>
        /// Fires when the end point button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDraw_Click(object sender, RoutedEventArgs e)
        {

            // The first press takes point B from the selection and freezes the crosshair. The
            // second press restores the label and lets clicks move the crosshair again.
            if (btnDrawButton.Content == "End Point")
            {
                btnDrawButton.Content = "Complete";
                btnDrawButton.FontStyle = FontStyles.Normal;
                btnDrawButton.FontSize = 6;
                btnDrawButton.Foreground = Brushes.White;
                btnDrawButton.Background = Brushes.Gray;
                btnDrawButton.FontFamily = new FontFamily("Times New Roman");

                DrawSecondLine();
                // From here on, clicks don't change the selection, so B stays as taken until
                // DrawGann reads it.
                bShowMarkerLine = false;
            }

            else if (btnDrawButton.Content == "Complete")
            {
                btnDrawButton.Content = "End Point";
                btnDrawButton.FontSize = 6;
                btnDrawButton.FontStyle = FontStyles.Normal;
                btnDrawButton.Foreground = Brushes.White;
                btnDrawButton.Background = Brushes.Black;
                // Clicks update the selection again, so a following Start Point or End Point press
                // can take a new point.
                bShowMarkerLine = true;
            }
            btnDrawButton.IsEnabled = true;
            Update();
        }

        /// <summary>
        /// The first press writes A and B to the per-instrument file and turns the button green. A
        /// second press only resets the label, and the file is left as it was written.
        /// </summary>
        private void btnSaveFile_Click(object sender, RoutedEventArgs e)
        {
            if (btnSaveFileButton.Content == "Save File")
            {
                btnSaveFileButton.Content = "Saved";
                btnSaveFileButton.FontStyle = FontStyles.Normal;
                btnSaveFileButton.FontSize = 6;
                btnSaveFileButton.Foreground = Brushes.White;
                btnSaveFileButton.Background = Brushes.Green;
                btnSaveFileButton.FontFamily = new FontFamily("Times New Roman");
                // Writes whatever A and B hold at this moment. Before any points are set, that
                // means the default time and a zero price.
                writeTradeFile();
                
            }
            else
            {
                btnSaveFileButton.Content = "Save File";
                btnSaveFileButton.FontSize = 6;
                btnSaveFileButton.FontStyle = FontStyles.Normal;
                btnSaveFileButton.Foreground = Brushes.White;
                btnSaveFileButton.Background = Brushes.Black;
                

            }
            btnSaveFileButton.IsEnabled = true;
            Update();
        }
        /// <summary>
        /// Copies the selection into point A and draws a solid tan vertical and horizontal line
        /// through it, tagged EndLine and EndLineP.
        /// </summary>
        public void DrawEndLine()
        {

            //get the selected time and price
            tTime2 = this.tSelectedTime;
            tPointA = tSelectedTime;
            dPointA = dSelectedPrice;
            // These tags differ from VLine and HLine, so the click crosshair keeps moving while
            // A's lines stay put.
            Draw.VerticalLine(this, "EndLine", tTime2, Brushes.Tan, DashStyleHelper.Solid, 2);
            Draw.HorizontalLine(this, "EndLineP", dPointA, Brushes.Tan, DashStyleHelper.Solid, 2);
        }
        /// <summary>
        /// Does for point B what DrawEndLine does for A, with the tags EndLine1 and EndLineP1.
        /// </summary>
        public void DrawSecondLine()
        {
            tTime2 = tSelectedTime;
            tPointB = tSelectedTime;
            dPointB = dSelectedPrice;
            Draw.VerticalLine(this, "EndLine1", tPointB, Brushes.Tan, DashStyleHelper.Solid, 2);
            Draw.HorizontalLine(this, "EndLineP1", dPointB, Brushes.Tan, DashStyleHelper.Solid, 2);
        }
        /// <summary>
        /// Both presses redraw the fan from the current A and B. The first press also removes the
        /// tan A and B lines and the blue crosshair. The second press only turns the crosshair off.
        /// </summary>
        private void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            if (btnCalculateButton.Content == "DrawGann"){
                btnCalculateButton.Content = "Complete";
                btnCalculateButton.FontStyle = FontStyles.Normal;
                btnCalculateButton.FontSize = 6;
                btnCalculateButton.Foreground = Brushes.White;
                btnCalculateButton.Background = Brushes.Gray;
                btnCalculateButton.FontFamily = new FontFamily("Times New Roman");
                // These are the tags used by DrawEndLine, DrawSecondLine and MouseClicked.
                RemoveDrawObject("EndLine");
                RemoveDrawObject("EndLineP");
                RemoveDrawObject("EndLine1");
                RemoveDrawObject("EndLineP1");
                RemoveDrawObject("VLine");
                RemoveDrawObject("HLine");
            }
            else
            {
                btnCalculateButton.Content = "DrawGann";
                btnCalculateButton.FontSize = 6;
                btnCalculateButton.FontStyle = FontStyles.Normal;
                btnCalculateButton.Foreground = Brushes.White;
                btnCalculateButton.Background = Brushes.Black;
                // Leaves the crosshair frozen, as End Point's first press does, so clicks after a
                // redraw don't move the selection.
                bShowMarkerLine = false;
            }

            btnCalculateButton.IsEnabled = true;
            // Plot gann angles on graph
            DrawGann();

            Update();
        }

        /// <summary>
        /// Fires when reset button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Removes by tag every ray DrawGann can draw, including the main Line100, and returns
            // all three workflow buttons to their first labels on black. A and B keep their
            // values, and the tan point lines and the Save File label are left as they are.
            RemoveDrawObject("Line125");
            RemoveDrawObject("Line25");
            RemoveDrawObject("Line375");
            RemoveDrawObject("Line50");
            RemoveDrawObject("Line625");
            RemoveDrawObject("Line75");
            RemoveDrawObject("Line875");
            RemoveDrawObject("Line100");
            RemoveDrawObject("Line125S");
            RemoveDrawObject("Line25S");
            RemoveDrawObject("Line50S");
            RemoveDrawObject("Line75S");
            RemoveDrawObject("Line125S");
            RemoveDrawObject("Line375S");
            RemoveDrawObject("Line625S");
            RemoveDrawObject("Line875S");
            // Clicks move the crosshair and change the selection again, ready for a new Start
            // Point.
            bShowMarkerLine = true;
            btnCalculateButton.Content = "DrawGann";
            btnDrawButton.Content = "End Point";
            btnEndLineButton.Content = "Start Point";
            btnEndLineButton.FontSize = 6;
            btnEndLineButton.FontStyle = FontStyles.Normal;
            btnEndLineButton.Foreground = Brushes.White;
            btnEndLineButton.Background = Brushes.Black;
            btnDrawButton.Content = "End Point";
            btnDrawButton.FontSize = 6;
            btnDrawButton.FontStyle = FontStyles.Normal;
            btnDrawButton.Foreground = Brushes.White;
            btnDrawButton.Background = Brushes.Black;
            btnCalculateButton.Content = "DrawGann";
            btnCalculateButton.FontSize = 6;
            btnCalculateButton.FontStyle = FontStyles.Normal;
            btnCalculateButton.Foreground = Brushes.White;
            btnCalculateButton.Background = Brushes.Black;
        }
        /// //////////////////////////////////////////////////////////////////////
        /// This is where most of the heavy lifting happens in this file
        /// /////////////////////////////////////////////////////////////////////
        public void DrawGann()
        {
            // Draws up to fifteen rays from point A: eight time-fraction rays and seven S rays.
            // The price range is the unsigned distance between the two prices. For example, A at
            // 120 and B at 100 give 20.
            double priceRange = Math.Abs(dPointA - dPointB);
            // OLE automation dates count days as a double, so the A-to-B gap in days is multiplied
            // by four. Example: B two days after A gives 8. Line25 then ends at A plus 2 days,
            // exactly at B, and Line100 ends at A plus 8 days. If B is earlier than A, the value
            // is negative and the rays point back in time.
            double timeRange = (tPointB.ToOADate() - tPointA.ToOADate()) * 4;
            // Every ray end time is this start plus a share of timeRange, converted back with
            // DateTime.FromOADate.
            double startDate = tPointA.ToOADate();
            DateTime tPoint;

            // Falling case, with A above B. The inner levels are measured up from B, so d125 is
            // nearest B and d875 is nearest A.
            if (dPointA > dPointB)
            {
                // calculate the lines
                d0 = dPointA;
                // Example with A at 120 and B at 100: d125 = 102.5, d25 = 105, d375 = 107.5, d50 =
                // 110, d625 = 112.5, d75 = 115, d875 = 117.5.
                d125 = dPointB + (priceRange * 0.125);
                d25 = dPointB + (priceRange * 0.25);
                d375 = dPointB + (priceRange * 0.375);
                d50 = dPointB + (priceRange * 0.5);
                d625 = dPointB + (priceRange * 0.625);
                d75 = dPointB + (priceRange * 0.75);
                d875 = dPointB + (priceRange * 0.875);
                d100 = dPointB;

                // first half of lines
                tPoint = DateTime.FromOADate(startDate + (timeRange * 0.125));
                if (bShowLineA)
                {
                    // Each time-fraction ray runs from A to B's price at a growing share of the
                    // stretched span, so later fractions give flatter rays. With an 8-day span,
                    // Line125 reaches B's price after one day. The same tags are drawn again after
                    // the if/else, and a draw call with an existing tag replaces that object.
                    Draw.Ray(this, "Line125", tPointA, dPointA, tPoint, dPointB, pLineAColor, eLineALineStyle, nLineALineWidth);
                }
                tPoint = DateTime.FromOADate(startDate + (timeRange * 0.25));
                if (bShowLineB)
                {
                    Draw.Ray(this, "Line25", tPointA, dPointA, tPoint, dPointB, pLineBColor, eLineBLineStyle, nLineBLineWidth);
                }
                tPoint = DateTime.FromOADate(startDate + (timeRange * 0.375));
                if (bShowLineC)
                {
                    Draw.Ray(this, "Line375", tPointA, dPointA, tPoint, dPointB, pLineCColor, eLineCLineStyle, nLineCWidth);
                }
                tPoint = DateTime.FromOADate(startDate + (timeRange * 0.50));
                if (bShowMidLine)
                {
                    Draw.Ray(this, "Line50", tPointA, dPointA, tPoint, dPointB, pMidLineColor, eMidLineStyle, nMidLineWidth);
                }
                tPoint = DateTime.FromOADate(startDate + (timeRange * 0.625));
                if (bShowLineC)
                {
                    Draw.Ray(this, "Line625", tPointA, dPointA, tPoint, dPointB, pLineCColor, eLineCLineStyle, nLineCWidth);
                }
                tPoint = DateTime.FromOADate(startDate + (timeRange * 0.75));
                if (bShowLineB)
                {
                    Draw.Ray(this, "Line75", tPointA, dPointA, tPoint, dPointB, pLineBColor, eLineBLineStyle, nLineBLineWidth);
                }
                tPoint = DateTime.FromOADate(startDate + (timeRange * 0.875));
                if (bShowLineA)
                {
                    Draw.Ray(this, "Line875", tPointA, dPointA, tPoint, dPointB, pLineAColor, eLineALineStyle, nLineALineWidth);
                }
                // Line100 reaches B's price at the far end of the span. It is drawn whatever the
                // show flags say.
                tPoint = DateTime.FromOADate(startDate + timeRange);
                Draw.Ray(this, "Line100", tPointA, dPointA, tPoint, dPointB, pMainLineColor, eMainLineStyle, nMainLineWidth);
                // tPoint stays at the span's end for all the S rays below, so they share an end
                // time and differ only in end price.
                tPoint = DateTime.FromOADate(startDate + timeRange);
                if (bShowLineB)
                {
                    // Line25S ends at d25, which is 105 in the falling example, at A plus the full
                    // stretched span.
                    Draw.Ray(this, "Line25S", tPointA, dPointA, tPoint, d25, pLineBColor, eLineBLineStyle, nLineBLineWidth);
                }
                if (bShowMidLine)
                {
                    Draw.Ray(this, "Line50S", tPointA, dPointA, tPoint, d50, pMidLineColor, eMidLineStyle, nMidLineWidth);
                }
                if (bShowLineB)
                {
                    Draw.Ray(this, "Line75S", tPointA, dPointA, tPoint, d75, pLineBColor, eLineBLineStyle, nLineBLineWidth);
                }
                if (bShowLineA)
                {
                    Draw.Ray(this, "Line125S", tPointA, dPointA, tPoint, d125, pLineAColor, eLineALineStyle, nLineALineWidth);
                }
                if (bShowLineC)
                {
                    Draw.Ray(this, "Line375S", tPointA, dPointA, tPoint, d375, pLineCColor, eLineCLineStyle, nLineCWidth);
                }
                if (bShowLineC)
                {
                    Draw.Ray(this, "Line625S", tPointA, dPointA, tPoint, d625, pLineCColor, eLineCLineStyle, nLineCWidth);
                }
                if (bShowLineA)
                {
                    Draw.Ray(this, "Line875S", tPointA, dPointA, tPoint, d875, pLineAColor, eLineALineStyle, nLineALineWidth);
                }

            }
            else
            {
                // calculate the lines
                d0 = dPointA;
                // Rising or equal case: the levels are measured up from A, so d125 is nearest A.
                // Example with A at 100 and B at 120: d125 = 102.5, d50 = 110, d875 = 117.5. When
                // the prices are equal, every level equals A and all rays are flat.
                d125 = dPointA + (priceRange * 0.125);
                d25 = dPointA + (priceRange * 0.25);
                d375 = dPointA + (priceRange * 0.375);
                d50 = dPointA + (priceRange * 0.5);
                d625 = dPointA + (priceRange * 0.625);
                d75 = dPointA + (priceRange * 0.75);
                d875 = dPointA + (priceRange * 0.875);
                // d100 is B's price in both branches.
                d100 = dPointB;
            }

            // This block runs for both directions with the levels just set. In the falling case it
            // redraws the same tags with the same values.
            tPoint = DateTime.FromOADate(startDate + (timeRange * 0.125));
            if (bShowLineA)
            {
                Draw.Ray(this, "Line125", tPointA, dPointA, tPoint, dPointB, pLineAColor, eLineALineStyle, nLineALineWidth);
            }
            tPoint = DateTime.FromOADate(startDate + (timeRange * 0.25));
            if (bShowLineB)
            {
                Draw.Ray(this, "Line25", tPointA, dPointA, tPoint, dPointB, pLineBColor, eLineBLineStyle, nLineBLineWidth);
            }
            tPoint = DateTime.FromOADate(startDate + (timeRange * 0.375));
            if (bShowLineC)
            {
                Draw.Ray(this, "Line375", tPointA, dPointA, tPoint, dPointB, pLineCColor, eLineCLineStyle, nLineCWidth);
            }
            tPoint = DateTime.FromOADate(startDate + (timeRange * 0.50));
            if (bShowMidLine)
            {
                Draw.Ray(this, "Line50", tPointA, dPointA, tPoint, dPointB, pMidLineColor, eMidLineStyle, nMidLineWidth);
            }
            tPoint = DateTime.FromOADate(startDate + (timeRange * 0.625));
            if (bShowLineC)
            {
                Draw.Ray(this, "Line625", tPointA, dPointA, tPoint, dPointB, pLineCColor, eLineCLineStyle, nLineCWidth);
            }
            tPoint = DateTime.FromOADate(startDate + (timeRange * 0.75));
            if (bShowLineB)
            {
                Draw.Ray(this, "Line75", tPointA, dPointA, tPoint, dPointB, pLineBColor, eLineBLineStyle, nLineBLineWidth);
            }
            tPoint = DateTime.FromOADate(startDate + (timeRange * 0.875));
            if (bShowLineA)
            {
                Draw.Ray(this, "Line875", tPointA, dPointA, tPoint, dPointB, pLineAColor, eLineALineStyle, nLineALineWidth);
            }
            tPoint = DateTime.FromOADate(startDate + timeRange);
            // Line100 is the main ray, drawn unconditionally in the main line style.
            Draw.Ray(this, "Line100", tPointA, dPointA, tPoint, dPointB, pMainLineColor, eMainLineStyle, nMainLineWidth);

            // The S rays all end at A plus the full span, since tPoint still holds that value.
            // They fan out across the seven fractional prices between A and B.
            if (bShowLineB)
            {
                Draw.Ray(this, "Line25S", tPointA, dPointA, tPoint, d25, pLineBColor, eLineBLineStyle, nLineBLineWidth);
            }
            if (bShowMidLine)
            {
                Draw.Ray(this, "Line50S", tPointA, dPointA, tPoint, d50, pMidLineColor, eMidLineStyle, nMidLineWidth);
            }
            if (bShowLineB)
            {
                Draw.Ray(this, "Line75S", tPointA, dPointA, tPoint, d75, pLineBColor, eLineBLineStyle, nLineBLineWidth);
            }
            if (bShowLineA)
            {
                Draw.Ray(this, "Line125S", tPointA, dPointA, tPoint, d125, pLineAColor, eLineALineStyle, nLineALineWidth);
            }
            if (bShowLineC)
            {
                Draw.Ray(this, "Line375S", tPointA, dPointA, tPoint, d375, pLineCColor, eLineCLineStyle, nLineCWidth);
            }
            if (bShowLineC)
            {
                Draw.Ray(this, "Line625S", tPointA, dPointA, tPoint, d625, pLineCColor, eLineCLineStyle, nLineCWidth);
            }
            if (bShowLineA)
            {
                Draw.Ray(this, "Line875S", tPointA, dPointA, tPoint, d875, pLineAColor, eLineALineStyle, nLineALineWidth);
            }
        }

        /// <summary>
        /// Writes point A and point B as one comma-separated line to a file named from the
        /// instrument's full name and the bar period value. Any earlier content of that file is
        /// replaced.
        /// </summary>
        public void writeTradeFile()
        {
            // The folder under the user's Documents is created on the first save. LoadGannValues
            // reads from the same folder.
            string folderName = Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123Templates");
            if (!System.IO.Directory.Exists(folderName))
                System.IO.Directory.CreateDirectory(folderName);
            System.IO.StreamWriter fileToWrite;
            String myFileData = "";

            // Example: an instrument named X on a period value of 5 gives X5.csv. The name carries
            // no period type, so periods with the same value share one file.
            fileToWrite = new StreamWriter(System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123Templates\" + this.Instrument.FullName + this.BarsPeriod.Value + ".csv"));
            // The line is written as time A, price A, time B, price B. LoadGannValues reads it
            // back by these positions. The prices are written in the invariant culture, so a
            // decimal comma can't split them into extra fields. The times are formatted with the
            // current culture, and Convert parses them the same way, so a file is read back as
            // written only under a culture with the same date format.
            myFileData = "" + tPointA + "," + dPointA.ToString(CultureInfo.InvariantCulture) + "," + tPointB + "," + dPointB.ToString(CultureInfo.InvariantCulture);
            fileToWrite.WriteLine(myFileData);

            // Closing flushes the line to disk. Until then it may sit in the writer's buffer.
            fileToWrite.Close();
        }

        /// <summary>
        /// Reads point A and point B back from the file that writeTradeFile creates for this
        /// instrument and bar period, and draws the fan at once. It returns false and draws nothing
        /// when no file exists.
        /// </summary>
        public bool LoadGannValues()
        {
            string[] lineitem;
            char[] delimit = { ',' };
            // The path is built exactly as in writeTradeFile, so both methods name the same file.
            String fileCheck = System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123Templates\" + this.Instrument.FullName + this.BarsPeriod.Value + ".csv");
            if (System.IO.File.Exists(fileCheck))
            {
                // Only the first line is read.
                StreamReader template = new StreamReader(System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123Templates\" + this.Instrument.FullName + this.BarsPeriod.Value + ".csv"));
                String rawData = template.ReadLine();
                template.Close();
                // Field order is time A, price A, time B, price B. An empty file gives null from
                // ReadLine, and Split on it throws. A line with fewer than four fields throws when
                // it is indexed.
                lineitem = rawData.Split(delimit, StringSplitOptions.RemoveEmptyEntries);
                tPointA = Convert.ToDateTime(lineitem[0]);
                dPointA = Convert.ToDouble(lineitem[1], CultureInfo.InvariantCulture);
                tPointB = Convert.ToDateTime(lineitem[2]);
                dPointB = Convert.ToDouble(lineitem[3], CultureInfo.InvariantCulture);
                // Now that we have read the values, we want to draw 
                DrawGann();
                // Freezes the crosshair as End Point does, so a click after loading doesn't change
                // the selection.
                bShowMarkerLine = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Properties

        #region Line A
        /// ///////////////////////////////////// Line A


        [Display(ResourceType = typeof(Custom.Resource), Name = "Display Line A", GroupName = "Line A", Order = 10)]
        public bool ShowLineA
        {
            get { return bShowLineA; }
            set { bShowLineA = value; }
        }
        /// <summary>
        /// Brush is kept out of XML serialization. pLineAColorSerialize carries the color as a
        /// string instead.
        /// </summary>
        [XmlIgnore]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Line A Color", GroupName = "Line A", Order = 11)]
        public Brush LineAColor
        {
            get { return pLineAColor; }
            set { pLineAColor = value; }
        }

        // Serialize the Brush Class
        [Browsable(false)]
        public string pLineAColorSerialize
        {
            // Hidden from the property grid. It converts through the platform's Serialize helpers
            // when the indicator's settings are saved and restored.
            get { return Serialize.BrushToString(pLineAColor); }
            set { pLineAColor = Serialize.StringToBrush(value); }
        }
        [Display(Name = "Line A Width", Order = 12, GroupName = "Line A")]
        public int LineALineWidth
        {
            get { return nLineALineWidth; }
            // Widths below 1 are raised to 1, so 0 or -3 becomes 1.
            set { nLineALineWidth = Math.Max(1, value); }
        }
        [Display(ResourceType = typeof(Custom.Resource), Name = "Line A Style", GroupName = "Line A", Order = 13)]
        public DashStyleHelper LineALineStyle
        {
            get { return eLineALineStyle; }
            set { eLineALineStyle = value; }
        }
        #endregion

        #region Line B
        /// ///////////////////////////////////// Line B

        [Display(ResourceType = typeof(Custom.Resource), Name = "Display Line B", GroupName = "Line B", Order = 10)]
        public bool ShowLineB
        {
            get { return bShowLineB; }
            set { bShowLineB = value; }
        }
        /// <summary>
        /// Kept out of XML for the same reason as LineAColor.
        /// </summary>
        [XmlIgnore]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Line B Color", GroupName = "Line B", Order = 11)]
        public Brush LineBColor
        {
            get { return pLineBColor; }
            set { pLineBColor = value; }
        }

        // Serialize the Brush Class
        [Browsable(false)]
        public string pLineBColorSerialize
        {
            // The string form of LineBColor used when settings are saved and restored.
            get { return Serialize.BrushToString(pLineBColor); }
            set { pLineBColor = Serialize.StringToBrush(value); }
        }
        [Display(Name = "Line B Width", Order = 12, GroupName = "Line B")]
        public int LineBLineWidth
        {
            get { return nLineBLineWidth; }
            // Same floor of 1 as LineALineWidth.
            set { nLineBLineWidth = Math.Max(1, value); }
        }
        [Display(ResourceType = typeof(Custom.Resource), Name = "Line B Style", GroupName = "Line B", Order = 13)]
        public DashStyleHelper LineBLineStyle
        {
            get { return eLineBLineStyle; }
            set { eLineBLineStyle = value; }
        }
        #endregion
        #region Line C
        /// ///////////////////////////////////// Line C

        [Display(ResourceType = typeof(Custom.Resource), Name = "Display Line C", GroupName = "LIne C", Order = 10)]
        public bool ShowLineC
        {
            get { return bShowLineC; }
            set { bShowLineC = value; }
        }
        /// <summary>
        /// Kept out of XML. pLineCColorSerialize stores it instead.
        /// </summary>
        [XmlIgnore]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Line C Color", GroupName = "LIne C", Order = 11)]
        public Brush LineCColor
        {
            get { return pLineCColor; }
            set { pLineCColor = value; }
        }

        // Serialize the Brush Class
        [Browsable(false)]
        public string pLineCColorSerialize
        {
            // The string form of LineCColor used when settings are saved and restored.
            get { return Serialize.BrushToString(pLineCColor); }
            set { pLineCColor = Serialize.StringToBrush(value); }
        }
        [Display(Name = "Line C Width", Order = 12, GroupName = "LIne C")]
        public int LineCWidth
        {
            get { return nLineCWidth; }
            // Same floor of 1 as the other widths.
            set { nLineCWidth = Math.Max(1, value); }
        }
        [Display(ResourceType = typeof(Custom.Resource), Name = "Line C Style", GroupName = "LIne C", Order = 13)]
        public DashStyleHelper LineCLineStyle
        {
            get { return eLineCLineStyle; }
            set { eLineCLineStyle = value; }
        }
        #endregion

        #region Mid Line
        /// ///////////////////////////////////// Mid Line

        [Display(ResourceType = typeof(Custom.Resource), Name = "Display Line C", GroupName = "Mid Line", Order = 10)]
        public bool ShowMidLine
        {
            get { return bShowMidLine; }
            set { bShowMidLine = value; }
        }
        /// <summary>
        /// Kept out of XML. pMidLineColorSerialize stores it instead.
        /// </summary>
        [XmlIgnore]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Mid Line Color", GroupName = "Mid Line", Order = 11)]
        public Brush MidLineColor
        {
            get { return pMidLineColor; }
            set { pMidLineColor = value; }
        }

        // Serialize the Brush Class
        [Browsable(false)]
        public string pMidLineColorSerialize
        {
            // The string form of MidLineColor used when settings are saved and restored.
            get { return Serialize.BrushToString(pMidLineColor); }
            set { pMidLineColor = Serialize.StringToBrush(value); }
        }
        [Display(Name = "Mid Line Width", Order = 12, GroupName = "Mid Line")]
        public int MidLineWidth
        {
            get { return nMidLineWidth; }
            // Same floor of 1 as the other widths.
            set { nMidLineWidth = Math.Max(1, value); }
        }
        [Display(ResourceType = typeof(Custom.Resource), Name = "Mid Line Style", GroupName = "Mid Line", Order = 13)]
        public DashStyleHelper MidLineStyle
        {
            get { return eMidLineStyle; }
            set { eMidLineStyle = value; }
        }
        #endregion
        #region Main Line
        /// ///////////////////////////////////// Main Line


        [XmlIgnore]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Main Line Color", GroupName = "Main Line", Order = 11)]
        public Brush MainLineColor
        {
            // Kept out of XML. pMainLineColorSerialize stores it instead.
            get { return pMainLineColor; }
            set { pMainLineColor = value; }
        }

        // Serialize the Brush Class
        [Browsable(false)]
        public string pMainLineColorSerialize
        {
            // The string form of MainLineColor used when settings are saved and restored.
            get { return Serialize.BrushToString(pMainLineColor); }
            set { pMainLineColor = Serialize.StringToBrush(value); }
        }
        [Display(Name = "Main Line Width", Order = 12, GroupName = "Main Line")]
        public int MainLineWidth
        {
            get { return nMainLineWidth; }
            // Same floor of 1 as the other widths. The main ray uses it on every draw.
            set { nMainLineWidth = Math.Max(1, value); }
        }
        [Display(ResourceType = typeof(Custom.Resource), Name = "Main Line Style ", GroupName = "Main Line", Order = 13)]
        public DashStyleHelper MainLineStyle
        {
            get { return eMainLineStyle; }
            set { eMainLineStyle = value; }
        }
        #endregion
        #region Indicator Template
        /// ///////////////////////////////////// Indicator Template
        private bool bSaveTemplate = false;
        /// <summary>
        /// When true, State.Configure writes the current line settings to the template file named
        /// from ReportName.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Save Template", GroupName = "Template", Order = 1)]
        public bool SaveTemplate
        {
            get { return bSaveTemplate; }
            set { bSaveTemplate = value; }
        }
        private bool bLoadTemplate = false;
        /// <summary>
        /// When true, State.Configure replaces the line settings with those in the template file,
        /// if that file exists.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Load Template", GroupName = "Template", Order = 2)]
        public bool LoadTemplate
        {
            get { return bLoadTemplate; }
            set { bLoadTemplate = value; }
        }
        #endregion

        #region ReportName
        /////////////////////////////// Report Name

        private string sReportName = "OBVIVAN_GannFann Report";
        /// <summary>
        /// Hidden from the grid. Its value forms the template file name, so instances with the same
        /// report name share one template.
        /// </summary>
        [Browsable(false)]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Report Name", GroupName = "Report", Order = 1)]
        public string ReportName
        {
            get { return sReportName; }
            set { sReportName = value; }
        }
        #endregion
        #endregion


        /// /////////////////////// Print Save Template Setting
        public void SaveTemplateParameters()
        {
            // Writes the nineteen line settings as one comma-separated line. Lines A, B, C and the
            // mid line each give a show flag, brush, width and style, and the main line gives
            // brush, width and style. readParameters reads the same positions.
            string folderName = Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123IndicatorTemplates");
            if (!System.IO.Directory.Exists(folderName))
                System.IO.Directory.CreateDirectory(folderName);
            String myFileData;

            // With the default report name, the file is "OBVIVAN_GannFann Report
            // OBVIVAN_GannFann.csv". An existing file is overwritten.
            StreamWriter fileToWrite = new StreamWriter(System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123IndicatorTemplates\" + sReportName + " OBVIVAN_GannFann.csv"));
            // Brushes are written with their ToString text, which for a solid brush is the
            // #AARRGGBB form that FindColor matches. Bools are written as True or False, and
            // styles by enum name.
            myFileData = bShowLineA + "," +
                                pLineAColor + "," +
                                nLineALineWidth + "," +
                                eLineALineStyle + "," +

                                bShowLineB + "," +
                                pLineBColor + "," +
                                nLineBLineWidth + "," +
                                eLineBLineStyle + "," +

                                bShowLineC + "," +
                                pLineCColor + "," +
                                nLineCWidth + "," +
                                eLineCLineStyle + "," +

                                bShowMidLine + "," +
                                pMidLineColor + "," +
                                nMidLineWidth + "," +
                                eMidLineStyle + "," +

                                pMainLineColor + "," +
                                nMainLineWidth + "," +
                                eMainLineStyle;
            // The whole template is this single line, which readParameters reads back with one
            // ReadLine.
            fileToWrite.WriteLine(myFileData);
            fileToWrite.Close();
        }
        /// <summary>
        /// Reads the template line written by SaveTemplateParameters and assigns the nineteen
        /// settings by position. It returns false and changes nothing when the file is missing.
        /// </summary>
        public bool readParameters()
        {
            string[] lineitem;
            char[] delimit = { ',' };
            // The path is built exactly as in SaveTemplateParameters.
            string fileCheck = System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123IndicatorTemplates\" + sReportName + " OBVIVAN_GannFann.csv");
            if (System.IO.File.Exists(fileCheck))
            {
                StreamReader template = new StreamReader(System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%"), @"Documents\ABC123IndicatorTemplates\" + sReportName + " OBVIVAN_GannFann.csv"));
                String rawData = template.ReadLine();
                template.Close();
                // The split drops empty fields, so each later field would move one position down.
                // An empty or short line throws on indexing.
                lineitem = rawData.Split(delimit, StringSplitOptions.RemoveEmptyEntries);
                // Boolean.Parse accepts the True and False text that bool.ToString writes.
                bShowLineA = Boolean.Parse(lineitem[0]);
                // A brush text not listed in FindColor comes back as Green.
                pLineAColor = FindColor(lineitem[1]);
                // Widths are assigned to the field directly, so the floor of 1 in the property
                // setter does not apply to them here.
                nLineALineWidth = Convert.ToInt32(lineitem[2]);
                // Unknown style names fall back to Solid.
                eLineALineStyle = FindDashStyleValue(lineitem[3]);

                bShowLineB = Boolean.Parse(lineitem[4]);
                pLineBColor = FindColor(lineitem[5]);
                nLineBLineWidth = Convert.ToInt32(lineitem[6]);
                eLineBLineStyle = FindDashStyleValue(lineitem[7]);

                bShowLineC = Boolean.Parse(lineitem[8]);
                pLineCColor = FindColor(lineitem[9]);
                nLineCWidth = Convert.ToInt32(lineitem[10]);
                eLineCLineStyle = FindDashStyleValue(lineitem[11]);

                bShowMidLine = Boolean.Parse(lineitem[12]);
                pMidLineColor = FindColor(lineitem[13]);
                nMidLineWidth = Convert.ToInt32(lineitem[14]);
                eMidLineStyle = FindDashStyleValue(lineitem[15]);

                // The main line has no show flag, so its three fields start at index 16.
                pMainLineColor = FindColor(lineitem[16]);
                nMainLineWidth = Convert.ToInt32(lineitem[17]);
                eMainLineStyle = FindDashStyleValue(lineitem[18]);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Turns a DashStyleHelper name back into its value. Every if is checked in turn, and a
        /// name that matches none of them leaves Solid.
        /// </summary>
        public DashStyleHelper FindDashStyleValue(String sEnumType)
        {
            DashStyleHelper dashStyle = DashStyleHelper.Solid;
            // Names are compared exactly and case-sensitively, so "dash" gives Solid.
            if (sEnumType == "Solid")
            {
                dashStyle = DashStyleHelper.Solid;
            }
            if (sEnumType == "Dash")
            {
                dashStyle = DashStyleHelper.Dash;
            }
            if (sEnumType == "DashDotDot")
            {
                dashStyle = DashStyleHelper.DashDotDot;
            }
            if (sEnumType == "Dot")
            {
                dashStyle = DashStyleHelper.Dot;
            }
            if (sEnumType == "DashDot")
            {
                dashStyle = DashStyleHelper.DashDot;
            }
            return dashStyle;
        }
        /// <summary>
        /// Follows the same pattern for PlotStyle names: only exact matches count, and anything
        /// else gives Line.
        /// </summary>
        public PlotStyle FindPlotStyleValue(String sEnumType)
        {
            PlotStyle plotStyle = PlotStyle.Line;
            if (sEnumType == "Line")
            {
                plotStyle = PlotStyle.Line;
            }
            if (sEnumType == "Bar")
            {
                plotStyle = PlotStyle.Bar;
            }
            if (sEnumType == "Block")
            {
                plotStyle = PlotStyle.Block;
            }
            if (sEnumType == "Cross")
            {
                plotStyle = PlotStyle.Cross;
            }
            if (sEnumType == "Dot")
            {
                plotStyle = PlotStyle.Dot;
            }
            if (sEnumType == "Hash")
            {
                plotStyle = PlotStyle.Hash;
            }
            if (sEnumType == "HLine")
            {
                plotStyle = PlotStyle.HLine;
            }
            if (sEnumType == "Square")
            {
                plotStyle = PlotStyle.Square;
            }
            if (sEnumType == "TriangleDown")
            {
                plotStyle = PlotStyle.TriangleDown;
            }
            if (sEnumType == "TriangleLeft")
            {
                plotStyle = PlotStyle.TriangleLeft;
            }
            if (sEnumType == "TriangleRight")
            {
                plotStyle = PlotStyle.TriangleRight;
            }
            if (sEnumType == "TriangleUp")
            {
                plotStyle = PlotStyle.TriangleUp;
            }

            return plotStyle;
        }
        /// <summary>
        /// Maps a brush's #AARRGGBB text back to the matching named brush in Brushes. All the ifs
        /// run in order, so when two names share a text the later one is returned. A text with no
        /// match returns Green.
        /// </summary>
        public Brush FindColor(String sColor)
        {
            // Fallback for any text not listed, including colors that aren't one of the named
            // brushes.
            Brush colorType = Brushes.Green;
            if (sColor == "#FFF0F8FF")
            {
                colorType = Brushes.AliceBlue;
            }
            if (sColor == "#FFFAEBD7")
            {
                colorType = Brushes.AntiqueWhite;
            }
            if (sColor == "#FF00FFFF")
            {
                colorType = Brushes.Aqua;
            }
            if (sColor == "#FF7FFFD4")
            {
                colorType = Brushes.Aquamarine;
            }
            if (sColor == "#FFF0FFFF")
            {
                colorType = Brushes.Azure;
            }
            if (sColor == "#FFF5F5DC")
            {
                colorType = Brushes.Beige;
            }
            if (sColor == "#FFFFE4C4")
            {
                colorType = Brushes.Bisque;
            }
            if (sColor == "#FF000000")
            {
                colorType = Brushes.Black;
            }
            if (sColor == "#FFFFEBCD")
            {
                colorType = Brushes.BlanchedAlmond;
            }
            if (sColor == "#FF0000FF")
            {
                colorType = Brushes.Blue;
            }
            if (sColor == "#FF8A2BE2")
            {
                colorType = Brushes.BlueViolet;
            }
            if (sColor == "#FFA52A2A")
            {
                colorType = Brushes.Brown;
            }
            if (sColor == "#FFDEB887")
            {
                colorType = Brushes.BurlyWood;
            }
            if (sColor == "#FF5F9EA0")
            {
                colorType = Brushes.CadetBlue;
            }
            if (sColor == "#FF7FFF00")
            {
                colorType = Brushes.Chartreuse;
            }
            if (sColor == "#FFD2691E")
            {
                colorType = Brushes.Chocolate;
            }
            if (sColor == "#FFFF7F50")
            {
                colorType = Brushes.Coral;
            }
            if (sColor == "#FF6495ED")
            {
                colorType = Brushes.CornflowerBlue;
            }
            if (sColor == "#FFFFF8DC")
            {
                colorType = Brushes.Cornsilk;
            }
            if (sColor == "#FFDC143C")
            {
                colorType = Brushes.Crimson;
            }
            // Same text as Aqua above. This test comes later, so that text returns Cyan.
            if (sColor == "#FF00FFFF")
            {
                colorType = Brushes.Cyan;
            }
            if (sColor == "#FF00008B")
            {
                colorType = Brushes.DarkBlue;
            }
            if (sColor == "#FF008B8B")
            {
                colorType = Brushes.DarkCyan;
            }
            if (sColor == "#FFB8860B")
            {
                colorType = Brushes.DarkGoldenrod;
            }
            if (sColor == "#FFA9A9A9")
            {
                colorType = Brushes.DarkGray;
            }
            if (sColor == "#FF006400")
            {
                colorType = Brushes.DarkGreen;
            }
            if (sColor == "#FFBDB76B")
            {
                colorType = Brushes.DarkKhaki;
            }
            if (sColor == "#FF8B008B")
            {
                colorType = Brushes.DarkMagenta;
            }
            if (sColor == "#FF556B2F")
            {
                colorType = Brushes.DarkOliveGreen;
            }
            if (sColor == "#FFFF8C00")
            {
                colorType = Brushes.DarkOrange;
            }
            if (sColor == "#FF9932CC")
            {
                colorType = Brushes.DarkOrchid;
            }
            if (sColor == "#FF8B0000")
            {
                colorType = Brushes.DarkRed;
            }
            if (sColor == "#FFE9967A")
            {
                colorType = Brushes.DarkSalmon;
            }
            if (sColor == "#FF8FBC8F")
            {
                colorType = Brushes.DarkSeaGreen;
            }
            if (sColor == "#FF483D8B")
            {
                colorType = Brushes.DarkSlateBlue;
            }
            if (sColor == "#FF2F4F4F")
            {
                colorType = Brushes.DarkSlateGray;
            }
            if (sColor == "#FF00CED1")
            {
                colorType = Brushes.DarkTurquoise;
            }
            if (sColor == "#FF9400D3")
            {
                colorType = Brushes.DarkViolet;
            }
            if (sColor == "#FFFF1493")
            {
                colorType = Brushes.DeepPink;
            }
            if (sColor == "#FF00BFFF")
            {
                colorType = Brushes.DeepSkyBlue;
            }
            if (sColor == "#FF696969")
            {
                colorType = Brushes.DimGray;
            }
            if (sColor == "#FF1E90FF")
            {
                colorType = Brushes.DodgerBlue;
            }
            if (sColor == "#FFB22222")
            {
                colorType = Brushes.Firebrick;
            }
            if (sColor == "#FFFFFAF0")
            {
                colorType = Brushes.FloralWhite;
            }
            if (sColor == "#FF228B22")
            {
                colorType = Brushes.ForestGreen;
            }
            if (sColor == "#FFFF00FF")
            {
                colorType = Brushes.Fuchsia;
            }
            if (sColor == "#FFDCDCDC")
            {
                colorType = Brushes.Gainsboro;
            }
            if (sColor == "#FFF8F8FF")
            {
                colorType = Brushes.GhostWhite;
            }
            if (sColor == "#FFFFD700")
            {
                colorType = Brushes.Gold;
            }
            if (sColor == "#FFDAA520")
            {
                colorType = Brushes.Goldenrod;
            }
            if (sColor == "#FF808080")
            {
                colorType = Brushes.Gray;
            }
            if (sColor == "#FF008000")
            {
                colorType = Brushes.Green;
            }
            if (sColor == "#FFADFF2F")
            {
                colorType = Brushes.GreenYellow;
            }
            if (sColor == "#FFF0FFF0")
            {
                colorType = Brushes.Honeydew;
            }
            if (sColor == "#FFFF69B4")
            {
                colorType = Brushes.HotPink;
            }
            if (sColor == "#FFCD5C5C")
            {
                colorType = Brushes.IndianRed;
            }
            if (sColor == "#FF4B0082")
            {
                colorType = Brushes.Indigo;
            }
            if (sColor == "#FFFFFFF0")
            {
                colorType = Brushes.Ivory;
            }
            if (sColor == "#FFF0E68C")
            {
                colorType = Brushes.Khaki;
            }
            if (sColor == "#FFE6E6FA")
            {
                colorType = Brushes.Lavender;
            }
            if (sColor == "#FFFFF0F5")
            {
                colorType = Brushes.LavenderBlush;
            }
            if (sColor == "#FF7CFC00")
            {
                colorType = Brushes.LawnGreen;
            }
            if (sColor == "#FFFFFACD")
            {
                colorType = Brushes.LemonChiffon;
            }
            if (sColor == "#FFADD8E6")
            {
                colorType = Brushes.LightBlue;
            }
            if (sColor == "#FFF08080")
            {
                colorType = Brushes.LightCoral;
            }
            if (sColor == "#FFE0FFFF")
            {
                colorType = Brushes.LightCyan;
            }
            if (sColor == "#FFFAFAD2")
            {
                colorType = Brushes.LightGoldenrodYellow;
            }
            if (sColor == "#FFD3D3D3")
            {
                colorType = Brushes.LightGray;
            }
            if (sColor == "#FF90EE90")
            {
                colorType = Brushes.LightGreen;
            }
            if (sColor == "#FFFFB6C1")
            {
                colorType = Brushes.LightPink;
            }
            if (sColor == "#FFFFA07A")
            {
                colorType = Brushes.LightSalmon;
            }
            if (sColor == "#FF20B2AA")
            {
                colorType = Brushes.LightSeaGreen;
            }
            if (sColor == "#FF87CEFA")
            {
                colorType = Brushes.LightSkyBlue;
            }
            if (sColor == "#FF778899")
            {
                colorType = Brushes.LightSlateGray;
            }
            if (sColor == "#FFB0C4DE")
            {
                colorType = Brushes.LightSteelBlue;
            }
            if (sColor == "#FFFFFFE0")
            {
                colorType = Brushes.LightYellow;
            }
            if (sColor == "#FF00FF00")
            {
                colorType = Brushes.Lime;
            }
            if (sColor == "#FF32CD32")
            {
                colorType = Brushes.LimeGreen;
            }
            if (sColor == "#FFFAF0E6")
            {
                colorType = Brushes.Linen;
            }
            // Same text as Fuchsia above. This later test makes that text return Magenta.
            if (sColor == "#FFFF00FF")
            {
                colorType = Brushes.Magenta;
            }
            if (sColor == "#FF800000")
            {
                colorType = Brushes.Maroon;
            }
            if (sColor == "#FF66CDAA")
            {
                colorType = Brushes.MediumAquamarine;
            }
            if (sColor == "#FF0000CD")
            {
                colorType = Brushes.MediumBlue;
            }
            if (sColor == "#FFBA55D3")
            {
                colorType = Brushes.MediumOrchid;
            }
            if (sColor == "#FF9370DB")
            {
                colorType = Brushes.MediumPurple;
            }
            if (sColor == "#FF3CB371")
            {
                colorType = Brushes.MediumSeaGreen;
            }
            if (sColor == "#FF7B68EE")
            {
                colorType = Brushes.MediumSlateBlue;
            }
            if (sColor == "#FF00FA9A")
            {
                colorType = Brushes.MediumSpringGreen;
            }
            if (sColor == "#FF48D1CC")
            {
                colorType = Brushes.MediumTurquoise;
            }
            if (sColor == "#FFC71585")
            {
                colorType = Brushes.MediumVioletRed;
            }
            if (sColor == "#FF191970")
            {
                colorType = Brushes.MidnightBlue;
            }
            if (sColor == "#FFF5FFFA")
            {
                colorType = Brushes.MintCream;
            }
            if (sColor == "#FFFFE4E1")
            {
                colorType = Brushes.MistyRose;
            }
            if (sColor == "#FFFFE4B5")
            {
                colorType = Brushes.Moccasin;
            }
            if (sColor == "#FFFFDEAD")
            {
                colorType = Brushes.NavajoWhite;
            }
            if (sColor == "#FF000080")
            {
                colorType = Brushes.Navy;
            }
            if (sColor == "#FFFDF5E6")
            {
                colorType = Brushes.OldLace;
            }
            if (sColor == "#FF808000")
            {
                colorType = Brushes.Olive;
            }
            if (sColor == "#FF6B8E23")
            {
                colorType = Brushes.OliveDrab;
            }
            if (sColor == "#FFFFA500")
            {
                colorType = Brushes.Orange;
            }
            if (sColor == "#FFFF4500")
            {
                colorType = Brushes.OrangeRed;
            }
            if (sColor == "#FFDA70D6")
            {
                colorType = Brushes.Orchid;
            }
            if (sColor == "#FFEEE8AA")
            {
                colorType = Brushes.PaleGoldenrod;
            }
            if (sColor == "#FF98FB98")
            {
                colorType = Brushes.PaleGreen;
            }
            if (sColor == "#FFAFEEEE")
            {
                colorType = Brushes.PaleTurquoise;
            }
            if (sColor == "#FFDB7093")
            {
                colorType = Brushes.PaleVioletRed;
            }
            if (sColor == "#FFFFEFD5")
            {
                colorType = Brushes.PapayaWhip;
            }
            if (sColor == "#FFFFDAB9")
            {
                colorType = Brushes.PeachPuff;
            }
            if (sColor == "#FFCD853F")
            {
                colorType = Brushes.Peru;
            }
            if (sColor == "#FFFFC0CB")
            {
                colorType = Brushes.Pink;
            }
            if (sColor == "#FFDDA0DD")
            {
                colorType = Brushes.Plum;
            }
            if (sColor == "#FFB0E0E6")
            {
                colorType = Brushes.PowderBlue;
            }
            if (sColor == "#FF800080")
            {
                colorType = Brushes.Purple;
            }
            if (sColor == "#FFFF0000")
            {
                colorType = Brushes.Red;
            }
            if (sColor == "#FFBC8F8F")
            {
                colorType = Brushes.RosyBrown;
            }
            if (sColor == "#FF4169E1")
            {
                colorType = Brushes.RoyalBlue;
            }
            if (sColor == "#FF8B4513")
            {
                colorType = Brushes.SaddleBrown;
            }
            if (sColor == "#FFFA8072")
            {
                colorType = Brushes.Salmon;
            }
            if (sColor == "#FFF4A460")
            {
                colorType = Brushes.SandyBrown;
            }
            if (sColor == "#FF2E8B57")
            {
                colorType = Brushes.SeaGreen;
            }
            if (sColor == "#FFFFF5EE")
            {
                colorType = Brushes.SeaShell;
            }
            if (sColor == "#FFA0522D")
            {
                colorType = Brushes.Sienna;
            }
            if (sColor == "#FFC0C0C0")
            {
                colorType = Brushes.Silver;
            }
            if (sColor == "#FF87CEEB")
            {
                colorType = Brushes.SkyBlue;
            }
            if (sColor == "#FF6A5ACD")
            {
                colorType = Brushes.SlateBlue;
            }
            if (sColor == "#FF708090")
            {
                colorType = Brushes.SlateGray;
            }
            if (sColor == "#FFFFFAFA")
            {
                colorType = Brushes.Snow;
            }
            if (sColor == "#FF00FF7F")
            {
                colorType = Brushes.SpringGreen;
            }
            if (sColor == "#FF4682B4")
            {
                colorType = Brushes.SteelBlue;
            }
            if (sColor == "#FFD2B48C")
            {
                colorType = Brushes.Tan;
            }
            if (sColor == "#FF008080")
            {
                colorType = Brushes.Teal;
            }
            if (sColor == "#FFD8BFD8")
            {
                colorType = Brushes.Thistle;
            }
            if (sColor == "#FFFF6347")
            {
                colorType = Brushes.Tomato;
            }
            if (sColor == "#00FFFFFF")
            {
                colorType = Brushes.Transparent;
            }
            if (sColor == "#FF40E0D0")
            {
                colorType = Brushes.Turquoise;
            }
            if (sColor == "#FFEE82EE")
            {
                colorType = Brushes.Violet;
            }
            if (sColor == "#FFF5DEB3")
            {
                colorType = Brushes.Wheat;
            }
            if (sColor == "#FFFFFFFF")
            {
                colorType = Brushes.White;
            }
            if (sColor == "#FFF5F5F5")
            {
                colorType = Brushes.WhiteSmoke;
            }
            if (sColor == "#FFFFFF00")
            {
                colorType = Brushes.Yellow;
            }
            if (sColor == "#FF9ACD32")
            {
                colorType = Brushes.YellowGreen;
            }

            // Returns one of the predefined Brushes instances, not a new brush.
            return colorType;
        }
    }
}
