using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Controls.DataVisualization.Charting;

namespace Emeryt
{
    /// <summary>
    /// Interaction logic for ChartWindow.xaml
    /// </summary>
    public partial class ChartWindow : Window
    {
        private ChartData PKBData;
        private ChartData ZUSData;
        private ChartData ReplacementData;

        public ChartWindow(ChartData PKBData, ChartData ZUSData, ChartData ReplacementData)
        {
            InitializeComponent();
            this.PKBData = PKBData;
            this.ZUSData = ZUSData;
            this.ReplacementData = ReplacementData;
        }

        /*
         * Chart with PKB data. 
         */
        void LoadPKBData()
        {
            double? maximum = findMaximum(PKBData, 3);
            double? minimum = findMinimum(PKBData, 3);
            // The range is split into five steps and one extra step is added above and below, e.g.
            // values 10..20 give interval 2 and an axis from 8 to 22.
            double? interval = (maximum - minimum) / 5; 
            // The 0.01 floor keeps a positive axis step when both series are flat (maximum equals
            // minimum gives interval 0). The null check never fires here because findMaximum and
            // findMinimum return plain doubles.
            if (interval < 0.01 && interval != null) //cuz without this code bargraph goes wrong.
                interval = 0.01;
            ((LinearAxis)PKBChart.Axes[0]).Interval = interval;
            ((LinearAxis)PKBChart.Axes[0]).Maximum = maximum + interval;
            ((LinearAxis)PKBChart.Axes[0]).Minimum = minimum - interval;
            ((LinearAxis)PKBChart.Axes[1]).Maximum = PKBData.getYearsValue(PKBData.getSize()-1);
            ((LinearAxis)PKBChart.Axes[1]).Minimum = PKBData.getYearsValue(0);

            // Series[0] is the 2011 line and Series[1] the 2013 line, following their order in the
            // XAML.
            LineSeries series1 = (LineSeries)PKBChart.Series[0];
            series1.ItemsSource = CreateKeyValuePairReform2011(PKBData);
            // "Key" and "Value" name the properties of KeyValuePair, which the series reads as X
            // and Y.
            series1.IndependentValueBinding = new Binding("Key");
            series1.DependentValueBinding = new Binding("Value");

            LineSeries series2 = (LineSeries)PKBChart.Series[1];
            series2.ItemsSource = CreateKeyValuePairReform2013(PKBData);
            series2.IndependentValueBinding = new Binding("Key");
            series2.DependentValueBinding = new Binding("Value");
        }

        /*
         * Chart with ZUS data.
         */
        void LoadZUSData()
        {
            double? maximum = findMaximum(ZUSData, 3);
            double? minimum = findMinimum(ZUSData, 3);
            double? interval = (maximum - minimum) / 5;
            if (interval < 0.01 && interval != null) //cuz without this code bargraph goes wrong.
                interval = 0.01;
            ((LinearAxis)ZUSChart.Axes[0]).Interval = interval;
            ((LinearAxis)ZUSChart.Axes[0]).Maximum = maximum + interval;
            ((LinearAxis)ZUSChart.Axes[0]).Minimum = minimum - interval;
            ((LinearAxis)ZUSChart.Axes[1]).Maximum = ZUSData.getYearsValue(ZUSData.getSize() - 1);
            ((LinearAxis)ZUSChart.Axes[1]).Minimum = ZUSData.getYearsValue(0);

            LineSeries series1 = (LineSeries)ZUSChart.Series[0];
            series1.ItemsSource = CreateKeyValuePairReform2011(ZUSData);
            series1.IndependentValueBinding = new Binding("Key");
            series1.DependentValueBinding = new Binding("Value");

            LineSeries series2 = (LineSeries)ZUSChart.Series[1];
            series2.ItemsSource = CreateKeyValuePairReform2013(ZUSData);
            series2.IndependentValueBinding = new Binding("Key");
            series2.DependentValueBinding = new Binding("Value");
        }

        /*
         * Chart with replacement ratio data.
         */
        void LoadReplacementData()
        {
            double? maximum = findMaximum(ReplacementData, 3);
            double? minimum = findMinimum(ReplacementData, 3);
            double? interval = (maximum - minimum) / 5;
            if (interval < 0.01 && interval != null) //cuz without this code bargraph goes wrong.
                interval = 0.01;
            ((LinearAxis)ReplacementChart.Axes[0]).Interval = interval;
            ((LinearAxis)ReplacementChart.Axes[0]).Maximum = maximum + interval;
            ((LinearAxis)ReplacementChart.Axes[0]).Minimum = minimum - interval;
            ((LinearAxis)ReplacementChart.Axes[1]).Maximum = ReplacementData.getYearsValue(ReplacementData.getSize() - 1);
            ((LinearAxis)ReplacementChart.Axes[1]).Minimum = ReplacementData.getYearsValue(0);

            LineSeries series1 = (LineSeries)ReplacementChart.Series[0];
            series1.ItemsSource = CreateKeyValuePairReform2011(ReplacementData);
            series1.IndependentValueBinding = new Binding("Key");
            series1.DependentValueBinding = new Binding("Value");

            LineSeries series2 = (LineSeries)ReplacementChart.Series[1];
            series2.ItemsSource = CreateKeyValuePairReform2013(ReplacementData);
            series2.IndependentValueBinding = new Binding("Key");
            series2.DependentValueBinding = new Binding("Value");
        }

        /*
         * Returns keyValuePair tab (key - chart's years values, value - reform 2011 / reform 2013 value)
         */
        KeyValuePair<int, double>[] CreateKeyValuePairReform2011(ChartData data)
        {
            // Each point pairs a year with the 2011 value at the same index, so the years and
            // values in ChartData must have equal length.
            KeyValuePair<int, double>[] keyValuePair = new KeyValuePair<int, double>[data.getSize()];
            for (int i = 0; i < data.getSize(); i++)
                keyValuePair[i] = new KeyValuePair<int, double>(data.getYearsValue(i), data.getReform2011Value(i));
            return keyValuePair;
        }
        KeyValuePair<int, double>[] CreateKeyValuePairReform2013(ChartData data)
        {
            KeyValuePair<int, double>[] keyValuePair = new KeyValuePair<int, double>[data.getSize()];
            for (int i = 0; i < data.getSize(); i++)
                keyValuePair[i] = new KeyValuePair<int, double>(data.getYearsValue(i), data.getReform2013Value(i));
            return keyValuePair;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The charts load in sequence inside one try, so an exception in one chart stops
                // the charts after it from loading and only its message is shown.
                LoadPKBData();
                LoadZUSData();
                LoadReplacementData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /*
         *  Finds maximum tab element.
         *  Only variant 3 is taken into account.
         */
        private double findMaximum(ChartData data, int variant)
        {
            // On empty data this stays double.MinValue and minimum stays double.MaxValue, so the
            // interval becomes negative, is clamped to 0.01, and the axis bounds are set from
            // these extremes.
            double maximum = double.MinValue;
            // Any variant other than 3 skips the loop and returns double.MinValue unchanged.
            if (variant == 3)
                for (int i = 0; i < data.getSize(); i++)
                {
                    // One pass over both reform series gives a shared maximum, so both lines fit
                    // on the same Y axis.
                    if (data.getReform2011Value(i) > maximum && variant == 3)
                        maximum = data.getReform2011Value(i);
                    if (data.getReform2013Value(i) > maximum && variant == 3)
                        maximum = data.getReform2013Value(i);
                }
            return maximum;
        }

        /// <summary>
        /// Finds the smallest value across both reform series; mirrors findMaximum, including
        /// returning double.MaxValue for empty data or a variant other than 3.
        /// </summary>
        private double findMinimum(ChartData data, int variant)
        {
            double minimum = Double.MaxValue;
            if (variant == 3)
                for (int i = 0; i < data.getSize(); i++)
                {
                    if (data.getReform2011Value(i) < minimum && variant == 3)
                        minimum = data.getReform2011Value(i);
                    if (data.getReform2013Value(i) < minimum && variant == 3)
                        minimum = data.getReform2013Value(i);
                }
            return minimum;
        }
    }
}
