using System;
using System.Threading;
using System.Windows;

namespace syroRex
{
    /// <summary> The application: one copy at a time, holding the view model of the Uninstaller window </summary>
    public partial class App : Application
    {
        Mutex _singleInstance;

        /// <summary> Read by the Uninstaller window's field initializer </summary>
        public ViewModel VM { get; private set; }

        //================================================================================================================
        /// <summary> Refuses a second copy, else creates the view model before StartupUri opens the window </summary>
        /// <param name="e">StartupEventArgs</param>
        //================================================================================================================
        protected override void OnStartup(StartupEventArgs e)
        {
            bool createdNew;
            _singleInstance = new Mutex(true, "ixreRio Uninstaller", out createdNew);
            if (!createdNew)
            {
                MessageBox.Show(Global.GetString("AppAlreadyRunning"), Global.GetString("AppTitle"), MessageBoxButton.OK, MessageBoxImage.Information);
                // Shutdown() would still let StartupUri open the window, whose view model is not there.
                Environment.Exit(0);
            }

            VM = new ViewModel();
            base.OnStartup(e);
        }
    }
}
