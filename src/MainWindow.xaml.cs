/*
 * Runs an external calculation program and charts its output. The Oblicz button checks the input
 * data files, disables the controls and starts a BackgroundWorker that launches the program with
 * the three combo box indices as arguments and exchanges lines with it until it exits. On
 * completion the controls come back, and after exit code 0 the code waits for results.csv, parses
 * its three sections into ChartData and opens a chart window chosen by the reform combo box. The
 * proc field is shared by the worker, the completion handler and Window_Closing.
 */
using System.Windows;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;
using System.IO;

namespace Emeryt
{
    public partial class MainWindow : Window
    {
        private readonly string execToRun = "emerytf.exe";
        private readonly BackgroundWorker worker = new BackgroundWorker();
        private Process proc;

        public MainWindow()
        {
            InitializeComponent();
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            progressBar1.Visibility = System.Windows.Visibility.Hidden;
        }

        private void obliczButton_Click(object sender, RoutedEventArgs e)
        {
            // A missing data file stops here, before any control is changed.
            if (!DataFilesExists())
                return;
            progressBar1.Visibility = System.Windows.Visibility.Visible;
            obliczButton.Content = "Proszę czekać";
            DisableItems();
            // RunWorkerAsync throws InvalidOperationException while a run is in progress, so a
            // busy worker is left alone.
            if (!worker.IsBusy)
                worker.RunWorkerAsync();
        }

        private void DisableItems()
        {
            reformaCbox.IsEnabled = false;
            betaCbox.IsEnabled = false;
            domkniecieCbox.IsEnabled = false;
            obliczButton.IsEnabled = false;
        }

        private void EnableItems()
        {
            reformaCbox.IsEnabled = true;
            betaCbox.IsEnabled = true;
            domkniecieCbox.IsEnabled = true;
            obliczButton.IsEnabled = true;
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string parameters = "";
                // DoWork runs off the UI thread, so the combo boxes are read through the
                // Dispatcher; selections 0, 1, 0 give the arguments "0 1 0".
                this.Dispatcher.Invoke(new System.Action(() => parameters = reformaCbox.SelectedIndex + " " + betaCbox.SelectedIndex + " " + domkniecieCbox.SelectedIndex));

                ProcessStartInfo psi = new ProcessStartInfo(execToRun, parameters);
                // Redirecting standard input and output requires UseShellExecute to be false.
                psi.UseShellExecute = false;
                psi.RedirectStandardInput = true;
                psi.RedirectStandardOutput = true;
                // The previous run's process is disposed before the field is replaced.
                if (proc != null)
                    proc.Dispose();
                proc = new Process();
                proc.StartInfo = psi;

                if (proc.Start())
                {
                    // Each pass blocks for one output line, which is not used, answers with an
                    // empty line and waits half a second, until the process exits.
                    while (!proc.HasExited)
                    {
                        string progress = proc.StandardOutput.ReadLine();
                        proc.StandardInput.WriteLine();
                        proc.StandardInput.Flush();
                        Thread.Sleep(500);
                    }
                }
            }
            catch (System.Exception e1)
            {
                // Clearing proc makes the completion handler skip the exit-code check and the
                // charts.
                MessageBox.Show(e1.Message, "Wystąpił błąd", MessageBoxButton.OK, MessageBoxImage.Hand);
                proc = null;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the thread that started the worker, here the UI thread, so the controls
            // are restored before the result is checked.
            this.Dispatcher.Invoke(new System.Action(() => 
            {
                progressBar1.Visibility = System.Windows.Visibility.Hidden;
                obliczButton.Content = "Oblicz";
                EnableItems();
            }));
            // Only exit code 0 leads to charts; results.csv is polled up to ten times, a second
            // apart, and i reaches 10 only when every check failed.
            if (proc != null && proc.ExitCode == 0)
            {
                int i;
                for (i = 0; i < 10; ++i)
                {
                    if (File.Exists("results.csv"))
                    {
                        prepareCharts();
                        break;
                    }
                    Thread.Sleep(1000);
                }
                if (i == 10)
                {
                    MessageBox.Show("Nie odnaleziono pliku results.csv", "Nie znaleziono pliku", MessageBoxButton.OK, MessageBoxImage.Hand);
                }                
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A run still in progress is killed so the external program does not outlive the
            // window.
            if (proc != null)
                if (!proc.HasExited)
                    proc.Kill();
        }

        private bool DataFilesExists()
        {
            // Paths are relative to the current working directory; the first missing file is
            // reported and ends the check.
            string[] fileNames = { "_data_gamma.txt", "_data_init_cap.txt", "_data_jbar.txt", "_data_N_vec.txt", 
                                     "_data_OFE.txt", "_data_omega.txt", "_data_omega_deaton.txt", 
                                     "_data_omega_jeden.txt", "_data_pi_vec.txt", "_data_t2switch.txt", 
                                     "_data_t2switch_13_3.txt"};
            foreach (string fileName in fileNames)
                if (!File.Exists(fileName))
                {
                    MessageBox.Show("Nie odnaleziono pliku " + fileName, "Nie znaleziono pliku", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            return true;
        }

        private void prepareCharts()
        {
            bool flagPKB = false;
            bool flagZUS = false;
            bool flagReplacement = false;

            // A header line containing "PKB wzgl", "ZUS" or "Stopa" starts a section and sets the
            // flag choosing which ChartData later rows go to; lines before the first header are
            // ignored.
            string[] lines = ReadLinesFromCsv();


            ChartData PKBData = new ChartData();
            ChartData ZUSData = new ChartData();
            ChartData ReplacementData = new ChartData();

            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i];
                // Dots become the culture's decimal separator so double.Parse reads decimals under
                // any culture.
                line = line.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Headers are tested in this order, so a line with several markers counts as the
                // first matched; this ++i plus the loop's own skips the header and the line after
                // it.
                if (line.Contains("PKB wzgl"))
                {
                    ++i;
                    flagPKB = true;
                    flagZUS = false;
                    flagReplacement = false;
                    continue;
                }

                if (line.Contains("ZUS"))
                {
                    ++i;
                    flagPKB = false;
                    flagZUS = true;
                    flagReplacement = false;
                    continue;
                }

                if (line.Contains("Stopa"))
                {
                    // Here the two lines after the header are skipped.
                    i += 2;
                    flagPKB = false;
                    flagZUS = false;
                    flagReplacement = true;
                    continue;
                }

                // Every line in a section must be a data row: a blank or malformed line makes
                // short.Parse or double.Parse throw, and a year above 32767 overflows short. PKB
                // rows hold a year and three reform values.
                if (flagPKB)
                {
                    string[] words = line.Split(';');
                    PKBData.addData(short.Parse(words[0]), double.Parse(words[1]), double.Parse(words[2]), double.Parse(words[3]));
                }
                    

                if (flagZUS)
                {
                    // ZUS rows have five fields, the second being the no-reform value, so they use
                    // the overload that fills noReform.
                    string[] words = line.Split(';');
                    ZUSData.addData(short.Parse(words[0]), double.Parse(words[1]), double.Parse(words[2]), double.Parse(words[3]), double.Parse(words[4]));
                }
                    

                if (flagReplacement)
                {
                    string[] words = line.Split(';');
                    ReplacementData.addData(short.Parse(words[0]), double.Parse(words[1]), double.Parse(words[2]), double.Parse(words[3]));
                }
            }

            // Index 0 opens the 1999 chart window and any other index opens ChartWindow;
            // ShowDialog blocks until the chart window closes.
            if (reformaCbox.SelectedIndex == 0)
            {
                ChartWindow1999 chart = new ChartWindow1999(PKBData, ZUSData, ReplacementData);
                chart.ShowDialog();
            } else {
                ChartWindow chart = new ChartWindow(PKBData, ZUSData, ReplacementData);
                chart.ShowDialog();
            }     
        }

        private string[] ReadLinesFromCsv()
        {
            return File.ReadAllLines("results.csv");
        }
    }
}
