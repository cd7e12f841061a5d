// Stand-in for the WPF Toolkit's charting (assembly System.Windows.Controls.DataVisualization.Toolkit),
// which no package registry here serves. It holds only what Emeryt's chart windows use: a Chart
// that draws each LineSeries as a plain line scaled to its LinearAxis bounds, with grid lines,
// bound labels and a legend.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public enum AxisOrientation
    {
        X,
        Y
    }

    /// <summary>
    /// The XAML content of a chart goes into Series; Axes holds the Y and X axes.
    /// </summary>
    [ContentProperty("Series")]
    public class Chart : Control
    {
        /// <summary>
        /// In this stub, series colours cycle through these four fixed brushes by series index,
        /// whereas the toolkit takes series styles from the chart's palette.
        /// </summary>
        private static readonly Brush[] colours = { Brushes.Blue, Brushes.Red, Brushes.Green, Brushes.DarkOrange };
        private const double labelWidth = 50;
        private const double labelHeight = 20;
        private const double legendWidth = 110;

        public ObservableCollection<LinearAxis> Axes { get; }
        public ObservableCollection<LineSeries> Series { get; }

        public Chart()
        {
            Axes = new ObservableCollection<LinearAxis>();
            Series = new ObservableCollection<LineSeries>();
            Axes.CollectionChanged += addParts;
            Series.CollectionChanged += addParts;
        }

        /// <summary>
        /// Axes and series become logical children, so that a value set on them redraws this chart.
        /// </summary>
        private void addParts(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (object part in e.NewItems)
                AddLogicalChild(part);
            InvalidateVisual();
        }

        internal static void redraw(FrameworkElement part)
        {
            UIElement chart = part.Parent as UIElement;
            if (chart != null)
                chart.InvalidateVisual();
        }

        private LinearAxis getAxis(AxisOrientation orientation)
        {
            foreach (LinearAxis axis in Axes)
                if (axis.Orientation == orientation)
                    return axis;
            return null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            Rect plot = new Rect(labelWidth, labelHeight / 2, Math.Max(0, ActualWidth - labelWidth - legendWidth), Math.Max(0, ActualHeight - 2 * labelHeight));
            for (int i = 0; i < Series.Count; ++i)
            {
                dc.DrawRectangle(colours[i % colours.Length], null, new Rect(plot.Right + 10, plot.Top + 20 * i, 12, 12));
                drawText(dc, Series[i].Title, plot.Right + 26, plot.Top + 20 * i - 2);
            }
            LinearAxis x = getAxis(AxisOrientation.X);
            LinearAxis y = getAxis(AxisOrientation.Y);
            // When an axis is missing or any of its bounds is null, this stub draws only the
            // legend and no plot. The toolkit instead works out an axis range from the data.
            if (x == null || y == null || x.Minimum == null || x.Maximum == null || y.Minimum == null || y.Maximum == null)
                return;
            double xMin = x.Minimum.Value, xMax = x.Maximum.Value, yMin = y.Minimum.Value, yMax = y.Maximum.Value;

            Pen gridPen = new Pen(Brushes.LightGray, 1);
            if (y.ShowGridLines && y.Interval > 0)
                for (double v = yMin; v <= yMax; v += y.Interval.Value)
                    dc.DrawLine(gridPen, new Point(plot.Left, toY(v, yMin, yMax, plot)), new Point(plot.Right, toY(v, yMin, yMax, plot)));
            if (x.ShowGridLines && x.Interval > 0)
                for (double v = xMin; v <= xMax; v += x.Interval.Value)
                    dc.DrawLine(gridPen, new Point(toX(v, xMin, xMax, plot), plot.Top), new Point(toX(v, xMin, xMax, plot), plot.Bottom));
            dc.DrawRectangle(null, new Pen(Brushes.Black, 1), plot);
            drawText(dc, yMax.ToString("0.##"), 2, plot.Top - 6);
            drawText(dc, yMin.ToString("0.##"), 2, plot.Bottom - 6);
            drawText(dc, xMin.ToString("0.##"), plot.Left, plot.Bottom + 2);
            drawText(dc, xMax.ToString("0.##"), plot.Right - 24, plot.Bottom + 2);

            for (int i = 0; i < Series.Count; ++i)
            {
                LineSeries series = Series[i];
                if (series.ItemsSource == null || series.IndependentValueBinding == null || series.DependentValueBinding == null)
                    continue;
                Pen pen = new Pen(colours[i % colours.Length], 2);
                Point? previous = null;
                // This stub draws each series as bare line segments between successive items,
                // whereas the toolkit's LineSeries also draws a data point marker for each item.
                foreach (object item in series.ItemsSource)
                {
                    Point point = new Point(toX(getValue(item, series.IndependentValueBinding), xMin, xMax, plot),
                                            toY(getValue(item, series.DependentValueBinding), yMin, yMax, plot));
                    if (previous != null)
                        dc.DrawLine(pen, previous.Value, point);
                    previous = point;
                }
            }
        }

        private static double toX(double value, double minimum, double maximum, Rect plot)
        {
            return plot.Left + (value - minimum) / (maximum - minimum) * plot.Width;
        }

        private static double toY(double value, double minimum, double maximum, Rect plot)
        {
            return plot.Bottom - (value - minimum) / (maximum - minimum) * plot.Height;
        }

        /// <summary>
        /// Reads the property that the binding's path names, e.g. "Key" or "Value" of a KeyValuePair.
        /// </summary>
        private static double getValue(object item, Binding binding)
        {
            return Convert.ToDouble(item.GetType().GetProperty(binding.Path.Path).GetValue(item, null), CultureInfo.InvariantCulture);
        }

        private void drawText(DrawingContext dc, string text, double left, double top)
        {
            dc.DrawText(new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11,
                                          Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip), new Point(left, top));
        }
    }

    public class LinearAxis : FrameworkElement
    {
        private double? interval;
        private double? minimum;
        private double? maximum;

        public AxisOrientation Orientation { get; set; }
        public bool ShowGridLines { get; set; }

        public double? Interval
        {
            get { return interval; }
            set { interval = value; Chart.redraw(this); }
        }

        public double? Minimum
        {
            get { return minimum; }
            set { minimum = value; Chart.redraw(this); }
        }

        public double? Maximum
        {
            get { return maximum; }
            set { maximum = value; Chart.redraw(this); }
        }
    }

    public class LineSeries : FrameworkElement
    {
        private IEnumerable itemsSource;
        private Binding independentValueBinding;
        private Binding dependentValueBinding;

        public string Title { get; set; }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set { itemsSource = value; Chart.redraw(this); }
        }

        public Binding IndependentValueBinding
        {
            get { return independentValueBinding; }
            set { independentValueBinding = value; Chart.redraw(this); }
        }

        public Binding DependentValueBinding
        {
            get { return dependentValueBinding; }
            set { dependentValueBinding = value; Chart.redraw(this); }
        }
    }
}
