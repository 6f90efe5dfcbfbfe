#pragma warning disable 1591

namespace DralaDex {
    /// <summary>
    ///   Classe di risorse fortemente tipizzate per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // mediante uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DralaDex.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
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
        
        internal static string FirstStringIt {
            get {
                return ResourceManager.GetString("FirstStringIt", resourceCulture);
            }
        }
        
        internal static string FirstStringEn {
            get {
                return ResourceManager.GetString("FirstStringEn", resourceCulture);
            }
        }
        
        internal static string SecondStringIt {
            get {
                return ResourceManager.GetString("SecondStringIt", resourceCulture);
            }
        }
        
        internal static string SecondStringEn {
            get {
                return ResourceManager.GetString("SecondStringEn", resourceCulture);
            }
        }
        
        internal static string DemoLabelIt {
            get {
                return ResourceManager.GetString("DemoLabelIt", resourceCulture);
            }
        }
        
        internal static string DemoLabelEn {
            get {
                return ResourceManager.GetString("DemoLabelEn", resourceCulture);
            }
        }
        
        internal static string InfoProductIt {
            get {
                return ResourceManager.GetString("InfoProductIt", resourceCulture);
            }
        }
        
        internal static string InfoProductEn {
            get {
                return ResourceManager.GetString("InfoProductEn", resourceCulture);
            }
        }
        
        internal static string InfoProducerIt {
            get {
                return ResourceManager.GetString("InfoProducerIt", resourceCulture);
            }
        }
        
        internal static string InfoProducerEn {
            get {
                return ResourceManager.GetString("InfoProducerEn", resourceCulture);
            }
        }
        
        internal static string BtnCloseIt {
            get {
                return ResourceManager.GetString("BtnCloseIt", resourceCulture);
            }
        }
        
        internal static string BtnCloseEn {
            get {
                return ResourceManager.GetString("BtnCloseEn", resourceCulture);
            }
        }
        
        internal static string ServerErrorIt {
            get {
                return ResourceManager.GetString("ServerErrorIt", resourceCulture);
            }
        }
        
        internal static string ServerErrorEn {
            get {
                return ResourceManager.GetString("ServerErrorEn", resourceCulture);
            }
        }
        
        internal static string Error001It {
            get {
                return ResourceManager.GetString("Error001It", resourceCulture);
            }
        }
        
        internal static string Error001En {
            get {
                return ResourceManager.GetString("Error001En", resourceCulture);
            }
        }
        
        internal static string Error002It {
            get {
                return ResourceManager.GetString("Error002It", resourceCulture);
            }
        }
        
        internal static string Error002En {
            get {
                return ResourceManager.GetString("Error002En", resourceCulture);
            }
        }
        
        internal static string ClientErrorIt {
            get {
                return ResourceManager.GetString("ClientErrorIt", resourceCulture);
            }
        }
        
        internal static string ClientErrorEn {
            get {
                return ResourceManager.GetString("ClientErrorEn", resourceCulture);
            }
        }
        
        internal static string ConnectionErrorIt {
            get {
                return ResourceManager.GetString("ConnectionErrorIt", resourceCulture);
            }
        }
        
        internal static string ConnectionErrorEn {
            get {
                return ResourceManager.GetString("ConnectionErrorEn", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
