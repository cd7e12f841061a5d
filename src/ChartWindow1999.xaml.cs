/*
 * Displays three chart sets (PKB, ZUS and replacement), drawing the Reform1999 series on each and
 * also the no-reform series on the ZUS chart. The constructor only stores the ChartData objects,
 * and Window_Loaded then configures the charts in turn. Each Load method finds the value range
 * with findMaximum and findMinimum, sets the vertical axis (Axes[0]) from it and the horizontal
 * axis (Axes[1]) from the first and last year, and binds LineSeries to year/value pairs. An
 * exception in any step stops the remaining charts and is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Emeryt
{
    public partial class ChartWindow1999 : Window
    {
        private ChartData PKBData;
        private ChartData ZUSData;
        private ChartData ReplacementData;

        /// <summary>
        /// The ChartData objects are kept by reference and read only when Window_Loaded runs.
        /// </summary>
        public ChartWindow1999(ChartData PKBData, ChartData ZUSData, ChartData ReplacementData)
        {
            InitializeComponent();
            this.PKBData = PKBData;
            this.ZUSData = ZUSData;
            this.ReplacementData = ReplacementData;
        }

        private void LoadPKBData()
        {
            // Variant 1 limits the range to the Reform1999 values, the only series this chart
            // shows.
            double? maximum = findMaximum(PKBData, 1);
            double? minimum = findMinimum(PKBData, 1);

            // The axis gets five intervals, at least 0.01 each, plus one step of padding at each
            // end; for example min 5 and max 10 give step 1 and an axis from 4 to 11, while min
            // 1.00 and max 1.02 give 0.004, which is raised to 0.01.
            double? step = (maximum - minimum) / 5;
            step = step < 0.01 && step != null ? 0.01 : step;
            (PKBChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Interval = step;
            (PKBChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = maximum + step;
            (PKBChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = minimum - step;

            (PKBChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = PKBData.getYearsValue(PKBData.getSize() - 1);
            (PKBChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = PKBData.getYearsValue(0);

            // The horizontal axis set above runs from the year of the first row to that of the
            // last, so rows are expected in ascending year order; with no rows getYearsValue(-1)
            // throws.
            var Reform1999 = PKBChart.Series[0] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform1999.ItemsSource = CreateKeyValuePairReform1999(PKBData);
            // Key and Value match the KeyValuePair properties: year on the horizontal axis, value
            // on the vertical one.
            Reform1999.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform1999.DependentValueBinding = new System.Windows.Data.Binding("Value");
        }

        private void LoadZUSData()
        {
            // Variant 2 spans both Reform1999 and noReform, since both series appear on this
            // chart.
            double? maximum = findMaximum(ZUSData, 2);
            double? minimum = findMinimum(ZUSData, 2);

            double? step = (maximum - minimum) / 5;
            step = step < 0.01 && step != null ? 0.01 : step;
            (ZUSChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Interval = step;
            (ZUSChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = maximum + step;
            (ZUSChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = minimum - step;

            (ZUSChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = ZUSData.getYearsValue(ZUSData.getSize() - 1);
            (ZUSChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = ZUSData.getYearsValue(0);

            var Reform1999 = ZUSChart.Series[0] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform1999.ItemsSource = CreateKeyValuePairReform1999(ZUSData);
            Reform1999.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform1999.DependentValueBinding = new System.Windows.Data.Binding("Value");

            // Needs ZUSData filled through the five-value addData; otherwise noReform is shorter
            // than years and building the pairs throws.
            var NoReform = ZUSChart.Series[1] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            NoReform.ItemsSource = CreateKeyValuePairNoReform(ZUSData);
            NoReform.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            NoReform.DependentValueBinding = new System.Windows.Data.Binding("Value");
        }

        private void LoadReplacementData()
        {
            // As on the PKB chart, only Reform1999 values set the range.
            double? maximum = findMaximum(ReplacementData, 1);
            double? minimum = findMinimum(ReplacementData, 1);

            double? step = (maximum - minimum) / 5;
            step = step < 0.01 && step != null ? 0.01 : step;
            (ReplacementChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Interval = step;
            (ReplacementChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = maximum + step;
            (ReplacementChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = minimum - step;

            (ReplacementChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = ReplacementData.getYearsValue(ReplacementData.getSize() - 1);
            (ReplacementChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = ReplacementData.getYearsValue(0);

            var Reform1999 = ReplacementChart.Series[0] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform1999.ItemsSource = CreateKeyValuePairReform1999(ReplacementData);
            Reform1999.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform1999.DependentValueBinding = new System.Windows.Data.Binding("Value");
        }

        private KeyValuePair<int, double>[] CreateKeyValuePairNoReform(ChartData data)
        {
            // One pair per row with the year as key; the length comes from getSize, so the read
            // list must hold at least that many values.
            KeyValuePair<int, double>[] values = new KeyValuePair<int, double>[data.getSize()];
            for (int i = 0; i < data.getSize(); ++i)
                values[i] = new KeyValuePair<int, double>(data.getYearsValue(i), data.getNoReformValue(i));
            return values;
        }

        private KeyValuePair<int, double>[] CreateKeyValuePairReform1999(ChartData data)
        {
            KeyValuePair<int, double>[] values = new KeyValuePair<int, double>[data.getSize()];
            for (int i = 0; i < data.getSize(); ++i)
                values[i] = new KeyValuePair<int, double>(data.getYearsValue(i), data.getReform1999Value(i));
            return values;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Order is fixed: a failure while loading PKB data also skips the ZUS and replacement
            // charts.
            try
            {
                LoadPKBData();
                LoadZUSData();
                LoadReplacementData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Starts from Double.MinValue and takes Reform1999 values when variant is 1 or 2, plus
        /// noReform values when variant is 2; any other variant, or empty data, returns
        /// Double.MinValue. For rows (3, 7) and (9, 2) as (Reform1999, noReform), both variants
        /// give 9, while findMinimum gives 3 for variant 1 and 2 for variant 2.
        /// </summary>
        private double findMaximum(ChartData data, int variant)
        {
            double maximum = Double.MinValue;
            for (int i = 0; i < data.getSize(); ++i)
            {
                if ((data.getReform1999Value(i) > maximum) && (variant == 1 || variant == 2))
                {
                    maximum = data.getReform1999Value(i);
                }
                if (variant == 2)
                {
                    if (data.getNoReformValue(i) > maximum)
                    {
                        maximum = data.getNoReformValue(i);
                    }
                }
            }
            return maximum;
        }

        /// <summary>
        /// Mirror of findMaximum starting from Double.MaxValue, which is returned when no value
        /// qualifies.
        /// </summary>
        private double findMinimum(ChartData data, int variant)
        {
            double minimum = Double.MaxValue;
            for (int i = 0; i < data.getSize(); ++i)
            {
                if ((data.getReform1999Value(i) < minimum) && (variant == 1 || variant == 2))
                {
                    minimum = data.getReform1999Value(i);
                }
                if (variant == 2)
                {
                    if (data.getNoReformValue(i) < minimum)
                    {
                        minimum = data.getNoReformValue(i);
                    }
                }
            }
            return minimum;
        }
    }
}
