//------------------------------------------------------------------------------
// Settings.settings as a class: the user settings the WMS client reads and saves.
//------------------------------------------------------------------------------

namespace AlnoRexWMS.Properties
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
        public string LastAreasBrowserForm
        {
            get
            {
                return ((string)(this["LastAreasBrowserForm"]));
            }
            set
            {
                this["LastAreasBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastAreasBrowserPrinter
        {
            get
            {
                return ((string)(this["LastAreasBrowserPrinter"]));
            }
            set
            {
                this["LastAreasBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastAreasBrowserView
        {
            get
            {
                return ((string)(this["LastAreasBrowserView"]));
            }
            set
            {
                this["LastAreasBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastInventoryCommandBrowserForm
        {
            get
            {
                return ((string)(this["LastInventoryCommandBrowserForm"]));
            }
            set
            {
                this["LastInventoryCommandBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastInventoryCommandBrowserPrinter
        {
            get
            {
                return ((string)(this["LastInventoryCommandBrowserPrinter"]));
            }
            set
            {
                this["LastInventoryCommandBrowserPrinter"] = value;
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
        public string LastInvoicesBrowserForm
        {
            get
            {
                return ((string)(this["LastInvoicesBrowserForm"]));
            }
            set
            {
                this["LastInvoicesBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastInvoicesBrowserPrinter
        {
            get
            {
                return ((string)(this["LastInvoicesBrowserPrinter"]));
            }
            set
            {
                this["LastInvoicesBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastInvoicesBrowserView
        {
            get
            {
                return ((string)(this["LastInvoicesBrowserView"]));
            }
            set
            {
                this["LastInvoicesBrowserView"] = value;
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
        public string LastPackagingBrowserView
        {
            get
            {
                return ((string)(this["LastPackagingBrowserView"]));
            }
            set
            {
                this["LastPackagingBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPackagingForm
        {
            get
            {
                return ((string)(this["LastPackagingForm"]));
            }
            set
            {
                this["LastPackagingForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPackagingLabelForm
        {
            get
            {
                return ((string)(this["LastPackagingLabelForm"]));
            }
            set
            {
                this["LastPackagingLabelForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPackagingLabelPrinter
        {
            get
            {
                return ((string)(this["LastPackagingLabelPrinter"]));
            }
            set
            {
                this["LastPackagingLabelPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPackagingPrinter
        {
            get
            {
                return ((string)(this["LastPackagingPrinter"]));
            }
            set
            {
                this["LastPackagingPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPalletBrowserForm
        {
            get
            {
                return ((string)(this["LastPalletBrowserForm"]));
            }
            set
            {
                this["LastPalletBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPalletBrowserPrinter
        {
            get
            {
                return ((string)(this["LastPalletBrowserPrinter"]));
            }
            set
            {
                this["LastPalletBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPalletBrowserView
        {
            get
            {
                return ((string)(this["LastPalletBrowserView"]));
            }
            set
            {
                this["LastPalletBrowserView"] = value;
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
        public string LastSNBrowserForm
        {
            get
            {
                return ((string)(this["LastSNBrowserForm"]));
            }
            set
            {
                this["LastSNBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSNBrowserPrinter
        {
            get
            {
                return ((string)(this["LastSNBrowserPrinter"]));
            }
            set
            {
                this["LastSNBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSNBrowserView
        {
            get
            {
                return ((string)(this["LastSNBrowserView"]));
            }
            set
            {
                this["LastSNBrowserView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastShelvesBrowserForm
        {
            get
            {
                return ((string)(this["LastShelvesBrowserForm"]));
            }
            set
            {
                this["LastShelvesBrowserForm"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastShelvesBrowserPrinter
        {
            get
            {
                return ((string)(this["LastShelvesBrowserPrinter"]));
            }
            set
            {
                this["LastShelvesBrowserPrinter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastShelvesBrowserView
        {
            get
            {
                return ((string)(this["LastShelvesBrowserView"]));
            }
            set
            {
                this["LastShelvesBrowserView"] = value;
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
        [global::System.Configuration.DefaultSettingValueAttribute("Pallet")]
        public string PalletModule
        {
            get
            {
                return ((string)(this["PalletModule"]));
            }
            set
            {
                this["PalletModule"] = value;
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
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OrganotikiClientUrl
        {
            get
            {
                return ((string)(this["OrganotikiClientUrl"]));
            }
            set
            {
                this["OrganotikiClientUrl"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PackageModule
        {
            get
            {
                return ((bool)(this["PackageModule"]));
            }
            set
            {
                this["PackageModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PalletModuleEnabled
        {
            get
            {
                return ((bool)(this["PalletModuleEnabled"]));
            }
            set
            {
                this["PalletModuleEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool QualityCheckModule
        {
            get
            {
                return ((bool)(this["QualityCheckModule"]));
            }
            set
            {
                this["QualityCheckModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SerialNumberModule
        {
            get
            {
                return ((bool)(this["SerialNumberModule"]));
            }
            set
            {
                this["SerialNumberModule"] = value;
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
