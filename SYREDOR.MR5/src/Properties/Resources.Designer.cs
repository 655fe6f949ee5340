namespace SYREDOR.MR5.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурсов .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SYREDOR.MR5.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.BlockLibrary.xml.
        /// </summary>
        public static string BlockLib {
            get {
                return ResourceManager.GetString("BlockLib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap compileanddownload {
            get {
                object obj = ResourceManager.GetObject("compileanddownload", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        public static global::System.Drawing.Icon config {
            get {
                object obj = ResourceManager.GetObject("config", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap copy {
            get {
                object obj = ResourceManager.GetObject("copy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap cut {
            get {
                object obj = ResourceManager.GetObject("cut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap filenew {
            get {
                object obj = ResourceManager.GetObject("filenew", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap fileopen {
            get {
                object obj = ResourceManager.GetObject("fileopen", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap fileopenproject {
            get {
                object obj = ResourceManager.GetObject("fileopenproject", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap filesave {
            get {
                object obj = ResourceManager.GetObject("filesave", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap filesaveproject {
            get {
                object obj = ResourceManager.GetObject("filesaveproject", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap go {
            get {
                object obj = ResourceManager.GetObject("go", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap go1 {
            get {
                object obj = ResourceManager.GetObject("go1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ja {
            get {
                object obj = ResourceManager.GetObject("ja", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap js {
            get {
                object obj = ResourceManager.GetObject("js", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        public static global::System.Drawing.Icon measuring {
            get {
                object obj = ResourceManager.GetObject("measuring", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МРЗ-03_про(34).aj.
        /// </summary>
        public static string MPZ_03ProAJ {
            get {
                return ResourceManager.GetString("MPZ_03ProAJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap mr100 {
            get {
                object obj = ResourceManager.GetObject("mr100", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР501-v2.61.aj.
        /// </summary>
        public static string MR5_50_AJ {
            get {
                return ResourceManager.GetString("MR5_50_AJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.61.conf.
        /// </summary>
        public static string MR5_50_All_Configuration {
            get {
                return ResourceManager.GetString("MR5_50_All_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.61_2013-10-07.xml.
        /// </summary>
        public static string MR5_50_Configuration {
            get {
                return ResourceManager.GetString("MR5_50_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.61_2013-10-07_Main.xml.
        /// </summary>
        public static string MR5_50_Main {
            get {
                return ResourceManager.GetString("MR5_50_Main", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.Mr500-v2.61_2013-10-07_Res.xml.
        /// </summary>
        public static string MR5_50_Res {
            get {
                return ResourceManager.GetString("MR5_50_Res", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.61.sj.
        /// </summary>
        public static string MR5_50_SJ {
            get {
                return ResourceManager.GetString("MR5_50_SJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.65.aj.
        /// </summary>
        public static string MR5_55_AJ {
            get {
                return ResourceManager.GetString("MR5_55_AJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.65.conf.
        /// </summary>
        public static string MR5_55_All_Conf {
            get {
                return ResourceManager.GetString("MR5_55_All_Conf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.65.xml.
        /// </summary>
        public static string MR5_55_Conf {
            get {
                return ResourceManager.GetString("MR5_55_Conf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.65.sj.
        /// </summary>
        public static string MR5_55_SJ {
            get {
                return ResourceManager.GetString("MR5_55_SJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.61.aj.
        /// </summary>
        public static string MR5_60_AJ {
            get {
                return ResourceManager.GetString("MR5_60_AJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.61_2013-10-07_Main.xml.
        /// </summary>
        public static string MR5_60_Main {
            get {
                return ResourceManager.GetString("MR5_60_Main", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.Mr500-v2.61_2013-10-07_Res.xml.
        /// </summary>
        public static string MR5_60_Res {
            get {
                return ResourceManager.GetString("MR5_60_Res", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.61.sj.
        /// </summary>
        public static string MR5_60_SJ {
            get {
                return ResourceManager.GetString("MR5_60_SJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.МР5_70.Properties.МР500-v2.70.aj.
        /// </summary>
        public static string MR5_70_AJ {
            get {
                return ResourceManager.GetString("MR5_70_AJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.70.conf.
        /// </summary>
        public static string MR5_70_All_Configuration {
            get {
                return ResourceManager.GetString("MR5_70_All_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.70.xml.
        /// </summary>
        public static string MR5_70_Configuration {
            get {
                return ResourceManager.GetString("MR5_70_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.70_2013-10-07_Main.xml.
        /// </summary>
        public static string MR5_70_Main {
            get {
                return ResourceManager.GetString("MR5_70_Main", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.Mr500-v2.70_2013-10-07_Res.xml.
        /// </summary>
        public static string MR5_70_Res
        {
            get
            {
                return ResourceManager.GetString("MR5_70_Res", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.Mr700v2.Properties.МР500-v2.70.sj.
        /// </summary>
        public static string MR5_70_SJ
        {
            get
            {
                return ResourceManager.GetString("MR5_70_SJ", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.MR5.Properties.МР500-v2.75_2015-24-06_AllGroup.xml.
        /// </summary>
        public static string MR5_75_AllGroup {
            get {
                return ResourceManager.GetString("MR5_75_AllGroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.MR5.Properties.МР500-v2.75_2015-24-06_Group.xml.
        /// </summary>
        public static string MR5_75_Group {
            get {
                return ResourceManager.GetString("MR5_75_Group", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.MR5.Properties.МР500-v2.75_2015-24-06_Main.xml.
        /// </summary>
        public static string MR5_75_Main {
            get {
                return ResourceManager.GetString("MR5_75_Main", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.MR5.Properties.МР500-v2.75_2015-24-06_Res.xml.
        /// </summary>
        public static string MR5_75_Res {
            get {
                return ResourceManager.GetString("MR5_75_Res", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.MR5.Properties.МР500-v2.70.aj.
        /// </summary>
        public static string MR5_75AJ
        {
            get
            {
                return ResourceManager.GetString("MR5_75AJ", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на SYREDOR.MR5.Properties.МР500-v2.70.sj.
        /// </summary>
        public static string MR5_75SJ {
            get {
                return ResourceManager.GetString("MR5_75SJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap openfromdevicebmp {
            get {
                object obj = ResourceManager.GetObject("openfromdevicebmp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        public static global::System.Drawing.Icon oscilloscope {
            get {
                object obj = ResourceManager.GetObject("oscilloscope", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap paste {
            get {
                object obj = ResourceManager.GetObject("paste", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap print {
            get {
                object obj = ResourceManager.GetObject("print", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        public static global::System.Drawing.Icon programming {
            get {
                object obj = ResourceManager.GetObject("programming", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap startEmul {
            get {
                object obj = ResourceManager.GetObject("startEmul", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap stop {
            get {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap stop1 {
            get {
                object obj = ResourceManager.GetObject("stop1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap zoomin {
            get {
                object obj = ResourceManager.GetObject("zoomin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap zoomout {
            get {
                object obj = ResourceManager.GetObject("zoomout", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
