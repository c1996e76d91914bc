/*
 * Holds one installed product's identity as a product code, version and command line. The
 * constructor sets all three once, and read-only properties expose them, so an instance never
 * changes after construction.
 */
using System;

namespace Quaribex.Update
{
    sealed class InstallationDescription
    {
        /// <summary>
        /// No argument is checked, so a null version or command line is stored and returned as
        /// given.
        /// </summary>
        public InstallationDescription(Guid productCode, Version version, string commandLine)
        {
            _ProductCode = productCode;
            _Version = version;
            _CommandLine = commandLine;
        }

        private readonly Guid _ProductCode;
        public Guid ProductCode
        {
            get
            {
                return _ProductCode;
            }
        }

        private readonly Version _Version;
        public Version Version
        {
            get
            {
                return _Version;
            }
        }

        private readonly string _CommandLine;
        public string CommandLine
        {
            get
            {
                return _CommandLine;
            }
        }


    }
}
