/*
 * Abstract logger item that adds an explicit flag to slMessageLoggerItem.
 */
using System;
using System.Security.Permissions;
using DalreTix.Base;
using DalreTix.Base.Trace;

namespace EvriNo.Base.Trace {
    [Serializable]
    public abstract class gbMessageLoggerItem : slMessageLoggerItem {
        private bool _IsExplicit;

        public bool IsExplicit { get => _IsExplicit; set => _IsExplicit = value; }
        /// <summary>
        /// Subclasses build the message text from a module code and a message code.
        /// </summary>
        public abstract string GetQualifiedMessage(int moduleCode, int messageCode);
    }
}
