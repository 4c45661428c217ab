/*
 * Declares constant holders: a module number, length bounds for auto-code arrays and the string
 * names of UI commands. Every class except gbModules has a private constructor, so no instance can
 * be made outside it and members are reached through the class name.
 */
using System;
using sys = System;

namespace EvriNo.Base
{
    public class gbModules
    {
        public const int Core = 1;
    }

    public class gbBase
    {
        /// <summary>
        /// Private and empty, and gbBase declares no other members, so nothing outside it can
        /// create or use it.
        /// </summary>
        private gbBase()
        {
        }

    }

    public class gbAutoCode
    {
        /// <summary>
        /// As constants these bounds are compiled into every assembly that reads them, so changing
        /// them needs those assemblies rebuilt.
        /// </summary>
        public const Int16 minAutoCodeArrayLength = 3;
        public const Int16 maxAutoCodeArrayLength = 10;
        private gbAutoCode()
        {
        }
    }

    /// <summary>
    /// Each value is the same text as its constant's name, so a received command string can be
    /// matched against these directly.
    /// </summary>
    public class gbUICommandNames
    {
        public const string New = "New";
        public const string Delete = "Delete";
        public const string Find = "Find";
        public const string SaveAndClose = "SaveAndClose";
        public const string SaveAndStay = "SaveAndStay";
        public const string Reload = "Reload";
        public const string Done = "Done";
        public const string Clear = "Clear";
        public const string Copy = "Copy";
        public const string CopySel = "CopySel";
        public const string DocumentsCmd = "DocumentsCmd";
        public const string First = "First";
        public const string Last = "Last";
        public const string Previous = "Previous";
        public const string Next = "Next";
        public const string Print = "Print";
        public const string Edit = "Edit";
        public const string Browse = "Browse";
        public const string Messages = "Messages";
        public const string FocusDetailGrid = "FocusDetailGrid";
        public const string FocusHeader = "FocusHeader";
        public const string DynamicViews = "DynamicViews";
        public const string DynamicDetails = "DynamicDetails";
        public const string RefreshData = "RefreshData";
        public const string SetGrdFocus = "SetGrdFocus";
        public const string SetFilterFocus = "SetFilterFocus";
        public const string OpenMoreFilters = "OpenMoreFilters";
        public const string ChangeValidFrom = "ChangeValidFrom";
        public const string ViewHistoryValue = "ViewHistoryValue";
        public const string TemplateApply = "TemplateApply";
        public const string TemplateCancel = "TemplateCancel";
        public const string ChargesPerWage = "ChargesPerWage";
        public const string CustomExport = "CustomExport";
        public const string CustomImport = "CustomImport";
        private gbUICommandNames()
        {
        }
    }
}
