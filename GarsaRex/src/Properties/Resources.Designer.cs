namespace GarsaRex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaRex.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static System.Drawing.Bitmap Brivavia {
            get {
                object obj = ResourceManager.GetObject("Brivavia", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   The Word 2007 ribbon: one button whose onAction is Brivavia_Word.
        /// </summary>
        internal static string Word_2007 {
            get {
                return ResourceManager.GetString("Word_2007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The Word 2010 ribbon: one button whose onAction is Brivavia_Word.
        /// </summary>
        internal static string Word_2010 {
            get {
                return ResourceManager.GetString("Word_2010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The Excel 2007 ribbon: one button whose onAction is Brivavia_Excel.
        /// </summary>
        internal static string Excel_2007 {
            get {
                return ResourceManager.GetString("Excel_2007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The Excel 2010 ribbon: one button whose onAction is Brivavia_Excel.
        /// </summary>
        internal static string Excel_2010 {
            get {
                return ResourceManager.GetString("Excel_2010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The PowerPoint 2007 ribbon: one button whose onAction is Brivavia_PowerPoint.
        /// </summary>
        internal static string PowerPoint_2007 {
            get {
                return ResourceManager.GetString("PowerPoint_2007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The PowerPoint 2010 ribbon: one button whose onAction is Brivavia_PowerPoint.
        /// </summary>
        internal static string PowerPoint_2010 {
            get {
                return ResourceManager.GetString("PowerPoint_2010", resourceCulture);
            }
        }
    }
}
