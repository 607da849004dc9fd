namespace WelvoTec.Foundation {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelvoTec.Foundation.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        
        public static string AppDomainCreation {
            get {
                return ResourceManager.GetString("AppDomainCreation", resourceCulture);
            }
        }
        
        public static string AppDomainShutdown {
            get {
                return ResourceManager.GetString("AppDomainShutdown", resourceCulture);
            }
        }
        
        public static string AspNetCoreSessionTitle {
            get {
                return ResourceManager.GetString("AspNetCoreSessionTitle", resourceCulture);
            }
        }
        
        public static string AttachToProcessProfileeTitle {
            get {
                return ResourceManager.GetString("AttachToProcessProfileeTitle", resourceCulture);
            }
        }
        
        public static string AttachToProcessSessionTitle {
            get {
                return ResourceManager.GetString("AttachToProcessSessionTitle", resourceCulture);
            }
        }
        
        public static string Blocking {
            get {
                return ResourceManager.GetString("Blocking", resourceCulture);
            }
        }
        
        public static string BrowserNotFound {
            get {
                return ResourceManager.GetString("BrowserNotFound", resourceCulture);
            }
        }
        
        public static string DetachTimeout {
            get {
                return ResourceManager.GetString("DetachTimeout", resourceCulture);
            }
        }
        
        public static string ExceptionFilterWithMethod {
            get {
                return ResourceManager.GetString("ExceptionFilterWithMethod", resourceCulture);
            }
        }
        
        public static string ExecutableFileNotFound {
            get {
                return ResourceManager.GetString("ExecutableFileNotFound", resourceCulture);
            }
        }
        
        public static string ExecutableSessionTitle {
            get {
                return ResourceManager.GetString("ExecutableSessionTitle", resourceCulture);
            }
        }
        
        public static string IISApplicationsNotFound {
            get {
                return ResourceManager.GetString("IISApplicationsNotFound", resourceCulture);
            }
        }
        
        public static string IISConfigError {
            get {
                return ResourceManager.GetString("IISConfigError", resourceCulture);
            }
        }
        
        public static string IISExpressApplicationAssemblyNotFound {
            get {
                return ResourceManager.GetString("IISExpressApplicationAssemblyNotFound", resourceCulture);
            }
        }
        
        public static string IISExpressApplicationHostConfigNotFound {
            get {
                return ResourceManager.GetString("IISExpressApplicationHostConfigNotFound", resourceCulture);
            }
        }
        
        public static string IISExpressConfigError {
            get {
                return ResourceManager.GetString("IISExpressConfigError", resourceCulture);
            }
        }
        
        public static string IISExpressDirectoryNotFound {
            get {
                return ResourceManager.GetString("IISExpressDirectoryNotFound", resourceCulture);
            }
        }
        
        public static string IISExpressExecutableNotFound {
            get {
                return ResourceManager.GetString("IISExpressExecutableNotFound", resourceCulture);
            }
        }
        
        public static string IISExpressExitedUnexpectedly {
            get {
                return ResourceManager.GetString("IISExpressExitedUnexpectedly", resourceCulture);
            }
        }
        
        public static string IISExpressSessionTitle {
            get {
                return ResourceManager.GetString("IISExpressSessionTitle", resourceCulture);
            }
        }
        
        public static string IISExpressWebsiteNotFound {
            get {
                return ResourceManager.GetString("IISExpressWebsiteNotFound", resourceCulture);
            }
        }
        
        public static string IISManagementNotInstalled {
            get {
                return ResourceManager.GetString("IISManagementNotInstalled", resourceCulture);
            }
        }
        
        public static string IISProfilingStartFailed {
            get {
                return ResourceManager.GetString("IISProfilingStartFailed", resourceCulture);
            }
        }
        
        public static string IISSessionTitle {
            get {
                return ResourceManager.GetString("IISSessionTitle", resourceCulture);
            }
        }
        
        public static string JitCompilation {
            get {
                return ResourceManager.GetString("JitCompilation", resourceCulture);
            }
        }
        
        public static string LoadingAssembly {
            get {
                return ResourceManager.GetString("LoadingAssembly", resourceCulture);
            }
        }
        
        public static string LoadingModule {
            get {
                return ResourceManager.GetString("LoadingModule", resourceCulture);
            }
        }
        
        public static string NewerIISVersionRequired {
            get {
                return ResourceManager.GetString("NewerIISVersionRequired", resourceCulture);
            }
        }
        
        public static string NoRuntimesAttached {
            get {
                return ResourceManager.GetString("NoRuntimesAttached", resourceCulture);
            }
        }
        
        public static string PlusXOthers {
            get {
                return ResourceManager.GetString("PlusXOthers", resourceCulture);
            }
        }
        
        public static string ResetPowerPlanFailed {
            get {
                return ResourceManager.GetString("ResetPowerPlanFailed", resourceCulture);
            }
        }
        
        public static string ServiceSessionTitle {
            get {
                return ResourceManager.GetString("ServiceSessionTitle", resourceCulture);
            }
        }
        
        public static string Sleeping {
            get {
                return ResourceManager.GetString("Sleeping", resourceCulture);
            }
        }
        
        public static string WaitingForInputOutput {
            get {
                return ResourceManager.GetString("WaitingForInputOutput", resourceCulture);
            }
        }
        
        public static string WaitingForSynchronization {
            get {
                return ResourceManager.GetString("WaitingForSynchronization", resourceCulture);
            }
        }
        
        public static string WaitingForUserInteraction {
            get {
                return ResourceManager.GetString("WaitingForUserInteraction", resourceCulture);
            }
        }
        
        public static string WindowsProcessActivationServiceNotInstalled {
            get {
                return ResourceManager.GetString("WindowsProcessActivationServiceNotInstalled", resourceCulture);
            }
        }
        
        public static string WindowsServiceNotFound {
            get {
                return ResourceManager.GetString("WindowsServiceNotFound", resourceCulture);
            }
        }
        
        public static string WindowsServiceStartFailed {
            get {
                return ResourceManager.GetString("WindowsServiceStartFailed", resourceCulture);
            }
        }
        
        public static string WindowsServiceTimeout {
            get {
                return ResourceManager.GetString("WindowsServiceTimeout", resourceCulture);
            }
        }
        
        public static string WorkingDirectoryNotFound {
            get {
                return ResourceManager.GetString("WorkingDirectoryNotFound", resourceCulture);
            }
        }
    }
}
