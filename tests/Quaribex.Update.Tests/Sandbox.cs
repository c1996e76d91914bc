/*
 * Tests build one Sandbox in a using block around the code under test. The constructor first
 * copies the user's option values, then fills a fresh temporary products folder from the catalog's
 * "installed" folder and points the installer stub at it through the environment variable. It then
 * starts the update server on a free port and saves Manual proxy options naming that port. Dispose
 * undoes these steps: it stops the server, restores the variable, deletes the folder and puts the
 * saved option values back.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Pahvant.MSI;
using Quaribex.Update.Stubs;

namespace Quaribex.Update.Tests
{
    /// <summary>
    /// A test's own world: the stand-in update server on a catalog, reached through a Manual proxy setting,
    /// and the Windows Installer stand-in's folder seeded with the catalog's installed product.
    /// The user's saved options and the stand-in's folder setting are given back on Dispose.
    /// </summary>
    sealed class Sandbox : IDisposable
    {
        #region Fields

        public const string OPTIONS_KEY = @"Software\Quaribex\Update";
        /// <summary>
        /// The catalog is found once, on first use of the class, by walking up from the test
        /// binaries' folder to the nearest ancestor that has stubs/catalog.
        /// </summary>
        static readonly string _Catalog = FindCatalog();

        readonly UpdateServer _Server;
        readonly string _SavedFolder = Environment.GetEnvironmentVariable(Installer.FOLDER_VARIABLE);
        readonly string[] _SavedOptions;
        /// <summary>
        /// A new GUID folder per sandbox, so one test's installs never show in another's.
        /// </summary>
        readonly string _ProductsFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        #endregion

        public Sandbox(string catalog = null)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OPTIONS_KEY))
            {
                // Each value is kept as "name\nvalue" and split back at its first newline in
                // Dispose, so a value containing newlines still comes back whole; values are
                // restored as strings.
                _SavedOptions = key == null ? null : Array.ConvertAll(key.GetValueNames(), n => n + "\n" + key.GetValue(n));
            }
            Directory.CreateDirectory(_ProductsFolder);
            foreach (string file in Directory.GetFiles(Path.Combine(_Catalog, "installed")))
            {
                File.Copy(file, Path.Combine(_ProductsFolder, Path.GetFileName(file)));
            }
            Environment.SetEnvironmentVariable(Installer.FOLDER_VARIABLE, _ProductsFolder);

            // A test may pass its own catalog. Port 0 lets the system pick a free port, which Port
            // then reports.
            _Server = new UpdateServer(catalog ?? _Catalog, 0);
            _Server.Start();
            OptionsHelper.Save(new Options { ProxyConfig = ProxyConfig.Manual, ProxyUri = "127.0.0.1", ProxyPort = _Server.Port.ToString() });
        }

        public void Dispose()
        {
            _Server.Stop();
            Environment.SetEnvironmentVariable(Installer.FOLDER_VARIABLE, _SavedFolder);
            Directory.Delete(_ProductsFolder, true);
            // throwOnMissing is false because a test may already have removed the key.
            Registry.CurrentUser.DeleteSubKeyTree(OPTIONS_KEY, false);
            if (_SavedOptions != null)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OPTIONS_KEY))
                {
                    foreach (string value in _SavedOptions)
                    {
                        string[] nameValue = value.Split(new[] { '\n' }, 2);
                        key.SetValue(nameValue[0], nameValue[1]);
                    }
                }
            }
        }

        static string FindCatalog()
        {
            for (DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); ; directory = directory.Parent)
            {
                string catalog = Path.Combine(directory.FullName, "stubs", "catalog");
                if (Directory.Exists(catalog))
                {
                    return catalog;
                }
            }
        }
    }
}
