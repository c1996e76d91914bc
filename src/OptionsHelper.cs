/*
 * Stores proxy options under a per-user registry key and turns them into the IWebProxy that the
 * downloader uses. Load returns the defaults when the key is absent, and Save writes all three
 * values as strings. GetWebProxy reloads the registry on every call, then chooses no proxy, a
 * manual host and port, or the system proxy.
 */
using Microsoft.Win32;
using System;
using System.Net;

namespace Quaribex.Update
{
    /// <summary>
    /// Helper class to save and load options from the registry
    /// </summary>
    static class OptionsHelper
    {

        #region Fields

        const string OPTIONS_KEY = @"Software\Quaribex\Update";
        const string PROXYCONFIG = "proxyconfig";
        const string PROXYURI = "proxyuri";
        const string PROXYPORT = "proxyport";

        #endregion
 
        /// <summary>
        /// Load options from registry
        /// </summary>
        public static Options Load()
        {
            Options options = new Options();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OPTIONS_KEY))
            {
                if (key != null)
                {
                    // Save writes the enum as its number, so Manual is stored as "2" and
                    // Enum.Parse reads it back; a missing value passes null to Enum.Parse, which
                    // throws.
                    options.ProxyConfig = (ProxyConfig)Enum.Parse(typeof(ProxyConfig), (string)key.GetValue(PROXYCONFIG));
                    // Missing values leave these properties null rather than the constructor's
                    // empty strings.
                    options.ProxyUri = (string)key.GetValue(PROXYURI);
                    options.ProxyPort = (string)key.GetValue(PROXYPORT);
                }
            }
            System.Diagnostics.Trace.WriteLine(string.Format("OptionsHelper: Loaded {0} - ({1}) - {2}", options.ProxyConfig, options.ProxyUri, options.ProxyPort));
            return options;
        }

        /// <summary>
        /// Save options to registry
        /// </summary>
        public static void Save(Options options)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OPTIONS_KEY))
            {
                key.SetValue(PROXYCONFIG, ((int)options.ProxyConfig).ToString(), RegistryValueKind.String);
                key.SetValue(PROXYPORT, options.ProxyPort, RegistryValueKind.String);
                key.SetValue(PROXYURI, options.ProxyUri, RegistryValueKind.String);
            }
            System.Diagnostics.Trace.WriteLine(string.Format("OptionsHelper: Saved {0} - ({1}) - {2}", options.ProxyConfig, options.ProxyUri, options.ProxyPort));
        }

        /// <summary>
        /// Gets the appropriate WebProxy depending on options
        /// </summary>
        /// <returns>Returns the appropriate webproxy</returns>
        public static IWebProxy GetWebProxy()
        {
            Options options = OptionsHelper.Load();
            switch (options.ProxyConfig)
            {
                case ProxyConfig.None:
                    return null; //default to null (no proxy) rather than new WebProxy();
                case ProxyConfig.Manual:
                    // An empty or non-numeric port makes int.Parse throw FormatException, which
                    // reaches the download code.
                    int port = int.Parse(options.ProxyPort);
                    return new WebProxy(options.ProxyUri, port);
                case ProxyConfig.Automatic:
                default:
                    // Stored numbers outside the enum also land here, since Enum.Parse accepts
                    // them.
                    return WebRequest.GetSystemWebProxy();
            }
        }

    }
}
