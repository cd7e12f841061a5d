/*
 * Checks that ChartData returns each row by index in the order rows were added. A five-value row
 * sets the year, NoReform and the three reform values. A four-value row sets the year and only the
 * three reforms.
 */
using System;
using Xunit;

namespace Emeryt.Tests
{
    public class ChartDataTests
    {
        /// <summary>
        /// Rows added as MainWindow.prepareCharts adds them: five values for ZUS, four for PKB
        /// and the replacement rate.
        /// </summary>
        [Fact]
        public void rowsComeBackYearByYearAtTheSameIndex()
        {
            ChartData ZUSData = new ChartData();
            ZUSData.addData(2010, 0.05, -0.02, -0.01, -0.03);
            ZUSData.addData(2015, 0.03, -0.04, 0.01, 0.002);
            ChartData PKBData = new ChartData();
            PKBData.addData(2010, 1.12, 1.13, 1.14);
            PKBData.addData(2015, 1.2, 1.15, 1.16);

            Assert.Equal(2, ZUSData.getSize());
            Assert.Equal(2015, ZUSData.getYearsValue(1));
            Assert.Equal(0.03, ZUSData.getNoReformValue(1));
            Assert.Equal(-0.04, ZUSData.getReform1999Value(1));
            Assert.Equal(0.01, ZUSData.getReform2011Value(1));
            Assert.Equal(0.002, ZUSData.getReform2013Value(1));

            Assert.Equal(2, PKBData.getSize());
            Assert.Equal(2015, PKBData.getYearsValue(1));
            Assert.Equal(1.2, PKBData.getReform1999Value(1));
            Assert.Equal(1.15, PKBData.getReform2011Value(1));
            Assert.Equal(1.16, PKBData.getReform2013Value(1));
            // A table whose rows were added with four values stores no NoReform value, so asking
            // for it throws ArgumentOutOfRangeException even at index 0.
            Assert.Throws<ArgumentOutOfRangeException>(() => PKBData.getNoReformValue(0));
        }
    }
}
