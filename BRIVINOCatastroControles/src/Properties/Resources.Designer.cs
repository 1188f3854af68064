namespace BRIVINO.Catastro.Controles.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIVINO.Catastro.Controles.Properties.Resources", typeof(Resources).Assembly);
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

        internal static System.Drawing.Bitmap accept {
            get {
                object obj = ResourceManager.GetObject("accept", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cancel {
            get {
                object obj = ResourceManager.GetObject("cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap disk {
            get {
                object obj = ResourceManager.GetObject("disk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EscudoLaPaz {
            get {
                object obj = ResourceManager.GetObject("EscudoLaPaz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EscudoTelmeVik {
            get {
                object obj = ResourceManager.GetObject("EscudoTelmeVik", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap information {
            get {
                object obj = ResourceManager.GetObject("information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_lp_lider_blanco {
            get {
                object obj = ResourceManager.GetObject("logo_lp_lider_blanco", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap paste_plain {
            get {
                object obj = ResourceManager.GetObject("paste_plain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picture_save {
            get {
                object obj = ResourceManager.GetObject("picture_save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string TextoDeclaracionJurada {
            get {
                return ResourceManager.GetString("TextoDeclaracionJurada", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Avenue_WhiteTexture_floorcer_b {
            get {
                object obj = ResourceManager.GetObject("Avenue_WhiteTexture_floorcer_b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bump08 {
            get {
                object obj = ResourceManager.GetObject("bump08", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap floor_tile_5 {
            get {
                object obj = ResourceManager.GetObject("floor_tile_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap golf {
            get {
                object obj = ResourceManager.GetObject("golf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Katmandu_Beige_floorcer_b {
            get {
                object obj = ResourceManager.GetObject("Katmandu_Beige_floorcer_b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Kenya_Arena_floorcer_b {
            get {
                object obj = ResourceManager.GetObject("Kenya_Arena_floorcer_b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string bootstrap_min_css {
            get {
                return ResourceManager.GetString("bootstrap_min_css", resourceCulture);
            }
        }

        internal static string CombinedCamera {
            get {
                return ResourceManager.GetString("CombinedCamera", resourceCulture);
            }
        }

        internal static string fdcr_model {
            get {
                return ResourceManager.GetString("fdcr_model", resourceCulture);
            }
        }

        internal static string IXBENORModel {
            get {
                return ResourceManager.GetString("IXBENORModel", resourceCulture);
            }
        }

        internal static string IXBENORTools {
            get {
                return ResourceManager.GetString("IXBENORTools", resourceCulture);
            }
        }

        internal static string jquery_1_11_3_min {
            get {
                return ResourceManager.GetString("jquery_1_11_3_min", resourceCulture);
            }
        }

        internal static string jsts_min {
            get {
                return ResourceManager.GetString("jsts_min", resourceCulture);
            }
        }

        internal static string modeloSimple {
            get {
                return ResourceManager.GetString("modeloSimple", resourceCulture);
            }
        }

        internal static string nhGeom {
            get {
                return ResourceManager.GetString("nhGeom", resourceCulture);
            }
        }

        internal static string OrbitControls {
            get {
                return ResourceManager.GetString("OrbitControls", resourceCulture);
            }
        }

        internal static string three_min {
            get {
                return ResourceManager.GetString("three_min", resourceCulture);
            }
        }
    }
}
