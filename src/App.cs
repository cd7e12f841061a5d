/*
 * Application class for the program; its constructor performs no setup of its own.
 */
using System.Windows;
using System.Windows.Threading;

namespace Emeryt
{
    public partial class App : Application
    {
        public App()
        {
        }
    }
}
