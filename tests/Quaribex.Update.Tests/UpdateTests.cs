/*
 * Runs the program's check, download, extract and install steps end to end. Each test works inside
 * a Sandbox, so product lookups read the stub installer's temporary folder and update requests
 * reach the local stub server's catalog. Parallel runs are turned off because every sandbox
 * changes process-wide state: the installer folder variable, the options registry key, and a
 * shared zip path under CommonApplicationData. MSIInstaller is used through its single shared
 * instance, so a progress handler added to it must be removed again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Pahvant.MSI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaribex.Update.Tests
{
    public class UpdateTests
    {
        #region Fields

        /// <summary>
        /// The catalog's product codes, differing only in the last group. V10 is the installed 1.0;
        /// V10 and V11 are the older versions the feed maps to the update; V20 is the product that
        /// the install registers.
        /// </summary>
        static readonly Guid V10 = new Guid("{3D5E8A41-7C2B-4F19-A6E3-1B0C9D2F4A10}");
        static readonly Guid V11 = new Guid("{3D5E8A41-7C2B-4F19-A6E3-1B0C9D2F4A11}");
        static readonly Guid V20 = new Guid("{3D5E8A41-7C2B-4F19-A6E3-1B0C9D2F4A20}");
        /// <summary>
        /// The command line expected from the catalog's installed V10, which has both properties.
        /// </summary>
        const string COMMAND_LINE = "INSTALLDIR=\"/opt/Quaribex/Study\" REBOOT=ReallySuppress";

        #endregion

        [Fact]
        public void CommandLineTakesTheInstalledProductsProperties()
        {
            using (new Sandbox())
            {
                // The update's command line has "%" placeholders and spaces around one "=". Each
                // placeholder is expected to take the installed product's property of that name,
                // or "" when the product has none (the stub gives string.Empty). The spaces are
                // expected to be dropped.
                ProductDescription update = new ProductDescription(V10, "Quaribex Study", string.Empty, new Version(2, 0),
                    null, "INSTALLDIR=\"%\" COMPANY = \"%\" REBOOT=ReallySuppress");
                Dictionary<Guid, InstallationDescription> installed
                    = MSIInstaller.EnumInstalledProducts(new Dictionary<Guid, ProductDescription> { { V10, update } });

                // The version is expected in four parts, so "1.0" is read as 1.0.0.0.
                Assert.Equal(new Version(1, 0, 0, 0), installed[V10].Version);
                Assert.Equal("INSTALLDIR=\"/opt/Quaribex/Study\" COMPANY=\"\" REBOOT=ReallySuppress", installed[V10].CommandLine);
            }
        }

        [Fact]
        public void CheckMapsEachOlderVersionToItsNewVersion()
        {
            using (new Sandbox())
            {
                Dictionary<Guid, ProductDescription> updates = ProductDescription.GetAvailableProductUpdates();
                Dictionary<Guid, InstallationDescription> installed = MSIInstaller.EnumInstalledProducts(updates);

                // Both older codes are expected as keys, each pointing to the same 2.0 update.
                Assert.Equal(new[] { V10, V11 }, updates.Keys.OrderBy(k => k));
                Assert.Equal(new Version(2, 0, 0, 0), updates[V11].Version);
                Assert.Equal(new Version(2, 0, 0, 0), updates[V10].Version);
                Assert.Equal("Quaribex Study", updates[V10].ProductName);
                Assert.Equal("http://www.updates.example/download/Study-2.0.zip", updates[V10].DownloadUri.AbsoluteUri);
                // V11 is in the feed but not installed, so only V10 is expected here.
                Assert.Equal(new[] { V10 }, installed.Keys);
                Assert.Equal(new Version(1, 0, 0, 0), installed[V10].Version);
                Assert.Equal(COMMAND_LINE, installed[V10].CommandLine);
            }
        }

        [Fact]
        public void InstallDownloadsExtractsAndInstallsTheUpdate()
        {
            using (new Sandbox())
            {
                Dictionary<Guid, ProductDescription> updates = ProductDescription.GetAvailableProductUpdates();
                ProductDescription update = updates[V10];
                // Downloader reuses a zip that is already there
                string zipPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Quaribex", "Study-2.0.zip");
                File.Delete(zipPath);
                List<Action> actions = new List<Action>();
                EventHandler<ProgressEventArgs> progress = (sender, e) => actions.Add(e.Action);
                Downloader downloader = new Downloader();
                downloader.OnProgressUpdate += progress;
                // The shared installer's handler is removed after the install, so later tests
                // don't add to this list.
                MSIInstaller.SingleInstance.OnProgressUpdate += progress;

                downloader.DownloadAndExtract(update.DownloadUri);
                // An interrupted download leaves a cut zip, which is downloaded again
                using (FileStream zip = File.OpenWrite(zipPath))
                {
                    // Cutting the file to 100 bytes imitates an interrupted download, which the
                    // second call must detect and fetch again.
                    zip.SetLength(100);
                }
                string msiPath = downloader.DownloadAndExtract(update.DownloadUri);
                MSIInstaller.SingleInstance.Install(msiPath, MSIInstaller.EnumInstalledProducts(updates)[V10].CommandLine);
                MSIInstaller.SingleInstance.OnProgressUpdate -= progress;

                // Distinct keeps the order in which each action first appears, so this also checks
                // the order of the three steps.
                Assert.Equal("Download Extraction Installation", string.Join(" ", actions.Distinct()));
                // Installing V20 removed V10, which has the same UpgradeCode, and V20 is not an
                // older version in the feed, so no update remains.
                Assert.Empty(MSIInstaller.EnumInstalledProducts(ProductDescription.GetAvailableProductUpdates()));
                // The "B" format gives the braced form; the stub compares parsed GUIDs, so letter
                // case does not matter.
                using (Database product = Installer.OpenProduct(V20.ToString("B")))
                {
                    Assert.Equal("2.0.0.0", Installer.GetProductProperty(product.Handle, "ProductVersion"));
                    // The quoted INSTALLDIR from the command line is expected without its quotes.
                    Assert.Equal("/opt/Quaribex/Study", Installer.GetProductProperty(product.Handle, "INSTALLDIR"));
                    Assert.Equal("ReallySuppress", Installer.GetProductProperty(product.Handle, "REBOOT"));
                }
            }
        }

        [Fact]
        public void ZipWithoutAnMsiAtItsRootGivesNoPackage()
        {
            string catalog = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string download = Path.Combine(catalog, "www.updates.example", "download");
            Directory.CreateDirectory(download);
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(download, "Nested.zip"))))
            {
                // The only .msi entry is inside a folder, so the zip has no .msi at its root.
                zip.PutNextEntry(new ZipEntry("Study/Study.msi"));
                zip.Write(new byte[] { 1, 2, 3 }, 0, 3);
            }
            using (new Sandbox(catalog))
            {
                Assert.Null(new Downloader().DownloadAndExtract(new Uri("http://www.updates.example/download/Nested.zip")));
            }
            // The catalog is removed only after the sandbox has stopped the server that serves it.
            Directory.Delete(catalog, true);
        }
    }
}
