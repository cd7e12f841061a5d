/*
 * Stores chart series as parallel lists that share one index: a year plus a value for each reform
 * variant. Rows are appended with addData and read back by position, with getSize giving the row
 * count; every getter throws ArgumentOutOfRangeException for an index outside 0 to getSize() - 1.
 */
using System.Collections.Generic;

namespace Emeryt
{
    public class ChartData
    {
        private List<int> years;
        private List<double> noReform;
        private List<double> reform1999;
        private List<double> reform2011;
        private List<double> reform2013;        

        public ChartData()
        {
            years = new List<int>();
            noReform = new List<double>();
            reform1999 = new List<double>();
            reform2011 = new List<double>();
            reform2013 = new List<double>();
        }

        public void addData(int year, double noReformValue, double reform1999Value, double reform2011Value, double reform2013Value)
        {
            years.Add(year);
            noReform.Add(noReformValue);
            reform1999.Add(reform1999Value);
            reform2011.Add(reform2011Value);
            reform2013.Add(reform2013Value);
        }

        /// <summary>
        /// Leaves noReform untouched, so for data filled this way there are no noReform values to
        /// read and getNoReformValue must not be called.
        /// </summary>
        public void addData(int year, double reform1999Value, double reform2011Value, double reform2013Value)
        {
            years.Add(year);
            reform1999.Add(reform1999Value);
            reform2011.Add(reform2011Value);
            reform2013.Add(reform2013Value);
        }

        public int getYearsValue(int index)
        {
            return years[index];
        }

        public double getNoReformValue(int index)
        {
            return noReform[index];
        }

        public double getReform1999Value(int index)
        {
            return reform1999[index];
        }

        public double getReform2011Value(int index)
        {
            return reform2011[index];
        }

        public double getReform2013Value(int index)
        {
            return reform2013[index];
        }

        /// <summary>
        /// Counts years, which each addData overload extends, so it is the number of rows.
        /// </summary>
        public int getSize()
        {
            return years.Count;
        }
    }
}
