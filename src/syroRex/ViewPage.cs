/*
 * Lists the pages the uninstaller window can show; CurPageToStyleConverter compares their integer
 * values with a binding parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using ixreRioproduct;
using WindowsInstaller;

namespace syroRex
{
    public enum ViewPage
    {
        Undefined,
        InstalledProducts,
        summary
    }
}
