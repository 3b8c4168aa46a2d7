#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ixreRioproduct;
using WindowsInstaller;
using Microsoft.Win32;
using System.Windows.Threading;

#endregion using

namespace syroRex
{
    /// <summary> Main Uninstaller view </summary>
    public partial class Uninstaller : Window
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the view model is already present
        /// when DataContext is set; the cast assumes the running Application is App.
        /// </summary>
        ViewModel _vm = (Application.Current as App).VM;
        Cursor _defaultCursor = Cursors.Arrow;
        Cursor _prevCursor = Cursors.Arrow;   // this is to capture the cursor before the mouse enters new element.

    #region Constructor
        //================================================================================================================
        /// <summary> Instantiates the form </summary>
        //================================================================================================================
        public Uninstaller()
        {
            //main window initialization
            InitializeComponent();
            // XAML bindings resolve against this shared view model; setting CurPage below shows
            // the InstalledProducts grid and leaves the summary grid collapsed.
            DataContext = _vm;

            // Initial CurPage = 0, this is to start inner page control.
            _vm.CurPage = ViewPage.InstalledProducts;
        }
    #endregion constructor

    #region other event functions
        //================================================================================================================
        /// <summary> Click Event handler for Web links </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        //================================================================================================================
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The link's visible text, e.g. "Support Center", is the command argument, so changing
            // the text in the XAML changes what is passed.
            string strURL = (sender as TextBlock).Text;
            if (_vm.CmdOpenURL.CanExecute(strURL))
                _vm.CmdOpenURL.Execute(strURL);
        }

        //================================================================================================================
        /// <summary> Mouse Enter Event handler for web links </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">MouseEventArgs</param>
        //================================================================================================================
        private void txtMenu_MouseEnter(object sender, MouseEventArgs e) {
            _prevCursor = Cursor;   // Save current Cursor before mouse enters
            Cursor = Cursors.Hand;
        }

        //================================================================================================================
        /// <summary> Mouse Leave Event handler for web links </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">MouseEventArgs</param>
        //================================================================================================================
        private void txtMenu_MouseLeave(object sender, MouseEventArgs e) {
            // Need to be very careful about cursor manipulation.
            // Under certain circumstances, there's mouseenter but there's no corresponding mouseleave event. resulting invalid cursor using this scheme.
            // So the idea is we reset the cursor when we exit the element provided we can still see "Hand/Finger" cursor.
            // However this is not completely safe because there's scenario that a mouseup/mousedown event will pre-empt this one. However in the process in changing the pref pane,
            // it will be ok.
            if (Cursor == Cursors.Hand)
                Cursor = _prevCursor;
        }

        /// <summary>
        /// The sort is picked by the header text, so renaming a column header in the XAML stops its
        /// sort; the checkbox column's header is a CheckBox and matches no case.
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // Any exception while sorting is swallowed and the list keeps its previous order.
            try
            {
                var headerClicked = e.OriginalSource as GridViewColumnHeader;
                if (headerClicked != null)
                {
                    string headerText = headerClicked.Column.Header.ToString();
                    switch (headerText)
                    {
                        case "ixreRio Version":
                            _vm.SortIxreRioProductsByVersion();
                            break;
                        case "Product Name":
                            _vm.SortIxreRioProductsByProductName();
                            break;
                        case "Product Version":
                            _vm.SortIxreRioProductsByProductVersion();
                            break;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        //================================================================================================================
        /// <summary> Window_Closing Event handler </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">CancelEventArgs</param>
        //================================================================================================================
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //If uninstallation in progress, provide message to user that uninstall is in progress and ignore the request to exit application.
            if (_vm.IsUninstallInProgress)
            {
                System.Windows.MessageBox.Show(Global.GetString("UninstallInProgressMsg"), Global.GetString("AppTitle"), MessageBoxButton.OK, MessageBoxImage.Hand);
                // Cancelling keeps the window open while removal runs, and the return skips the
                // reboot prompt below.
                e.Cancel = true;
                return;
            }

            // The reboot offer is reached only when no uninstall is running; answering No lets the
            // window close without restarting.
            if (_vm.IsRebootRequested)
            {
                if (System.Windows.MessageBox.Show(Global.GetString("RebootRequestedMsg") + System.Environment.NewLine + System.Environment.NewLine + "Do you want to reboot now?", Global.GetString("AppTitle"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    _vm.CmdRebootRequest.Execute(true);
            }
        }

        private void MediaElement_Loaded(object sender, RoutedEventArgs e)
        {
            // The XAML also wires this handler to MediaEnded, so each time the clip ends it
            // rewinds to the one-second mark.
            TrashCan.Position = new TimeSpan(0, 0, 1);
        }

    #endregion



    }
}
