/*
 * Keeps three ChartData sets passed to the constructor and, once the window has loaded, runs three
 * load steps in a fixed order, showing any exception in an error dialog. Two helpers turn a set
 * into year-keyed pairs holding either its 2011 or its 2013 reform values.
 */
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

        /// <summary>
        /// Only stores the references; the load steps read these fields after the window loads.
        /// </summary>
        public ChartWindow(ChartData PKBData, ChartData ZUSData, ChartData ReplacementData)
        {
            InitializeComponent();
            this.PKBData = PKBData;
            this.ZUSData = ZUSData;
            this.ReplacementData = ReplacementData;
        }

        /*
         * Returns keyValuePair tab (key - chart's years values, value - reform 2011 / reform 2013 value)
         */
        KeyValuePair<int, double>[] CreateKeyValuePairReform2011(ChartData data)
        {
            // The array is as long as getSize(), and slot i pairs the i-th year with the i-th
            // value. A size of three gives three pairs in the set's own order, and a size of zero
            // gives an empty array.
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
                // All three steps share one try block, so an exception in an earlier step skips
                // the later ones.
                LoadPKBData();
                LoadZUSData();
                LoadReplacementData();
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and the window stays open.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
