//------------------------------------------------------------------------------
// Settings.settings as a class: the user settings the back-office client reads and saves
// (report path, licence and server key, licensed module flags, last chosen browser views, and the
// last form and printer of the linked 006 print and lot screens).
//------------------------------------------------------------------------------

namespace AlnoRexUser.Properties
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
        public string RptPath
        {
            get
            {
                return ((string)(this["RptPath"]));
            }
            set
            {
                this["RptPath"] = value;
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

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastInventoryExportBrowserView
        {
            get
            {
                return ((string)(this["LastInventoryExportBrowserView"]));
            }
            set
            {
                this["LastInventoryExportBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastQuickDocBrowserView
        {
            get
            {
                return ((string)(this["LastQuickDocBrowserView"]));
            }
            set
            {
                this["LastQuickDocBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPurInvoicesBrowserView
        {
            get
            {
                return ((string)(this["LastPurInvoicesBrowserView"]));
            }
            set
            {
                this["LastPurInvoicesBrowserView"] = value;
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
        public string LastInvoiceForm
        {
            get
            {
                return ((string)(this["LastInvoiceForm"]));
            }
            set
            {
                this["LastInvoiceForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastInvoicePrinter
        {
            get
            {
                return ((string)(this["LastInvoicePrinter"]));
            }
            set
            {
                this["LastInvoicePrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastLabelForm
        {
            get
            {
                return ((string)(this["LastLabelForm"]));
            }
            set
            {
                this["LastLabelForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastLabelPrinter
        {
            get
            {
                return ((string)(this["LastLabelPrinter"]));
            }
            set
            {
                this["LastLabelPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastLotBrowserForm
        {
            get
            {
                return ((string)(this["LastLotBrowserForm"]));
            }
            set
            {
                this["LastLotBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastLotBrowserPrinter
        {
            get
            {
                return ((string)(this["LastLotBrowserPrinter"]));
            }
            set
            {
                this["LastLotBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastLotBrowserView
        {
            get
            {
                return ((string)(this["LastLotBrowserView"]));
            }
            set
            {
                this["LastLotBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastShelvesForm
        {
            get
            {
                return ((string)(this["LastShelvesForm"]));
            }
            set
            {
                this["LastShelvesForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastShelvesPrinter
        {
            get
            {
                return ((string)(this["LastShelvesPrinter"]));
            }
            set
            {
                this["LastShelvesPrinter"] = value;
            }
        }
    }
}
