//------------------------------------------------------------------------------
// Settings.settings as a class: the workflows client's user settings (report folder, server key,
// last user and department for the login, the last form/printer/view of each browser and of the
// final document), and the values the linked PrintWindow (006) and LicencingWindow (002) save.
//------------------------------------------------------------------------------

namespace AlnoRexWorkflows.Properties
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
        public string LastDepartment
        {
            get
            {
                return ((string)(this["LastDepartment"]));
            }
            set
            {
                this["LastDepartment"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastFinalDepID
        {
            get
            {
                return ((string)(this["LastFinalDepID"]));
            }
            set
            {
                this["LastFinalDepID"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastFinalPrinter
        {
            get
            {
                return ((string)(this["LastFinalPrinter"]));
            }
            set
            {
                this["LastFinalPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastFinalForm
        {
            get
            {
                return ((string)(this["LastFinalForm"]));
            }
            set
            {
                this["LastFinalForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastControlBrowserForm
        {
            get
            {
                return ((string)(this["LastControlBrowserForm"]));
            }
            set
            {
                this["LastControlBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastControlBrowserPrinter
        {
            get
            {
                return ((string)(this["LastControlBrowserPrinter"]));
            }
            set
            {
                this["LastControlBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastControlBrowserView
        {
            get
            {
                return ((string)(this["LastControlBrowserView"]));
            }
            set
            {
                this["LastControlBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastControlReceiptsBrowserForm
        {
            get
            {
                return ((string)(this["LastControlReceiptsBrowserForm"]));
            }
            set
            {
                this["LastControlReceiptsBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastControlReceiptsBrowserPrinter
        {
            get
            {
                return ((string)(this["LastControlReceiptsBrowserPrinter"]));
            }
            set
            {
                this["LastControlReceiptsBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastControlReceiptsBrowserView
        {
            get
            {
                return ((string)(this["LastControlReceiptsBrowserView"]));
            }
            set
            {
                this["LastControlReceiptsBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOrderDepartmentBrowserForm
        {
            get
            {
                return ((string)(this["LastOrderDepartmentBrowserForm"]));
            }
            set
            {
                this["LastOrderDepartmentBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOrderDepartmentBrowserPrinter
        {
            get
            {
                return ((string)(this["LastOrderDepartmentBrowserPrinter"]));
            }
            set
            {
                this["LastOrderDepartmentBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOrderDepartmentBrowserView
        {
            get
            {
                return ((string)(this["LastOrderDepartmentBrowserView"]));
            }
            set
            {
                this["LastOrderDepartmentBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOrderFromDepartmentBrowserForm
        {
            get
            {
                return ((string)(this["LastOrderFromDepartmentBrowserForm"]));
            }
            set
            {
                this["LastOrderFromDepartmentBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOrderFromDepartmentBrowserPrinter
        {
            get
            {
                return ((string)(this["LastOrderFromDepartmentBrowserPrinter"]));
            }
            set
            {
                this["LastOrderFromDepartmentBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOrderFromDepartmentBrowserView
        {
            get
            {
                return ((string)(this["LastOrderFromDepartmentBrowserView"]));
            }
            set
            {
                this["LastOrderFromDepartmentBrowserView"] = value;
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
