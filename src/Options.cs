/*
 * Holds the proxy settings in memory: mode, host and port. The defaults are automatic proxy
 * detection with an empty host and port until OptionsHelper fills them from the registry.
 */
namespace Quaribex.Update
{
    /// <summary>
    /// Class to handle options
    /// </summary>
    sealed class Options
    {

        #region Fields

        ProxyConfig _ProxyConfig;
        string _ProxyUri;
        /// <summary>
        /// Kept as text; OptionsHelper parses it only for a manual proxy.
        /// </summary>
        string _ProxyPort;

        #endregion

        #region Constructors

        public Options()
        {
            _ProxyConfig = ProxyConfig.Automatic;
            _ProxyUri = string.Empty;
            _ProxyPort = string.Empty;
        }

        #endregion

        #region Properties

        internal ProxyConfig ProxyConfig
        {
            get { return _ProxyConfig; }
            set { _ProxyConfig = value; }
        }

        public string ProxyUri
        {
            get { return _ProxyUri; }
            set { _ProxyUri = value; }
        }

        public string ProxyPort
        {
            get { return _ProxyPort; }
            set { _ProxyPort = value; }
        }

        #endregion

    }
}
