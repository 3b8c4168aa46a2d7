/*
 * Drives the uninstaller window. The constructor gathers the installed products from
 * findProducts's 32-bit and 64-bit lists into one observable collection, and the window binds to
 * that collection, to the page and selection properties and to five commands. Choosing Next
 * narrows the collection to the selected products, switches to the summary page and hands the
 * collection to a BackgroundWorker. The worker runs msiexec for one product after another and
 * writes each result into that product's status. IsUninstallInProgress stays true from that start
 * until the worker completes, and the CanExecute checks read it to enable Cancel and disable Close
 * and Reboot meanwhile.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ixreRioproduct;

namespace syroRex
{
    /// <summary> View model of the Uninstaller window </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        /// <summary> The window's link texts, each with the string that holds its address </summary>
        static readonly Dictionary<string, string> _links = new Dictionary<string, string>
        {
            { "Home", "BelneLiaHomeLink" },
            { "Support Center", "SupportCenterLink" },
            { "Update Center", "ixreRioUpdateCenterLink" },
            { "Contact Us", "ContactUsLink" }
        };

        /// <summary>
        /// Set only through CurPage, so every page shown is also recorded in ColPagesVisited.
        /// </summary>
        ViewPage _curPage;
        bool _isAllSelected;
        /// <summary>
        /// True from UninstallSelected until the worker's completion handler; Cancel, Close and
        /// Reboot all read it.
        /// </summary>
        bool _isUninstallInProgress;
        /// <summary>
        /// Only the worker sets this, to true, when an msiexec exit code reports a reboot; it then
        /// enables the reboot command once the run has ended.
        /// </summary>
        bool _isRebootRequested;
        /// <summary>
        /// Created anew for each uninstall run. Cancel calls CancelAsync on it, which is why Cancel
        /// is enabled only while a run is in progress and this field holds a worker.
        /// </summary>
        BackgroundWorker _uninstallWorker;

        public event PropertyChangedEventHandler PropertyChanged;

    #region Constructor
        //================================================================================================================
        /// <summary> Lists the installed products and sets up the window's commands </summary>
        //================================================================================================================
        public ViewModel()
        {
            var products = new findProducts();
            // The 32-bit entries come first, in the order findProducts gives them.
            IxreRioProducts = new ObservableCollection<ixreRioproduct>(products.Lst32ixreRioproducts);
            foreach (ixreRioproduct prod in products.Lst64ixreRioproducts)
            {
                // A product that both views hold is listed once, as its 32-bit entry.
                if (!IxreRioProducts.Any(listed => listed.InstalledProductCode == prod.InstalledProductCode))
                {
                    // Only entries missing from the 32-bit list reach this line, so Is64Bit is set
                    // just on them.
                    prod.Is64Bit = true;
                    IxreRioProducts.Add(prod);
                }
            }

            // Next is enabled only on the installed-products page with at least one product
            // selected. Its action runs UninstallSelected directly, so calling Execute bypasses
            // that check.
            CmdNext = new RelayCommand(p => CurPage == ViewPage.InstalledProducts && IxreRioProducts.Any(prod => prod.IsSelected), p => UninstallSelected());
            // Cancel only asks the worker to stop: the msiexec already running finishes, and
            // UninstallProducts marks every product after it Cancelled.
            CmdCancel = new RelayCommand(p => IsUninstallInProgress, p => { if (Confirm("CancelConfirm")) _uninstallWorker.CancelAsync(); });
            // Close is refused while uninstalling; after a Yes, it closes the main window.
            CmdClose = new RelayCommand(p => !IsUninstallInProgress, p => { if (Confirm("CloseConfirm")) Application.Current.MainWindow.Close(); });
            // shutdown.exe with /r /t 0 restarts Windows at once; the command is enabled only
            // after a reboot was reported and the run has ended.
            CmdRebootRequest = new RelayCommand(p => IsRebootRequested && !IsUninstallInProgress, p => Process.Start("shutdown.exe", "/r /t 0"));
            // The parameter is the link text, and null or a text outside _links disables the
            // command. The address comes from Global under the key the text maps to; for example,
            // "Contact Us" reads the string under ContactUsLink.
            CmdOpenURL = new RelayCommand(p => p != null && _links.ContainsKey(p.ToString()), p => Process.Start(Global.GetString(_links[p.ToString()])));
        }
    #endregion constructor

    #region properties
        /// <summary>
        /// Sorting and Next clear and refill this same collection rather than replace it, so the
        /// property never changes and needs no change notification.
        /// </summary>
        public ObservableCollection<ixreRioproduct> IxreRioProducts { get; }

        /// <summary> Every page shown so far, read by CurPageToStyleConverter </summary>
        public HashSet<ViewPage> ColPagesVisited { get; } = new HashSet<ViewPage>();

        public ICommand CmdNext { get; }
        public ICommand CmdCancel { get; }
        public ICommand CmdClose { get; }
        public ICommand CmdRebootRequest { get; }
        public ICommand CmdOpenURL { get; }

        public ViewPage CurPage
        {
            get { return _curPage; }
            set
            {
                // Setting the same page again still records it and raises the change.
                _curPage = value;
                ColPagesVisited.Add(value);
                OnPropertyChanged("CurPage");
            }
        }

        /// <summary> Bound to the header check box: selects or clears every enabled product </summary>
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                _isAllSelected = value;
                // A disabled product is required by another listed product and stays unselected.
                foreach (ixreRioproduct prod in IxreRioProducts.Where(prod => prod.IsEnabled))
                    prod.IsSelected = value;
                OnPropertyChanged("IsAllSelected");
            }
        }

        public bool IsUninstallInProgress
        {
            get { return _isUninstallInProgress; }
            private set { _isUninstallInProgress = value; OnPropertyChanged("IsUninstallInProgress"); }
        }

        public bool IsRebootRequested
        {
            get { return _isRebootRequested; }
            private set { _isRebootRequested = value; OnPropertyChanged("IsRebootRequested"); }
        }
    #endregion properties

    #region sorting
        public void SortIxreRioProductsByProductName()
        {
            ShowProducts(IxreRioProducts.OrderBy(prod => prod.AspenTitle));
        }

        /// <summary>
        /// OrderBy compares these as strings, character by character, so "10" sorts before "9".
        /// </summary>
        public void SortIxreRioProductsByVersion()
        {
            ShowProducts(IxreRioProducts.OrderBy(prod => prod.AspenVersion));
        }

        public void SortIxreRioProductsByProductVersion()
        {
            ShowProducts(IxreRioProducts.OrderBy(prod => prod.ProductVersion));
        }

        /// <summary> Lists the given products, in their order, in place of the current ones </summary>
        void ShowProducts(IEnumerable<ixreRioproduct> products)
        {
            // ToList must run before Clear. The query is usually built over this same collection,
            // so clearing first would leave it empty, and enumerating it while adding would throw.
            List<ixreRioproduct> shown = products.ToList();
            IxreRioProducts.Clear();
            shown.ForEach(IxreRioProducts.Add);
        }
    #endregion sorting

    #region uninstall
        //================================================================================================================
        /// <summary> Keeps the selected products, shows the summary page and removes them on a background worker </summary>
        //================================================================================================================
        void UninstallSelected()
        {
            // Unselected products drop out of the list here, so the worker's loop and the summary
            // page see only the chosen ones; for example, selecting two of three products leaves
            // two rows.
            ShowProducts(IxreRioProducts.Where(prod => prod.IsSelected));
            // Resets statuses left from a previous run before the summary page shows them.
            foreach (ixreRioproduct prod in IxreRioProducts)
                prod.CurrentProductStatus = ProductStatus.Ready;
            CurPage = ViewPage.summary;
            // Set before the worker starts, so Cancel is enabled and Close is disabled by the time
            // the work begins.
            IsUninstallInProgress = true;

            _uninstallWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            _uninstallWorker.DoWork += UninstallProducts;
            // BackgroundWorker raises this on the synchronization context that RunWorkerAsync was
            // called on, which is the UI thread when Next comes from the window, so the message
            // box shows there.
            _uninstallWorker.RunWorkerCompleted += (sender, e) =>
            {
                IsUninstallInProgress = false;
                // The question is asked only if some product reported a reboot, and the restart
                // runs only after a Yes; calling Execute here skips the command's CanExecute.
                if (IsRebootRequested && Confirm("RebootMess"))
                    CmdRebootRequest.Execute(true);
            };
            _uninstallWorker.RunWorkerAsync();
        }

        //================================================================================================================
        /// <summary> Runs msiexec for each listed product in turn; once cancelled, the rest end Cancelled </summary>
        //================================================================================================================
        void UninstallProducts(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and walks the filtered collection in its listed order.
            foreach (ixreRioproduct prod in IxreRioProducts)
            {
                // Checked before each product. A cancel during the first of three products lets
                // that one finish with its own result and marks the second and third Cancelled.
                if (_uninstallWorker.CancellationPending)
                {
                    prod.CurrentProductStatus = ProductStatus.Cancelled;
                    continue;
                }

                prod.CurrentProductStatus = ProductStatus.inProgress;
                // /x removes the product by its code and /qb asks for basic UI; with
                // UseShellExecute false, msiexec.exe is started directly.
                Process msiexec = Process.Start(new ProcessStartInfo("msiexec.exe", "/x " + prod.InstalledProductCode + " /qb") { UseShellExecute = false });
                // Blocking here keeps the uninstalls strictly one at a time.
                msiexec.WaitForExit();
                switch (msiexec.ExitCode)
                {
                    case 0:
                        prod.CurrentProductStatus = ProductStatus.Successful;
                        break;
                    case 3010:  // success, reboot required
                    case 1641:  // success, reboot initiated
                        prod.CurrentProductStatus = ProductStatus.SuccessfulReboot;
                        IsRebootRequested = true;
                        break;
                    case 1602:  // the user cancelled
                        prod.CurrentProductStatus = ProductStatus.Cancelled;
                        break;
                    // Any other exit code counts as failure; one example is a product whose
                    // registration is already gone.
                    default:
                        prod.CurrentProductStatus = ProductStatus.Failed;
                        break;
                }
            }
        }
    #endregion uninstall

        /// <summary> Asks the question held under the string key, with Yes and No </summary>
        static bool Confirm(string key)
        {
            // Only a Yes answer gives true.
            return MessageBox.Show(Global.GetString(key), Global.GetString("AppTitle"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        void OnPropertyChanged(string propertyName)
        {
            // The null check lets the view model run with no bindings attached, as it does in the
            // tests.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
