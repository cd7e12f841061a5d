// Stand-in for emerytf.exe, the pension model that Emeryt runs. It is not the model: a few lines
// of plain arithmetic over the same eleven data files and the same three arguments (reforma,
// beta, domknięcie) write results.csv the way MainWindow.prepareCharts reads it.
// What each data file holds for this stand-in (numbers with a point, split by white space):
//   _data_gamma.txt          yearly wage growth
//   _data_init_cap.txt       OFE capital in the first year, in yearly wage bills
//   _data_jbar.txt           years of work, years of pension
//   _data_N_vec.txt          workers, one value a row; the rows are every five years from 2010
//   _data_pi_vec.txt         pensioners, one value a row
//   _data_OFE.txt            part of the wage paid to OFE under Reforma 1999, 2011, 2013
//   _data_omega.txt          beta Wariant 1 and 2: the OFE's yearly return above wage growth
//   _data_omega_jeden.txt    domknięcie Wariant 1: part of the ZUS deficit paid from OFE capital
//   _data_omega_deaton.txt   domknięcie Wariant 2: the same
//   _data_t2switch.txt       year from which Reforma 2011 applies
//   _data_t2switch_13_3.txt  year from which Reforma 2013 applies
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace emerytf
{
    class Program
    {
        private const double contribution = 0.1952;
        private const double capitalShare = 0.3;

        static int Main(string[] args)
        {
            try
            {
                int[] indexes = new int[3];
                int[] variants = { 3, 2, 2 };
                for (int i = 0; i < 3; ++i)
                    if (args.Length != 3 || !int.TryParse(args[i], out indexes[i]) || indexes[i] < 0 || indexes[i] >= variants[i])
                        throw new ArgumentException("Użycie: emerytf.exe reforma(0-2) beta(0-1) domknięcie(0-1)");

                double gamma = read("_data_gamma.txt")[0];
                double initialCapital = read("_data_init_cap.txt")[0];
                double[] jbar = read("_data_jbar.txt");
                double[] workers = read("_data_N_vec.txt");
                double[] pensioners = read("_data_pi_vec.txt");
                double[] ofe = read("_data_OFE.txt");
                double beta = read("_data_omega.txt")[indexes[1]];
                double closure = new[] { read("_data_omega_jeden.txt")[0], read("_data_omega_deaton.txt")[0] }[indexes[2]];
                double[] switchYears = { 0, read("_data_t2switch.txt")[0], read("_data_t2switch_13_3.txt")[0] };
                progress("Wczytano dane");

                // OFE capital grows by its return above wage growth, so it is kept in wage bills.
                double growth = (1 + gamma + beta) / (1 + gamma);
                double paidPension = contribution * jbar[0] / jbar[1];
                double[] capital = { initialCapital, initialCapital, initialCapital };
                List<string> pkb = new List<string> { "PKB względem braku reformy", "rok;Reforma 1999;Reforma 2011;Reforma 2013" };
                List<string> zus = new List<string> { "Saldo ZUS (część płac)", "rok;brak reformy;Reforma 1999;Reforma 2011;Reforma 2013" };
                List<string> replacement = new List<string> { "Stopa zastąpienia", "emerytura do płacy w roku przejścia", "rok;Reforma 1999;Reforma 2011;Reforma 2013" };
                for (int i = 0; i < workers.Length; ++i)
                {
                    int year = 2010 + 5 * i;
                    double paid = pensioners[i] / workers[i] * paidPension;
                    double[] pkbRow = new double[3], zusRow = new double[3], replacementRow = new double[3];
                    for (int r = 0; r < 3; ++r)
                    {
                        double share = year < switchYears[r] ? ofe[0] : ofe[r];
                        zusRow[r] = contribution - share - paid;
                        capital[r] = capital[r] * Math.Pow(growth, 5) + 5 * share + 5 * closure * Math.Min(zusRow[r], 0);
                        pkbRow[r] = Math.Pow(1 + Math.Max(capital[r], 0), capitalShare);
                        replacementRow[r] = (contribution - share + share * Math.Pow(growth, jbar[0] / 2)) * jbar[0] / jbar[1];
                    }
                    pkb.Add(row(year, pkbRow));
                    zus.Add(row(year, new[] { contribution - paid, zusRow[0], zusRow[1], zusRow[2] }));
                    replacement.Add(row(year, replacementRow));
                }
                pkb.AddRange(zus);
                pkb.AddRange(replacement);
                File.WriteAllLines("results.csv", pkb);
                progress("Zapisano results.csv");
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("emerytf: " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Prints a progress line, then waits for the caller's answer on standard input.
        /// </summary>
        static void progress(string text)
        {
            Console.WriteLine(text);
            Console.ReadLine();
        }

        static double[] read(string fileName)
        {
            string[] words = File.ReadAllText(fileName).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            double[] values = new double[words.Length];
            for (int i = 0; i < words.Length; ++i)
                values[i] = double.Parse(words[i], CultureInfo.InvariantCulture);
            return values;
        }

        static string row(int year, double[] values)
        {
            string line = year.ToString(CultureInfo.InvariantCulture);
            foreach (double value in values)
                line += ";" + value.ToString("0.0000", CultureInfo.InvariantCulture);
            return line;
        }
    }
}
