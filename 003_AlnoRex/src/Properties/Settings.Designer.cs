//------------------------------------------------------------------------------
// Settings.settings as a class: the configuration client's user settings (last run version, server key and last user for the login, and the values the linked LicencingWindow (002) saves).
//------------------------------------------------------------------------------

namespace AlnoRex.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastRunVersion
        {
            get
            {
                return ((string)(this["LastRunVersion"]));
            }
            set
            {
                this["LastRunVersion"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ServerMacAddress
        {
            get
            {
                return ((string)(this["ServerMacAddress"]));
            }
            set
            {
                this["ServerMacAddress"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsername
        {
            get
            {
                return ((string)(this["LastUsername"]));
            }
            set
            {
                this["LastUsername"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicenceAppCode
        {
            get
            {
                return ((string)(this["LicenceAppCode"]));
            }
            set
            {
                this["LicenceAppCode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OrdersModule
        {
            get
            {
                return ((bool)(this["OrdersModule"]));
            }
            set
            {
                this["OrdersModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CollectionsModule
        {
            get
            {
                return ((bool)(this["CollectionsModule"]));
            }
            set
            {
                this["CollectionsModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool XVANModule
        {
            get
            {
                return ((bool)(this["XVANModule"]));
            }
            set
            {
                this["XVANModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InnerTransfersModule
        {
            get
            {
                return ((bool)(this["InnerTransfersModule"]));
            }
            set
            {
                this["InnerTransfersModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InventoriesModule
        {
            get
            {
                return ((bool)(this["InventoriesModule"]));
            }
            set
            {
                this["InventoriesModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PickingModule
        {
            get
            {
                return ((bool)(this["PickingModule"]));
            }
            set
            {
                this["PickingModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SupplierOrdersModule
        {
            get
            {
                return ((bool)(this["SupplierOrdersModule"]));
            }
            set
            {
                this["SupplierOrdersModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SupplierReceiptsModule
        {
            get
            {
                return ((bool)(this["SupplierReceiptsModule"]));
            }
            set
            {
                this["SupplierReceiptsModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReplacementModule
        {
            get
            {
                return ((bool)(this["ReplacementModule"]));
            }
            set
            {
                this["ReplacementModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LotsModule
        {
            get
            {
                return ((bool)(this["LotsModule"]));
            }
            set
            {
                this["LotsModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QuickPlanModule
        {
            get
            {
                return ((bool)(this["QuickPlanModule"]));
            }
            set
            {
                this["QuickPlanModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TruckGPSModule
        {
            get
            {
                return ((bool)(this["TruckGPSModule"]));
            }
            set
            {
                this["TruckGPSModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AppointmentsModule
        {
            get
            {
                return ((bool)(this["AppointmentsModule"]));
            }
            set
            {
                this["AppointmentsModule"] = value;
            }
        }
    }
}
