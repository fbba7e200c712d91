namespace UserGUI {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Units {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Units() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UserGUI.Units", typeof(Units).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string strµg_L {
            get {
                return ResourceManager.GetString("strµg_L", resourceCulture);
            }
        }

        internal static string strµg_mL {
            get {
                return ResourceManager.GetString("strµg_mL", resourceCulture);
            }
        }

        internal static string strµM {
            get {
                return ResourceManager.GetString("strµM", resourceCulture);
            }
        }

        internal static string strµmol_L {
            get {
                return ResourceManager.GetString("strµmol_L", resourceCulture);
            }
        }

        internal static string strg_dL {
            get {
                return ResourceManager.GetString("strg_dL", resourceCulture);
            }
        }

        internal static string strg_L {
            get {
                return ResourceManager.GetString("strg_L", resourceCulture);
            }
        }

        internal static string strM {
            get {
                return ResourceManager.GetString("strM", resourceCulture);
            }
        }

        internal static string strmg_dL {
            get {
                return ResourceManager.GetString("strmg_dL", resourceCulture);
            }
        }

        internal static string strmg_L {
            get {
                return ResourceManager.GetString("strmg_L", resourceCulture);
            }
        }

        internal static string strmg_mL {
            get {
                return ResourceManager.GetString("strmg_mL", resourceCulture);
            }
        }

        internal static string strmM {
            get {
                return ResourceManager.GetString("strmM", resourceCulture);
            }
        }

        internal static string strmmol_L {
            get {
                return ResourceManager.GetString("strmmol_L", resourceCulture);
            }
        }

        internal static string strmol_L {
            get {
                return ResourceManager.GetString("strmol_L", resourceCulture);
            }
        }
    }
}
