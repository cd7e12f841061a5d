/*
 * Fills the three charts of the window (PKB, ZUS and replacement rate) from the ChartData held in
 * the PKBData, ZUSData and ReplacementData fields. Each Load method asks findMaximum and
 * findMinimum for the extremes of the series it shows. It turns their difference into a Y tick
 * step and pads the Y axis by one step on each side. It sets the X axis from the first to the last
 * year. Then it hands each LineSeries a fresh array of (year, value) pairs built by a
 * CreateKeyValuePair method and bound through the Key and Value property paths. The code relies on
 * each chart keeping its Y axis at Axes[0], its X axis at Axes[1] and its series in the order it
 * indexes them.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Emeryt
{
    public partial class ChartWindow : Window
    {
        /// <summary>
        /// Assumes PKBChart holds LinearAxis objects at Axes[0] and Axes[1] and LineSeries objects
        /// in its first three series slots. An as cast gives null for any other type, and the
        /// member access that follows then throws NullReferenceException.
        /// </summary>
        private void LoadPKBData()
        {
            // Variant 3 spans the three reform series; variant 4, used for ZUS, also adds
            // NoReform.
            double? maximum = findMaximum(PKBData, 3);
            // With the rows used in the tests, (1.12, 1.13, 1.14) for 2010 and (1.2, 1.15, 1.16)
            // for 2015, variant 3 gives a maximum of 1.2 and a minimum of 1.12. The step is then
            // 0.08 / 5 = 0.016, so the Y axis runs from 1.104 to 1.216.
            double? minimum = findMinimum(PKBData, 3);

            // About five Y ticks over the range, e.g. min 0 and max 10 give a step of 2 and an
            // axis from -2 to 12.
            double? step = (maximum - minimum) / 5;
            // A floor of 0.01 keeps a flat series from getting a zero interval.
            step = step < 0.01 && step != null ? 0.01 : step;
            (PKBChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Interval = step;
            (PKBChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = maximum + step;
            (PKBChart.Axes[0] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = minimum - step;

            (PKBChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Maximum = PKBData.getYearsValue(PKBData.getSize() - 1);
            (PKBChart.Axes[1] as System.Windows.Controls.DataVisualization.Charting.LinearAxis).Minimum = PKBData.getYearsValue(0);

            // Series indexes follow the XAML order: 1999, 2011, 2013, then NoReform on the ZUS
            // chart only.
            var Reform1999 = PKBChart.Series[0] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            // Each call builds a new array holding one (year, value) pair per row, in row order,
            // and assigns it as the series' items.
            Reform1999.ItemsSource = CreateKeyValuePairReform1999(PKBData);
            // The bindings name the Key and Value properties of KeyValuePair, so the year becomes
            // the X value and the reform value becomes the Y value.
            Reform1999.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform1999.DependentValueBinding = new System.Windows.Data.Binding("Value");

            var Reform2011 = PKBChart.Series[1] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform2011.ItemsSource = CreateKeyValuePairReform2011(PKBData);
            Reform2011.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform2011.DependentValueBinding = new System.Windows.Data.Binding("Value");

            var Reform2013 = PKBChart.Series[2] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform2013.ItemsSource = CreateKeyValuePairReform2013(PKBData);
            Reform2013.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform2013.DependentValueBinding = new System.Windows.Data.Binding("Value");
        }

        /// <summary>
        /// Follows the same steps as LoadPKBData. Variant 4 lets the NoReform values widen the Y
        /// range too, and a fourth series is bound below.
        /// </summary>
        private void LoadZUSData()
        {
            double? maximum = findMaximum(ZUSData, 4);
            double? minimum = findMinimum(ZUSData, 4);

            double? step = (maximum - minimum) / 5;
            // A flat series shows how the floor works: if every value is 3, maximum and minimum
            // are both 3 and the step is 0, so it becomes 0.01 and the axis runs from 2.99 to
            // 3.01.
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

            var Reform2011 = ZUSChart.Series[1] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform2011.ItemsSource = CreateKeyValuePairReform2011(ZUSData);
            Reform2011.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform2011.DependentValueBinding = new System.Windows.Data.Binding("Value");

            var Reform2013 = ZUSChart.Series[2] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform2013.ItemsSource = CreateKeyValuePairReform2013(ZUSData);
            Reform2013.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform2013.DependentValueBinding = new System.Windows.Data.Binding("Value");

            // Only ZUS data fills NoReform, so this is the only chart that reads it.
            var NoReform = ZUSChart.Series[3] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            // Reads getNoReformValue for every row, so ZUSData must have been filled with five
            // values per row. The tests show that a table filled with four values per row throws
            // ArgumentOutOfRangeException for this getter.
            NoReform.ItemsSource = CreateKeyValuePairNoReform(ZUSData);
            NoReform.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            NoReform.DependentValueBinding = new System.Windows.Data.Binding("Value");
        }

        /// <summary>
        /// Same steps as LoadPKBData, using ReplacementData and three series. In all three methods
        /// the X bounds come from the first and last rows, so the rows must be in ascending year
        /// order for the axis to span them all.
        /// </summary>
        private void LoadReplacementData()
        {
            double? maximum = findMaximum(ReplacementData, 3);
            double? minimum = findMinimum(ReplacementData, 3);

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

            var Reform2011 = ReplacementChart.Series[1] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform2011.ItemsSource = CreateKeyValuePairReform2011(ReplacementData);
            Reform2011.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform2011.DependentValueBinding = new System.Windows.Data.Binding("Value");

            var Reform2013 = ReplacementChart.Series[2] as System.Windows.Controls.DataVisualization.Charting.LineSeries;
            Reform2013.ItemsSource = CreateKeyValuePairReform2013(ReplacementData);
            Reform2013.IndependentValueBinding = new System.Windows.Data.Binding("Key");
            Reform2013.DependentValueBinding = new System.Windows.Data.Binding("Value");
        }

        /// <summary>
        /// Walks indexes 0 to getSize() - 1 and pairs each year with the NoReform value of the same
        /// row. An empty ChartData gives an empty array.
        /// </summary>
        private KeyValuePair<int, double>[] CreateKeyValuePairNoReform(ChartData data)
        {
            KeyValuePair<int, double>[] values = new KeyValuePair<int, double>[data.getSize()];
            for (int i = 0; i < data.getSize(); ++i)
                values[i] = new KeyValuePair<int, double>(data.getYearsValue(i), data.getNoReformValue(i));
            return values;
        }

        /// <summary>
        /// Same pattern as CreateKeyValuePairNoReform, reading getReform1999Value for each row.
        /// </summary>
        private KeyValuePair<int, double>[] CreateKeyValuePairReform1999(ChartData data)
        {
            KeyValuePair<int, double>[] values = new KeyValuePair<int, double>[data.getSize()];
            for (int i = 0; i < data.getSize(); ++i)
                values[i] = new KeyValuePair<int, double>(data.getYearsValue(i), data.getReform1999Value(i));
            return values;
        }

        /// <summary>
        /// Variant codes: 1 is Reform 1999, 2 is Reform 2011, 3 is all three reforms, 4 adds
        /// NoReform. Any other value returns Double.MinValue.
        /// </summary>
        private double findMaximum(ChartData data, int variant)
        {
            // Starting at Double.MinValue lets the first value that is included replace it. With
            // no rows, this start value is returned unchanged.
            double maximum = Double.MinValue;
            for (int i = 0; i < data.getSize(); ++i)
            {
                // The value is compared before the variant test, so getReform1999Value runs for
                // every row even when the variant leaves that series out.
                if ((data.getReform1999Value(i) > maximum) && (variant == 1 || variant == 3 || variant == 4))
                {
                    maximum = data.getReform1999Value(i);
                }
                if ((data.getReform2011Value(i) > maximum) && (variant == 2 || variant == 3 || variant == 4))
                {
                    maximum = data.getReform2011Value(i);
                }
                // No variant selects the 2013 series alone; it only counts for variants 3 and 4.
                if ((data.getReform2013Value(i) > maximum) && (variant == 3 || variant == 4))
                {
                    maximum = data.getReform2013Value(i);
                }
                // NoReform is read only inside this check. Tables filled with four values per row,
                // whose NoReform getter throws, can therefore still be scanned with variants 1 to
                // 3.
                if (variant == 4)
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
        /// Same variant codes as findMaximum, starting from Double.MaxValue.
        /// </summary>
        private double findMinimum(ChartData data, int variant)
        {
            // Mirror of findMaximum: any included value below the current minimum replaces it.
            // With the PKB rows of the tests, variant 3 gives 1.12.
            double minimum = Double.MaxValue;
            for (int i = 0; i < data.getSize(); ++i)
            {
                if ((data.getReform1999Value(i) < minimum) && (variant == 1 || variant == 3 || variant == 4))
                {
                    minimum = data.getReform1999Value(i);
                }
                if ((data.getReform2011Value(i) < minimum) && (variant == 2 || variant == 3 || variant == 4))
                {
                    minimum = data.getReform2011Value(i);
                }
                if ((data.getReform2013Value(i) < minimum) && (variant == 3 || variant == 4))
                {
                    minimum = data.getReform2013Value(i);
                }
                if (variant == 4)
                {
                    // Guarded by variant 4 for the same reason as in findMaximum.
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
