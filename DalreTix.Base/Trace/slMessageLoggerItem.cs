/*
 * Describes the messages a logger collects: the kind of each message, an abstract record holding
 * its module and message codes and its texts, and the interface through which a logger exposes
 * them as a list.
 */
using System;
using System.Collections.Generic;

namespace DalreTix.Base.Trace
{
	[Serializable]
	public enum slMessageLoggerItemKind
	{
		/// <summary>
		/// The members take the values 0 to 3 in declaration order, so reordering them changes the
		/// stored values.
		/// </summary>
		Error,
		Warning,
		Information,
		Question
	}

	/// <summary>
	/// One message of a message logger.
	/// </summary>
	[Serializable]
	public abstract class slMessageLoggerItem
	{
		public int ModuleCode { get; set; }
		public int MessageCode { get; set; }
		public int MessageNumber { get; set; }
		/// <summary>Module and message code as "MM:CCCCC".</summary>
		public string MessageFullCode { get; set; }
		public string MessageQualifier { get; set; }
		public string MessageDescription { get; set; }
		public string EntityText { get; set; }
		public slMessageLoggerItemKind SLKind { get; set; }
	}

	public interface IslMessageLogger
	{
		List<slMessageLoggerItem> Messages { get; }
	}
}
