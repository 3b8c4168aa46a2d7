/*
 * Checks the view model against products that SeededProducts writes into the registry: which
 * products are listed and in what order, how selection and the three sorts behave, how an
 * uninstall run sets each product's status, and which link texts open. Each test builds a fresh
 * ViewModel, which reads the registry in its constructor, so products must be seeded before
 * construction; SeededProducts removes them on Dispose.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ixreRioproduct;
using syroRex;
using Xunit;

namespace DorviLin.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void ListsRealProductsWithRequiredOnesLastElseByTitle()
        {
            using (var products = new SeededProducts())
            {
                // Keys with no title, or with no product version, are expected to be left out of
                // the list.
                products.Add("notitle", "ProductVersion", "1.0", "ProductCode", "{c-notitle}");
                products.Add("noversion", "ATProductTitle", "No version", "ProductCode", "{c-noversion}");
                // RequiredBy names the listed "top" among blanks and an unlisted name; the asserts
                // expect Base to be disabled and listed last.
                products.Add("base", "ATProductTitle", "Base", "ProductVersion", "1.0", "ProductCode", "{c-base}", "RequiredBy", "gone,,top,");
                products.Add("top", "ATProductTitle", "Top", "ProductVersion", "1.0", "ProductCode", "{c-top}");
                products.Add("alpha", "ATProductTitle", "Alpha", "ProductVersion", "1.0", "ProductCode", "{c-alpha}");

                var listed = new ViewModel().IxreRioProducts;
                // Sorted before comparing, because only membership is checked here; the position
                // of Base is checked on the next line.
                Assert.Equal(new[] { "Alpha", "Base", "Top" }, listed.Select(prod => prod.AspenTitle).OrderBy(title => title));
                Assert.Equal("Base", listed.Last().AspenTitle);
                Assert.Equal(new[] { true, true, false }, listed.Select(prod => prod.IsEnabled));

                // Rewrites the value on the existing key as empty. Base is then no longer
                // required, so the list falls back to title order with every product enabled.
                products.Add("base", "RequiredBy", "");
                listed = new ViewModel().IxreRioProducts;
                Assert.Equal(new[] { "Alpha", "Base", "Top" }, listed.Select(prod => prod.AspenTitle));
                Assert.All(listed, prod => Assert.True(prod.IsEnabled));
            }
        }

        [Fact]
        public void SelectsEnabledProductsAndSortsByEachColumn()
        {
            using (var products = new SeededProducts())
            {
                products.Add("a", "ATProductTitle", "A", "ATProductVersion", "3", "ProductVersion", "2", "ProductCode", "{c-a}");
                products.Add("b", "ATProductTitle", "B", "ATProductVersion", "1", "ProductVersion", "3", "ProductCode", "{c-b}");
                // C is required by A, so it is disabled and IsAllSelected leaves it unselected.
                products.Add("c", "ATProductTitle", "C", "ATProductVersion", "2", "ProductVersion", "1", "ProductCode", "{c-c}", "RequiredBy", "a");
                var vm = new ViewModel();

                vm.IsAllSelected = true;
                Assert.Equal(new[] { "A", "B" }, vm.IxreRioProducts.Where(prod => prod.IsSelected).Select(prod => prod.AspenTitle).OrderBy(title => title));
                vm.IsAllSelected = false;
                Assert.DoesNotContain(vm.IxreRioProducts, prod => prod.IsSelected);

                // ATProductVersion values of 3, 1 and 2 for A, B and C give the order B, C, A.
                vm.SortIxreRioProductsByVersion();
                Assert.Equal(new[] { "B", "C", "A" }, vm.IxreRioProducts.Select(prod => prod.AspenTitle));
                // ProductVersion values of 2, 3 and 1 give the order C, A, B.
                vm.SortIxreRioProductsByProductVersion();
                Assert.Equal(new[] { "C", "A", "B" }, vm.IxreRioProducts.Select(prod => prod.AspenTitle));
                vm.SortIxreRioProductsByProductName();
                Assert.Equal(new[] { "A", "B", "C" }, vm.IxreRioProducts.Select(prod => prod.AspenTitle));
            }
        }

        [Fact]
        public void UninstallsTheSelectedProductsOneByOne()
        {
            using (var products = new SeededProducts())
            {
                products.Add("removable", "ATProductTitle", "Removable", "ProductVersion", "1.0", "ProductCode", "{c-removable}");
                products.Add("unknown", "ATProductTitle", "Unknown", "ProductVersion", "1.0", "ProductCode", "{c-unknown}");
                products.Add("kept", "ATProductTitle", "Kept", "ProductVersion", "1.0", "ProductCode", "{c-kept}");
                var vm = new ViewModel();
                // Listed, but no longer registered: msiexec does not know its code.
                products.Remove("unknown");

                // Nothing is selected yet, so Next is disabled.
                Assert.False(vm.CmdNext.CanExecute(null));
                vm.IxreRioProducts.Single(prod => prod.AspenTitle == "Removable").IsSelected = true;
                vm.IxreRioProducts.Single(prod => prod.AspenTitle == "Unknown").IsSelected = true;
                // Execute bypasses CanExecute and starts the background run right away.
                vm.CmdNext.Execute(null);

                // Kept was not selected, so it has dropped out of the list.
                Assert.Equal(new[] { "Removable", "Unknown" }, vm.IxreRioProducts.Select(prod => prod.AspenTitle));
                Assert.Equal(ViewPage.summary, vm.CurPage);
                var run = Stopwatch.StartNew();
                // Polls because the worker runs on its own thread; the 60-second limit bounds a
                // run that never ends.
                while (vm.IsUninstallInProgress && run.Elapsed.TotalSeconds < 60)
                    Thread.Sleep(100);
                Assert.False(vm.IsUninstallInProgress);
                // Removable uninstalls successfully. Unknown's code is no longer registered, so
                // msiexec returns a non-zero code, which maps to Failed.
                Assert.Equal(new[] { ProductStatus.Successful, ProductStatus.Failed }, vm.IxreRioProducts.Select(prod => prod.CurrentProductStatus).ToArray());
                // Mono's registry lists the keys anew from its files, where msiexec deleted the first product.
                Assert.Equal(new[] { "Kept" }, new ViewModel().IxreRioProducts.Select(prod => prod.AspenTitle));
            }
        }

        [Fact]
        public void OpensOnlyTheFourLinks()
        {
            var vm = new ViewModel();
            // Each of the four link texts maps to a string key, so CanExecute is true for all of
            // them.
            Assert.All(new[] { "Home", "Support Center", "Update Center", "Contact Us" }, link => Assert.True(vm.CmdOpenURL.CanExecute(link)));
            Assert.False(vm.CmdOpenURL.CanExecute("Help"));
        }

        [Fact]
        public void GlobalHasTheTextOfEachDialogAndLink()
        {
            // Every string key read by the dialogs and links must have non-empty text in Global.
            foreach (string key in new[] { "AppAlreadyRunning", "AppTitle", "CancelConfirm", "CloseConfirm", "RebootMess", "RebootRequestedMsg",
                "UninstallInProgressMsg", "BelneLiaHomeLink", "SupportCenterLink", "ixreRioUpdateCenterLink", "ContactUsLink" })
                Assert.False(string.IsNullOrEmpty(Global.GetString(key)), key);
        }
    }
}
