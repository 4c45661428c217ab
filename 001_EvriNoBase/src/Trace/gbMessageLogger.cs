/*
 * Keeps an ordered list of typed messages, each carrying a kind, module and message codes, entity
 * text, qualifier, description and a running number. AddMessage builds items through
 * CreateMessageLoggerItem, composes the final description and then drops any item that
 * MessageExists reports as already present, and Merge copies another logger's items through the
 * same duplicate check. Query methods filter by kind and sort by number, and GetAllMessages and
 * the DataSet constructor write and read the same seven-column "MessageLogger" table. ModuleCode
 * is not one of those columns, so it is neither written nor read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.Trace;
using EvriNo.Base.Trace;

namespace EvriNo.Base.Trace
{
    [Serializable()]
    public abstract class gbMessageLogger<TMessageLoggerItem> : IslMessageLogger where TMessageLoggerItem : gbMessageLoggerItem, new()
    {
        #region Listener methods

        #region List<slMessageLoggerItem> IslMessageLogger.Messages

        // This property is implemented, because this is the way to expose
        // the messages as slMessageLoggerItem members
        List<slMessageLoggerItem> IslMessageLogger.Messages
        {
            get
            {
                // ToList builds a fresh list on every call, so adding to or removing from the
                // result leaves Messages unchanged.
                return this.Messages.Select(p => (slMessageLoggerItem)p).ToList();
            }
        }

        #endregion

        #endregion

        #region Properties

        #region List<TMessageLoggerItem> Messages

        /// <summary>
        /// The constructors always assign a new list, and every method reads Messages without a
        /// null check, so it must never be set to null.
        /// </summary>
        private List<TMessageLoggerItem> _Messages;

        public List<TMessageLoggerItem> Messages
        {
            get { return _Messages; }
            set { _Messages = value; }
        }

        #endregion

        #endregion

        #region Constructors
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public gbMessageLogger()
        {
            // Initialize the list of messages
            this.Messages = new List<TMessageLoggerItem>();
        }

        /// <summary>
        /// Creates the logger from the rows of a message logger data set.
        /// </summary>
        /// <param name="dsMessageLogger"></param>
        public gbMessageLogger(DataSet dsMessageLogger)
        {
            // Initialize the list of messages
            this.Messages = new List<TMessageLoggerItem>();

            // Any missing table or column makes the constructor return silently with an empty list
            // rather than throw; all seven columns must be present before any row is read.
            if (!dsMessageLogger.Tables.Contains("MessageLogger")) return;
            if (!dsMessageLogger.Tables["MessageLogger"].Columns.Contains("Kind")) return;
            if (!dsMessageLogger.Tables["MessageLogger"].Columns.Contains("MessageCode")) return;
            if (!dsMessageLogger.Tables["MessageLogger"].Columns.Contains("EntityText")) return;
            if (!dsMessageLogger.Tables["MessageLogger"].Columns.Contains("MessageFullCode")) return;
            if (!dsMessageLogger.Tables["MessageLogger"].Columns.Contains("MessageQualifier")) return;
            if (!dsMessageLogger.Tables["MessageLogger"].Columns.Contains("MessageDescription")) return;
            if (!dsMessageLogger.Tables["MessageLogger"].Columns.Contains("MessageNumber")) return;

            // Convert the DataTable rows into gbMessageLoggerItem objects
            foreach (DataRow dr in dsMessageLogger.Tables["MessageLogger"].Rows)
            {
                TMessageLoggerItem mi = new TMessageLoggerItem();

                // Kind is stored as a 16-bit number and cast back to the enum, matching the Int16
                // column that GetAllMessages writes.
                mi.SLKind = (slMessageLoggerItemKind)Convert.ToInt16(dr["Kind"]);
                mi.MessageCode = Convert.ToInt32(dr["MessageCode"]);
                // Text columns go through ToString, so a DBNull cell becomes an empty string
                // rather than null.
                mi.EntityText = dr["EntityText"].ToString();
                mi.MessageFullCode = dr["MessageFullCode"].ToString();
                mi.MessageQualifier = dr["MessageQualifier"].ToString();
                mi.MessageDescription = dr["MessageDescription"].ToString();
                // The stored MessageNumber is kept as-is rather than renumbered, so numbers loaded
                // here can repeat numbers that AddMessage assigns later.
                mi.MessageNumber = Convert.ToInt32(dr["MessageNumber"]);

                // Loaded rows bypass MessageExists, so duplicate rows in the table stay duplicated
                // here.
                this.Messages.Add(mi);
            }
        }

        #endregion

        #region Member functions

        #region bool ContainsItems(slMessageLoggerItemKind itemKind)

        internal bool ContainsItems(slMessageLoggerItemKind itemKind)
        {
            // Any returns false on an empty list, so every Has* check is false for a new logger.
            if (this.Messages.Any(p => p.SLKind == itemKind)) return true; else return false;
        }

        #endregion

        #region string GetExceptionMessage()

        public string GetExceptionMessage()
        {
            return null;
        }

        #endregion

        #region bool HasErrors()

        public bool HasErrors()
        {
            if (this.ContainsItems(slMessageLoggerItemKind.Error)) return true; else return false;
        }

        #endregion

        #region bool HasWarnings()

        public bool HasWarnings()
        {
            if (this.ContainsItems(slMessageLoggerItemKind.Warning)) return true; else return false;
        }

        #endregion

        #region bool HasInformation()

        public bool HasInformation()
        {
            if (this.ContainsItems(slMessageLoggerItemKind.Information)) return true; else return false;
        }

        #endregion

        #region bool HasQuestions()

        public bool HasQuestions()
        {
            if (this.ContainsItems(slMessageLoggerItemKind.Question)) return true; else return false;
        }

        #endregion

        #region List<TMessageLoggerItem> GetMessages(slMessageLoggerItemKind[] itemKinds)

        /// <summary>
        /// Null or empty kinds return the live Messages list itself, unsorted, so changes to it
        /// change the logger; a real filter returns a new list sorted by MessageNumber.
        /// </summary>
        public List<TMessageLoggerItem> GetMessages(slMessageLoggerItemKind[] itemKinds)
        {
            IEnumerable<TMessageLoggerItem> messagelist;

            if (itemKinds == null || itemKinds.Count() == 0) return this.Messages; else
            {
                // OrderBy is stable, so two items with the same number keep their list order.
                messagelist = this.Messages.FindAll(p => (itemKinds.Contains(p.SLKind))).OrderBy(s => s.MessageNumber);
                return messagelist.ToList();
            }
        }

        #endregion

        #region List<TMessageLoggerItem> GetMessagesSortedByKind(slMessageLoggerItemKind[] itemKinds)

        /// <summary>
        /// Without a filter, items are grouped by the enum's numeric kind and then numbered within
        /// each group; with a filter, only MessageNumber orders them, so kinds interleave. For
        /// example, Error 3 and Warning 1 come back as Warning 1 and then Error 3. Both paths
        /// return a new list.
        /// </summary>
        public List<TMessageLoggerItem> GetMessagesSortedByKind(slMessageLoggerItemKind[] itemKinds)
        {
            IEnumerable<TMessageLoggerItem> messagelist;

            if (itemKinds == null || itemKinds.Count() == 0) messagelist = this.Messages.FindAll(p => true).OrderBy(s => s.SLKind).ThenBy(s => s.MessageNumber);
            else messagelist = this.Messages.FindAll(p => (itemKinds.Contains(p.SLKind))).OrderBy(s => s.MessageNumber);

            return messagelist.ToList();
        }

        #endregion

        #region List<TMessageLoggerItem> GetErrorMessages()

        public List<TMessageLoggerItem> GetErrorMessages()
        {
            // A one-element filter always takes the sorting branch of GetMessages, so this returns
            // a new list and never the live one.
            return GetMessages(new slMessageLoggerItemKind[]{slMessageLoggerItemKind.Error});
        }

        #endregion

        #region List<TMessageLoggerItem> GetWarningMessages()

        public List<TMessageLoggerItem> GetWarningMessages()
        {
            return GetMessages(new slMessageLoggerItemKind[] { slMessageLoggerItemKind.Warning });
        }

        #endregion

        #region List<TMessageLoggerItem> GetInformationMessages()

        public List<TMessageLoggerItem> GetInformationMessages()
        {
            return GetMessages(new slMessageLoggerItemKind[] { slMessageLoggerItemKind.Information });
        }

        #endregion

        #region List<TMessageLoggerItem> GetQuestionMessages()

        public List<TMessageLoggerItem> GetQuestionMessages()
        {
            return GetMessages(new slMessageLoggerItemKind[] { slMessageLoggerItemKind.Question });
        }

        #endregion

        #region virtual void ValidateBeforeReportError()

        protected virtual void ValidateBeforeReportError()
        {
        }

        #endregion

        #region TMessageLoggerItem CreateMessageLoggerItem(int moduleCode, int messageCode, slMessageLoggerItemKind kind, params object[] args)

        /// <summary>
        /// Creates a new message logger item.
        /// </summary>
        /// <param name="moduleCode">Module code.</param>
        /// <param name="messageCode">Message code.</param>
        /// <param name="kind">Message kind.</param>
        /// <param name="args">The list of arguments.</param>
        /// <remarks>
        /// The method expects at least one argument.
        /// The first argument should be the EntityText.
        /// The second argument should be the MessageQualifier.
        /// The third argument should be the MessageDescription.
        /// The rest of the arguments - if any - are ignored.
        /// </remarks>
        private TMessageLoggerItem CreateMessageLoggerItem(int moduleCode, int messageCode, slMessageLoggerItemKind kind, params object[] args)
        {
            List<object> arguments = new List<object>(args);
            
            TMessageLoggerItem mli = new TMessageLoggerItem
                                                       {
                                                           ModuleCode = moduleCode,
                                                           MessageCode = messageCode,
                                                           SLKind = kind
                                                       };

            try
            {
                // With no arguments, EntityText keeps the item type's own default, and
                // Convert.ToString turns a null argument into an empty string.
                if (args.Count() > 0)
                {
                    mli.EntityText = Convert.ToString(args[0]);
                }
            }
            catch
            {
                mli.EntityText = String.Empty;
            }

            try
            {
                if (args.Count() > 1)
                {
                    // With fewer than two arguments, the qualifier falls back to EntityText, which
                    // is empty or unset when no arguments were passed.
                    mli.MessageQualifier = Convert.ToString(args[1]);
                }
                else
                {
                    mli.MessageQualifier = mli.EntityText;
                }
            }
            catch
            {
                mli.MessageQualifier = mli.EntityText;
            }

            try
            {
                // A missing third argument leaves MessageDescription at the item's default;
                // AddMessage later appends it after the main text.
                if (args.Count() > 2)
                {
                    mli.MessageDescription = Convert.ToString(args[2]);
                }
            }
            catch
            {
            }

            // Set message numbering
            mli.MessageNumber = this.Messages.Count + 1;

            // Format the message full code
            try
            {
                // Only positive message codes get a full code, so the string overload of
                // AddMessage, which passes -1, leaves MessageFullCode unset.
                if (messageCode > 0)
                {
                    // The module code is padded with '0' to 2 and the message code to 5 by
                    // gbSys.PadString, and the two are joined by a colon.
                    mli.MessageFullCode = gbSys.PadString(Convert.ToString(mli.ModuleCode), '0', 2, true) + ":" + gbSys.PadString(Convert.ToString(mli.MessageCode), '0', 5, true);
                }
            }
            catch
            {
                mli.MessageFullCode = String.Empty;
            }

            return mli;
        }

        #endregion

        #region void AddMessage(int messageCode, int moduleCode, slMessageLoggerItemKind kind, params object[] args)

        /// <summary>
        /// Adds a message to the container.
        /// </summary>
        /// <param name="messageCode"></param>
        /// <param name="moduleCode"></param>
        /// <param name="kind"></param>
        /// <param name="args">The message arguments itself: EntityText, MessageQualifier, MessageDescription.</param>
        public void AddMessage(int messageCode, int moduleCode, slMessageLoggerItemKind kind, params object[] args)
        {
            // The public parameter order is messageCode first, then moduleCode, while
            // CreateMessageLoggerItem takes moduleCode first; the call swaps them back.
            TMessageLoggerItem mli = CreateMessageLoggerItem(moduleCode, messageCode, kind, args);
            
            // Add the message to the logger, but only if such a message is not yet added
            string entityText = String.Empty;
            if (!String.IsNullOrEmpty(mli.EntityText))
            {
                // The entity text is wrapped in the gbCommonDelims square-bracket delimiters and
                // followed by a space, so it leads the description.
                entityText = gbCommonDelims.sqBracketLeft + mli.EntityText + gbCommonDelims.sqBracketRight + " ";
            }
            // The final text is [entity] + qualified message + " " + the third argument. The
            // duplicate check compares this composed text, so it must be built before
            // MessageExists runs.
            mli.MessageDescription = entityText + mli.GetQualifiedMessage(moduleCode, messageCode) + " " + mli.MessageDescription;
            // Trim removes the trailing space that remains when there is no third argument and the
            // leading space when the qualified message is empty.
            mli.MessageDescription = mli.MessageDescription.Trim();
            // A rejected duplicate does not consume a number, because MessageNumber was taken from
            // the count before the add.
            if (!MessageExists(mli)) this.Messages.Add(mli);
        }

        public void AddMessage(string message, slMessageLoggerItemKind kind, params object[] args)
        {
            // Do nothing if the message is empty
            if (String.IsNullOrEmpty(message)) return;

            // The gbModules.Core module and message code -1 are used, so such items have no full
            // code and compare equal only to other free-text items.
            TMessageLoggerItem mli = CreateMessageLoggerItem(gbModules.Core, -1, kind, args);
            
            // Add the message to the logger, but only if such a message is not yet added
            string entityText = String.Empty;
            if (!String.IsNullOrEmpty(mli.EntityText))
            {
                entityText = gbCommonDelims.sqBracketLeft + mli.EntityText + gbCommonDelims.sqBracketRight + " ";
            }
            // This gives the same layout as the coded overload, but the caller's text stands in
            // for the qualified message.
            mli.MessageDescription = entityText + message + " " + mli.MessageDescription;
            mli.MessageDescription = mli.MessageDescription.Trim();
            if (!MessageExists(mli)) this.Messages.Add(mli);
        }

        #endregion

        #region void Merge(gbMessageLogger<TMessageLoggerItem> logger)

        /// <summary>
        /// Merges another MessageLogger into this one.
        /// </summary>
        /// <param name="logger"></param>
        public void Merge(gbMessageLogger<TMessageLoggerItem> logger)
        {
            // Each item is copied rather than shared and renumbered after this logger's current
            // items. If this logger holds 4 messages, the first new copy gets number 5.
            foreach (TMessageLoggerItem mi in logger.Messages)
            {
                // MessageFullCode is copied rather than rebuilt, and the description is trimmed so
                // that it matches the form AddMessage stores.
                TMessageLoggerItem newMI = new TMessageLoggerItem
                                                          {
                                                              SLKind = mi.SLKind, 
                                                              ModuleCode = mi.ModuleCode, 
                                                              MessageCode = mi.MessageCode, 
                                                              EntityText = mi.EntityText, 
                                                              MessageQualifier = mi.MessageQualifier, 
                                                              MessageDescription = mi.MessageDescription.Trim(), 
                                                              MessageFullCode = mi.MessageFullCode, 
                                                              MessageNumber = this.Messages.Count() + 1
                                                          };

                // Add only if this is not a duplicated message
                if (!MessageExists(newMI))
                {
                    // As with AddMessage, a skipped duplicate leaves the count unchanged, so the
                    // next copy reuses the same number.
                    this.Messages.Add(newMI);
                }
            }
        }

        #endregion

        #region void Merge(gbMessageLogger<TMessageLoggerItem> logger, List<slMessageLoggerItemKind> mergeKinds)

        /// <summary>
        /// Merges specific kinds of messages from another MessageLogger into this one.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="mergeKinds"></param>
        public void Merge(gbMessageLogger<TMessageLoggerItem> logger, List<slMessageLoggerItemKind> mergeKinds)
        {
            foreach (TMessageLoggerItem mi in logger.Messages)
            {
                // Items whose kind is not listed are skipped before any copy is made; an empty
                // list merges nothing.
                if (!mergeKinds.Contains(mi.SLKind)) continue;

                TMessageLoggerItem newMI = new TMessageLoggerItem
                {
                    SLKind = mi.SLKind,
                    ModuleCode = mi.ModuleCode,
                    MessageCode = mi.MessageCode,
                    EntityText = mi.EntityText,
                    MessageQualifier = mi.MessageQualifier,
                    MessageDescription = mi.MessageDescription.Trim(),
                    MessageFullCode = mi.MessageFullCode,
                    MessageNumber = this.Messages.Count() + 1
                };

                // Add only if this is not a duplicated message
                if (!MessageExists(newMI))
                {
                    this.Messages.Add(newMI);
                }
            }
        }

        #endregion


        #region bool MessageExists(TMessageLoggerItem mi)

        private bool MessageExists(TMessageLoggerItem mi)
        {
            // Kind, both codes, entity text and qualifier must match exactly, while the
            // description is compared trimmed and upper-cased, so "Saved" and " saved" count as
            // the same message. MessageNumber and MessageFullCode are ignored.
            return (this.Messages.Find(p => 
                                            p.SLKind == mi.SLKind && 
                                            p.MessageCode == mi.MessageCode && 
                                            p.ModuleCode == mi.ModuleCode && 
                                            p.EntityText == mi.EntityText && 
                                            p.MessageQualifier == mi.MessageQualifier && 
                                            p.MessageDescription.Trim().ToUpper() == mi.MessageDescription.Trim().ToUpper()
                                      ) != null);
        }


        #endregion

        #region DataSet GetAllMessages()

        public DataSet GetAllMessages()
        {
            DataSet ds = new DataSet();
            // The table and column names match those the DataSet constructor checks, so the result
            // can be passed back to rebuild a logger, though without ModuleCode.
            DataTable dt = new DataTable("MessageLogger");
            dt.Columns.Add("Kind", typeof(Int16));
            dt.Columns.Add("MessageCode", typeof(Int32));
            dt.Columns.Add("EntityText", typeof(string));
            dt.Columns.Add("MessageFullCode", typeof(string));
            dt.Columns.Add("MessageQualifier", typeof(string));
            dt.Columns.Add("MessageDescription", typeof(string));
            dt.Columns.Add("MessageNumber", typeof(Int32));

            ds.Tables.Add(dt);

            foreach (TMessageLoggerItem mi in this.Messages)
            {
                DataRow dr = dt.NewRow();
                // Kind is written as Int16 to match the column type and the conversion the DataSet
                // constructor reads back.
                dr["Kind"] = Convert.ToInt16(mi.SLKind);
                dr["MessageCode"] = mi.MessageCode;
                dr["EntityText"] = mi.EntityText;
                dr["MessageFullCode"] = mi.MessageFullCode;
                dr["MessageQualifier"] = mi.MessageQualifier;
                dr["MessageDescription"] = mi.MessageDescription;
                dr["MessageNumber"] = mi.MessageNumber;
                dt.Rows.Add(dr);
            }

            return ds;
        }

        #endregion
        #endregion

        #region Miscfunctions
        #endregion

    }
}
