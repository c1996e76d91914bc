namespace Quaribex.Update.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressources fortement typée pour la recherche de chaînes localisées, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // via un outil tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaribex.Update.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Update cannot be loaded.
        /// </summary>
        internal static string ExceptionUpdateCannotLoad {
            get {
                return ResourceManager.GetString("ExceptionUpdateCannotLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to save options (e.g. unauthorized, small screen).
        /// </summary>
        internal static string ExceptionOptionsCannotSave {
            get {
                return ResourceManager.GetString("ExceptionOptionsCannotSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Check the available updates you want to install.
        /// </summary>
        internal static string MessageCheckUpdatesToInstall {
            get {
                return ResourceManager.GetString("MessageCheckUpdatesToInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An available update prevents your installed Study from functioning properly..
        /// </summary>
        internal static string MessageUpdateAvailable {
            get {
                return ResourceManager.GetString("MessageUpdateAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No update currently available for your installed Study..
        /// </summary>
        internal static string MessageUpdateNone {
            get {
                return ResourceManager.GetString("MessageUpdateNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Content Server unavailable or update is invalid..
        /// </summary>
        internal static string MessageUpdateCannotLoad {
            get {
                return ResourceManager.GetString("MessageUpdateCannotLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Download {0}....
        /// </summary>
        internal static string MessageStatusDownloading {
            get {
                return ResourceManager.GetString("MessageStatusDownloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Extraction {0}....
        /// </summary>
        internal static string MessageStatusExtracting {
            get {
                return ResourceManager.GetString("MessageStatusExtracting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Installation {0}....
        /// </summary>
        internal static string MessageStatusInstalling {
            get {
                return ResourceManager.GetString("MessageStatusInstalling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Update cannot be installed.
        /// </summary>
        internal static string ExceptionUpdateCannotInstall {
            get {
                return ResourceManager.GetString("ExceptionUpdateCannotInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Product.
        /// </summary>
        internal static string ListViewColumnProduct {
            get {
                return ResourceManager.GetString("ListViewColumnProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Installed.
        /// </summary>
        internal static string ListViewColumnCurrentVersion {
            get {
                return ResourceManager.GetString("ListViewColumnCurrentVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Available.
        /// </summary>
        internal static string ListViewColumnNewVersion {
            get {
                return ResourceManager.GetString("ListViewColumnNewVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options cannot be loaded.
        /// </summary>
        internal static string ExceptionOptionsCannotLoad {
            get {
                return ResourceManager.GetString("ExceptionOptionsCannotLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon update {
            get {
                object obj = ResourceManager.GetObject("update", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap update16 {
            get {
                object obj = ResourceManager.GetObject("update16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap update32 {
            get {
                object obj = ResourceManager.GetObject("update32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
