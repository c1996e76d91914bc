/*
 * Installs MSI packages through one shared instance whose constructor routes installer UI messages
 * to UIHandler. It also finds which installed products appear in a given update list. Install
 * resets the message counter and file name that UIHandler reads. UIHandler then turns each
 * installer message into a cycling progress event, and Install ends the run with a final event of
 * 1000 out of 1000. EnumInstalledProducts walks the machine's product list by index. For each
 * product whose code is a key in the update list, it reads the version and fills that product's
 * command pattern with current property values.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Pahvant.MSI;

namespace Quaribex.Update
{
    /// <summary>
    /// Class to install MSI packages
    /// </summary>
    sealed class MSIInstaller
    {

        #region Fields

        /// <summary>
        /// The enumeration loop ends once a Win32Exception carries this code.
        /// </summary>
        const int ERROR_NO_MORE_ITEMS = 259;
        /// <summary>
        /// The top byte of a message type word holds the message kind; the lower bits are masked
        /// off before the kind is compared.
        /// </summary>
        const long MESSAGE_TYPE_MASK = 0xFF000000L;

        /// <summary>
        /// Count of UI messages since the last Install; UIHandler reports it modulo 1000.
        /// </summary>
        int _ProgressUpdate;
        string _MsiFileName;
        /// <summary>
        /// Kept in a field so the delegate handed to SetExternalUI stays reachable for as long as
        /// the singleton exists.
        /// </summary>
        Installer.UIHandlerDelegate _UIHandlerDelegate;
        public event EventHandler<ProgressEventArgs> OnProgressUpdate;

        #endregion

        #region Constructor

        /// <summary>
        /// Singleton pattern
        /// </summary>
        private MSIInstaller()
        {
            _UIHandlerDelegate = this.UIHandler;
            Pahvant.MSI.Installer.SetExternalUI(_UIHandlerDelegate, -1, IntPtr.Zero);
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Install MSI
        /// </summary>
        /// <param name="msiPath"></param>
        /// <param name="commandLine"></param>
        /// <returns></returns>
        public int Install(string msiPath, string commandLine)
        {
            // The log sits beside the package with the day stamped into its name, so app.msi logs
            // to app.yyMMdd.log and runs on the same day share one name.
            Pahvant.MSI.Installer.EnableLog(InstallLogMode.ExtraDebug, System.IO.Path.ChangeExtension(msiPath, "." + DateTime.Now.ToString("yyMMdd") + ".log"), InstallLogAttributes.FlushEachLine);
            Package msiPackage = new Package(msiPath);
            _ProgressUpdate = 0;
            _MsiFileName = System.IO.Path.GetFileName(msiPath);
            // If Install throws, the exception reaches the caller and the final 1000 out of 1000
            // event below is not raised.
            msiPackage.Install(commandLine);
            if (OnProgressUpdate != null)
            {
                OnProgressUpdate(this, new ProgressEventArgs(1000, 1000, Action.Installation, _MsiFileName));
            }
            // The return value is always 0; failures surface only as exceptions.
            return 0;
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// List identified Quaribex products
        /// </summary>
        /// <param name="productUpdates"></param>
        /// <returns>Dictionary of product codes and versions</returns>
        public static Dictionary<Guid, InstallationDescription> EnumInstalledProducts(Dictionary<Guid, ProductDescription> productUpdates)
        {
            System.Diagnostics.Trace.WriteLine("MSIInstaller: Enumerating installed products");
            Dictionary<Guid, InstallationDescription> installedProducts = new Dictionary<Guid, InstallationDescription>();

            // Matches an equals sign, optional whitespace and a quoted percent sign, which marks a
            // placeholder in a command pattern.
            Regex regexPattern = new Regex(@"=[\s]*\""%\""");

            int index = 0;
            int result = 0;
            // The finally block advances index on every pass, even after errors, so a failing
            // product is skipped rather than retried.
            while (result != ERROR_NO_MORE_ITEMS)
            {
                try
                {

                    String productCode = Installer.EnumProducts(index);
                    System.Diagnostics.Trace.WriteLine("MSIInstaller: Product code " + productCode);
                    Guid productGuid = new Guid(productCode);
                    if (productUpdates.ContainsKey(productGuid))
                    {
                        System.Diagnostics.Trace.WriteLine("MSIInstaller: Quaribex product found");
                        using (Database productDatabase = Installer.OpenProduct(productCode))
                        {
                            string productVersion = Installer.GetProductProperty(productDatabase.Handle, "ProductVersion");
                            System.Diagnostics.Trace.WriteLine("MSIInstaller: Version is " + productVersion);

                            //Re-build command line to support custom properties
                            string commandPattern = productUpdates[productGuid].CommandPattern;
                            // For INSTALLDIR="%" REBOOT=ReallySuppress the split yields INSTALLDIR
                            // and REBOOT=ReallySuppress; the first has no equals sign, so its
                            // current value is looked up, giving INSTALLDIR="value"
                            // REBOOT=ReallySuppress.
                            string[] commandParts = regexPattern.Split(commandPattern);

                            string commandLine = string.Empty;
                            foreach (string commandPart in commandParts)
                            {
                                if (commandPart.Contains("="))
                                {
                                    commandLine += " " + commandPart.Trim();
                                }
                                else if (!string.IsNullOrEmpty(commandPart.Trim()))
                                {
                                    try
                                    {
                                        // A property that cannot be read is dropped from the
                                        // command line.
                                        string value = Installer.GetProductProperty(productDatabase.Handle, commandPart.Trim());
                                        commandLine += " " + commandPart.Trim() + "=\"" + value + "\"";
                                    }
                                    catch
                                    {
                                        //Do nothing
                                    }
                                }
                            }
                            commandLine = commandLine.Trim();
                            System.Diagnostics.Trace.WriteLine("MSIInstaller: Command line is " + commandLine);
                            // new Version throws on a malformed version string; the general catch
                            // below logs it and the loop moves on to the next index.
                            installedProducts.Add(productGuid, new InstallationDescription(productGuid, new Version(productVersion), commandLine));
                        }
                    }

                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    // Only ERROR_NO_MORE_ITEMS stops the loop; any other code is stored and
                    // enumeration continues, and finally still advances index.
                    result = ex.NativeErrorCode;
                    continue;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    //Someting went wrong but we can continue with next element
                }
                finally
                {
                    index++;
                }

            }

            return installedProducts;
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Returns 1 for action start, action data and progress messages and -1 for every other
        /// kind. Every message advances the counter, so the 1234th message since Install reports
        /// 234 out of 1000.
        /// </summary>
        private int UIHandler(
            IntPtr context,
            int messageType,
            string message)
        {
            // the installer wants to display some UI, and further
            // instructs us to display it in a certain way
            InstallMessage installMessage =
                (InstallMessage)(MESSAGE_TYPE_MASK & messageType);

            int result = -1;

            switch (installMessage)
            {
                case InstallMessage.ActionStart:
                case InstallMessage.ActionData:
                case InstallMessage.Progress:
                    result = 1;
                    break;
            }

            System.Diagnostics.Trace.WriteLine(string.Format("{0}: Message {1}, '{2}'", this.GetType().Name, installMessage.ToString(), message));

            _ProgressUpdate = _ProgressUpdate + 1;
            if (OnProgressUpdate != null)
            {
                OnProgressUpdate(this, new ProgressEventArgs(_ProgressUpdate % 1000, 1000, Action.Installation, _MsiFileName));
            }

            return result;
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Created when the class is first initialised, and that construction also registers the UI
        /// handler for the process.
        /// </summary>
        public static readonly MSIInstaller SingleInstance = new MSIInstaller();
        #endregion

    }
}
