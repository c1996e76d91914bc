using System;

namespace Quaribex.Update
{

    /// <summary>
    /// Type of actions
    /// </summary>
    enum Action { Download, Extraction, Installation };

    /// <summary>
    /// Proxy configuration
    /// </summary>
    enum ProxyConfig { None, Automatic, Manual };

}
