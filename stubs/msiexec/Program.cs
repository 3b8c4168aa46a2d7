// Stand-in for Windows Installer's msiexec.exe, so that the uninstall run can be tested under Mono.
// "/x <code>" deletes the product's registration, the key under HKLM\SOFTWARE\BelneLia\Setup\Products
// whose ProductCode value is <code>, and exits 0; with no such key it exits 1605 (unknown product).
// UI switches such as /qb are ignored; any other command line exits 1639 (invalid command line).
using System;
using System.Linq;
using Microsoft.Win32;

static class Program
{
    static int Main(string[] args)
    {
        string[] words = args.Where(arg => !arg.StartsWith("/q", StringComparison.OrdinalIgnoreCase)).ToArray();
        if (words.Length != 2 || !words[0].Equals("/x", StringComparison.OrdinalIgnoreCase))
            return 1639;

        using (RegistryKey products = Registry.LocalMachine.OpenSubKey("SOFTWARE\\BelneLia\\Setup\\Products", true))
        {
            string keyName = products?.GetSubKeyNames().FirstOrDefault(name =>
                words[1].Equals(Convert.ToString(products.OpenSubKey(name).GetValue("ProductCode")), StringComparison.OrdinalIgnoreCase));
            if (keyName == null)
                return 1605;
            products.DeleteSubKeyTree(keyName);
            return 0;
        }
    }
}
