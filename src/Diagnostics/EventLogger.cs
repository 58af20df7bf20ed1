using System;
using System.Diagnostics;

namespace Sage.Diagnostics
{
	/// <summary>
	/// The kind of entry that a message makes in the event log.
	/// </summary>
	public enum MessageType
	{
		Error,
		Warning,
		Information
	}

	/// <summary>
	/// Writes messages to the system event log, in the Application log under the given source.
	/// </summary>
	public class EventLogger
	{
		public static void WriteMessage( string source, string message, MessageType type )
		{
			if ( !EventLog.SourceExists( source ) )
			{
				EventLog.CreateEventSource( source, "Application" );
			}

			EventLogEntryType entryType = EventLogEntryType.Information;
			if ( type == MessageType.Error )		entryType = EventLogEntryType.Error;
			if ( type == MessageType.Warning )		entryType = EventLogEntryType.Warning;

			EventLog.WriteEntry( source, message, entryType );
		}
	}
}
