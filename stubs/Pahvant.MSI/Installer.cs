// Stand-in for the Pahvant.MSI wrapper over Windows Installer (msi.dll), which no machine here has.
// It holds only the members that Quaribex.Update's MSIInstaller calls. The installed products are plain
// files in one folder (the environment variable MSI_PRODUCTS_FOLDER, else CommonApplicationData/MsiProducts),
// one file a product, lines Name=Value (ProductCode, ProductName, ProductVersion, UpgradeCode, ...).
// A package (.msi) is a text file of the same lines.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Pahvant.MSI
{
    /// <summary>
    /// Windows Installer's message types, as given to the external UI handler
    /// </summary>
    public enum InstallMessage
    {
        FatalExit = 0x00000000,
        Error = 0x01000000,
        Warning = 0x02000000,
        User = 0x03000000,
        Info = 0x04000000,
        FilesInUse = 0x05000000,
        ResolveSource = 0x06000000,
        OutOfDiskSpace = 0x07000000,
        ActionStart = 0x08000000,
        ActionData = 0x09000000,
        Progress = 0x0A000000,
        CommonData = 0x0B000000,
        Initialize = 0x0C000000,
        Terminate = 0x0D000000,
        ShowDialog = 0x0E000000
    }

    /// <summary>
    /// What the log holds
    /// </summary>
    public enum InstallLogMode { ExtraDebug = 0x2000 }

    /// <summary>
    /// How the log is written
    /// </summary>
    public enum InstallLogAttributes { FlushEachLine = 2 }

    /// <summary>
    /// An opened installed product
    /// </summary>
    public sealed class Database : IDisposable
    {
        #region Fields

        static int _LastHandle;
        internal static readonly Dictionary<IntPtr, Dictionary<string, string>> Opened = new Dictionary<IntPtr, Dictionary<string, string>>();
        readonly IntPtr _Handle;

        #endregion

        internal Database(Dictionary<string, string> properties)
        {
            lock (Opened)
            {
                _Handle = new IntPtr(++_LastHandle);
                Opened.Add(_Handle, properties);
            }
        }

        public IntPtr Handle
        {
            get { return _Handle; }
        }

        public void Dispose()
        {
            lock (Opened)
            {
                Opened.Remove(_Handle);
            }
        }
    }

    /// <summary>
    /// Installer: the installed products, the external UI and the log
    /// </summary>
    public static class Installer
    {
        #region Fields

        const int ERROR_NO_MORE_ITEMS = 259;
        const int ERROR_UNKNOWN_PRODUCT = 1605;
        public const string FOLDER_VARIABLE = "MSI_PRODUCTS_FOLDER";

        static UIHandlerDelegate _UIHandler;
        static string _LogFile;

        #endregion

        public delegate int UIHandlerDelegate(IntPtr context, int messageType, string message);

        /// <summary>
        /// The filter and context are ignored in this stub, so every message goes to the handler,
        /// and Message always passes IntPtr.Zero as its context; Windows Installer's
        /// MsiSetExternalUI sends the handler only the message types in the filter and passes it
        /// the given context.
        /// </summary>
        public static void SetExternalUI(UIHandlerDelegate handler, int messageFilter, IntPtr context)
        {
            _UIHandler = handler;
        }

        /// <summary>
        /// Only the file name is kept here; lines are always timestamped and appended one at a
        /// time. Windows Installer's MsiEnableLog instead uses the mode to choose what is logged
        /// and the attributes to choose how it is written.
        /// </summary>
        public static void EnableLog(InstallLogMode logMode, string logFile, InstallLogAttributes logAttributes)
        {
            _LogFile = logFile;
        }

        public static string EnumProducts(int index)
        {
            List<Dictionary<string, string>> products = Products();
            if (index >= products.Count)
            {
                throw new Win32Exception(ERROR_NO_MORE_ITEMS);
            }
            return products[index]["ProductCode"];
        }

        public static Database OpenProduct(string productCode)
        {
            foreach (Dictionary<string, string> product in Products())
            {
                if (new Guid(product["ProductCode"]) == new Guid(productCode))
                {
                    return new Database(product);
                }
            }
            throw new Win32Exception(ERROR_UNKNOWN_PRODUCT);
        }

        public static string GetProductProperty(IntPtr handle, string property)
        {
            string value;
            lock (Database.Opened)
            {
                return Database.Opened[handle].TryGetValue(property, out value) ? value : string.Empty;
            }
        }

        #region Internal

        internal static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(FOLDER_VARIABLE);
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MsiProducts");
                }
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// The installed products with a ProductCode, in the order of their files' names
        /// </summary>
        internal static List<Dictionary<string, string>> Products()
        {
            return Directory.GetFiles(Folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(ReadProperties).Where(p => p.ContainsKey("ProductCode")).ToList();
        }

        internal static Dictionary<string, string> ReadProperties(string path)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            properties["Path"] = path;
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    properties[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return properties;
        }

        internal static void Message(InstallMessage type, string message)
        {
            Log(type + ": " + message);
            if (_UIHandler != null)
            {
                _UIHandler(IntPtr.Zero, (int)type, message);
            }
        }

        internal static void Log(string line)
        {
            if (_LogFile != null)
            {
                File.AppendAllText(_LogFile, DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
            }
        }

        #endregion
    }

    /// <summary>
    /// A package (.msi) to install
    /// </summary>
    public sealed class Package
    {
        #region Fields

        const int ERROR_INSTALL_PACKAGE_OPEN_FAILED = 1619;
        const int ERROR_INSTALL_PACKAGE_INVALID = 1620;

        readonly Dictionary<string, string> _Properties;

        #endregion

        public Package(string path)
        {
            try
            {
                _Properties = Installer.ReadProperties(path);
            }
            catch (Exception ex)
            {
                Installer.Log("Cannot open " + path + ": " + ex.Message);
                throw new Win32Exception(ERROR_INSTALL_PACKAGE_OPEN_FAILED);
            }
            _Properties.Remove("Path");
            if (!_Properties.ContainsKey("ProductCode"))
            {
                Installer.Log("No ProductCode in " + path);
                throw new Win32Exception(ERROR_INSTALL_PACKAGE_INVALID);
            }
        }

        /// <summary>
        /// Sets the command line's NAME=value and NAME="value" pairs over the package's properties,
        /// removes the installed products of the same UpgradeCode and records the new one
        /// </summary>
        public void Install(string commandLine)
        {
            Installer.Message(InstallMessage.ActionStart, "InstallValidate");
            foreach (Match pair in Regex.Matches(commandLine ?? string.Empty, @"(\w+)=(?:""([^""]*)""|(\S*))"))
            {
                _Properties[pair.Groups[1].Value] = pair.Groups[2].Success ? pair.Groups[2].Value : pair.Groups[3].Value;
            }
            Installer.Message(InstallMessage.Progress, "1: 2");

            string upgradeCode;
            if (_Properties.TryGetValue("UpgradeCode", out upgradeCode))
            {
                Installer.Message(InstallMessage.ActionStart, "RemoveExistingProducts");
                foreach (Dictionary<string, string> product in Installer.Products())
                {
                    string installed;
                    if (product.TryGetValue("UpgradeCode", out installed) && installed == upgradeCode)
                    {
                        Installer.Log("Removing " + product["ProductCode"]);
                        File.Delete(product["Path"]);
                    }
                }
            }

            Installer.Message(InstallMessage.ActionStart, "RegisterProduct");
            string productCode = new Guid(_Properties["ProductCode"]).ToString("B").ToUpperInvariant();
            File.WriteAllLines(Path.Combine(Installer.Folder, productCode + ".txt"),
                _Properties.Select(p => p.Key + "=" + p.Value));
            Installer.Message(InstallMessage.Progress, "2: 2");
            Installer.Log("Installed " + productCode);
        }
    }
}
