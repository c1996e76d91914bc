using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Resources;
using System.ServiceModel.Syndication;
using System.Xml;
using System.Text.RegularExpressions;

namespace Quaribex.Update
{
    /// <summary>
    /// Describes one product entry read from a product feed. Every value except CommandLine is
    /// fixed by the constructor.
    /// </summary>
    class ProductDescription
    {
        #region Fields

        private Guid _ProductCode;
        private String _ProductName;
        private String _Description;
        private Version _Version;
        private Uri _DownloadUri;
        private String _CommandPattern;
        private String _CommandLine;

        #endregion

        #region Constructors/Destructors

        public ProductDescription(Guid productCode, string productName, string description, 
            Version  version, Uri downloadUri, string commandPattern)
        {
            //html to text
            Regex br = new Regex(@"<[\s]*[b|B][r|R][\s]*\/[\s]*>");
            _ProductCode = productCode;
            _ProductName = productName;
            // Only self-closing break tags such as "<br/>" or "<br />" become CRLF; "<br>" and
            // other markup stay in the text. A null description makes Replace throw.
            _Description = br.Replace(description, "\r\n");
            _Version = version;
            _DownloadUri = downloadUri;
            _CommandPattern = commandPattern;
            Trace.WriteLine(GetType().Name + String.Format(": Constructor for {0} v.{1} - code: {2}",
                _ProductName, _Version, _ProductCode));
        }//End of constructor

        #endregion

        #region Properties

        public Guid ProductCode
        {
            get
            {
                return _ProductCode;
            }
        }

        public String ProductName
        {
            get
            {
                return _ProductName;
            }
        }

        public String Description
        {
            get
            {
                return _Description;
            }
        }

        public Version Version
        {
            get
            {
                return _Version;
            }
        }

        public Uri DownloadUri
        {
            get
            {
                return _DownloadUri;
            }
        }

        public String CommandPattern
        {
            get
            {
                return _CommandPattern;
            }
        }

        public String CommandLine
        {
            get
            {
                return _CommandLine;
            }
            // CommandLine is the only settable value. The constructor never sets it, so it stays
            // null until assigned.
            set
            {
                _CommandLine = value;
                Trace.WriteLine(GetType().Name + ": Command line set to " + _CommandLine);
            }
        }

        #endregion

        #region Static methods

        /// <summary>Get a dictionary of all updates available for products currently installed on the system</summary>
        public static Dictionary<Guid, ProductDescription> GetAvailableProductUpdates()
        {
            //Trace
            Trace.WriteLine("ProductDescription: Executing GetAvailableProductUpdates");
            //Init
            Dictionary<Guid, ProductDescription> dictionary = new Dictionary<Guid, ProductDescription>();
            Trace.WriteLine("ProductDescription: Setting proxy");
            // The process-wide default proxy is set before any feed is opened, so the feed reads
            // below and every later WebRequest in the process use it.
            WebRequest.DefaultWebProxy = OptionsHelper.GetWebProxy();
            //foreach update feed url in the configuration file...
            foreach (string updateFeedUrl in UpdateFeeds.Urls)
            {
                //Trace
                Trace.WriteLine("ProductDescription: Reading feed " + updateFeedUrl);
                //read the index feed
                XmlReader indexReader = XmlReader.Create(updateFeedUrl);
                // The index feed only points to product feeds. Each index item must carry at least
                // one link, and only its first link is read.
                SyndicationFeed indexFeed = SyndicationFeed.Load(indexReader);
                indexReader.Close();
                //foreach (products feed in the index feed) do
                foreach (SyndicationItem indexItem in indexFeed.Items)
                {
                    //Trace
                    Trace.WriteLine("ProductDescription: Reading feed " + indexItem.Links[0].Uri.AbsoluteUri);
                    //init product dictionary
                    Dictionary<Guid, ProductDescription> productDictionary = new Dictionary<Guid, ProductDescription>();
                    //Init version mapper
                    Dictionary<Version, Guid> versionMapper = new Dictionary<Version, Guid>();
                    //Init version dictionary
                    Dictionary<Version, Version> versionDitionary = new Dictionary<Version, Version>();
                    //Read the products feed
                    XmlReader productReader = XmlReader.Create(indexItem.Links[0].Uri.AbsoluteUri);
                    // Version maps are rebuilt for each product feed, so an update is only matched
                    // against entries of the same feed.
                    SyndicationFeed productFeed = SyndicationFeed.Load(productReader);
                    productReader.Close();
                    // foreach product do
                    foreach (SyndicationItem productItem in productFeed.Items)
                    {
                        //Trace
                        Trace.WriteLine("ProductDescription: Adding product " + productItem.Id);
                        //Build productDescription
                        Guid productCode = new Guid(productItem.Id);
                        // Each extension element is read once; if it repeats, only its first value
                        // counts. The item Id must be a GUID string and Version must parse, or
                        // construction throws. Version must also be present, because a null key
                        // makes the dictionary Add throw. Duplicate versions or product codes
                        // within one feed throw too. Every product takes the feed title as its
                        // name, and each item needs a summary.
                        Version version = null;
                        foreach (string v in productItem.ElementExtensions.ReadElementExtensions<string>("Version", "http://schemas.quaribex.org/2008/update"))
                        {
                            version = new Version(v);
                            break;
                        }
                        Uri downloadUri = null;
                        foreach (string u in productItem.ElementExtensions.ReadElementExtensions<string>("DownloadUrl", "http://schemas.quaribex.org/2008/update"))
                        {
                            downloadUri = new Uri(u);
                            break;
                        }
                        string commandPattern = null;
                        foreach (string p in productItem.ElementExtensions.ReadElementExtensions<string>("CommandPattern", "http://schemas.quaribex.org/2008/update"))
                        {
                            commandPattern = p;
                            break;
                        }
                        // An update is recorded only when NewVersion is present, differs from
                        // Version and is itself listed in the same feed. Example: entry A at 1.0
                        // with NewVersion 2.0 and entry B at 2.0 with NewVersion 2.0 give A mapped
                        // to B's description; B maps to itself and is skipped. A product code
                        // found outdated in two feeds makes the final Add throw.
                        Version newVersion = null;
                        foreach (string n in productItem.ElementExtensions.ReadElementExtensions<string>("NewVersion", "http://schemas.quaribex.org/2008/update"))
                        {
                            newVersion = new Version(n);
                            break;
                        }
                        //Fill mapping for dictionary of installed versions
                        versionDitionary.Add(version, newVersion);
                        //Fill mapping for dictionary and versions found in the feed
                        versionMapper.Add(version, productCode);
                        //Fill the product dictionary
                        productDictionary.Add(productCode, new ProductDescription(productCode, productFeed.Title.Text, 
                            productItem.Summary.Text, version,
                            downloadUri, commandPattern));
                    }//end of foreach product
                    //Now create a diectionary of updates - we use a loop because there may be several versions per product
                    foreach (KeyValuePair<Version, Version> pair in versionDitionary)
                    {
                        //The version is different bau we must be careful there is a new version
                        if (pair.Value != null && !pair.Key.Equals(pair.Value) && versionMapper.ContainsKey(pair.Value))
                        {
                            //now add to the dictionary of updates
                            dictionary.Add(versionMapper[pair.Key], productDictionary[versionMapper[pair.Value]]);
                        }
                    }//end of foreach version to update
                }//end of foreach product feed in the index
            }//end of foreach update feed url
            //Return the dictionary
            return dictionary;
        }//End of GetAvailableProductUpdates

        #endregion

    }//End of Class ProductDescription

}
