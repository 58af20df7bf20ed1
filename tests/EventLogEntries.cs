using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sage.UI.CommonDialogs.Tests
{
	/// <summary>
	/// Reads back the Application log errors that a piece of work writes. Mono keeps entries only
	/// with MONO_EVENTLOG_TYPE=local:folder, so a temporary folder is used when none is set.
	/// </summary>
	internal class EventLogEntries
	{
		private readonly int _before = Count();

		static EventLogEntries()
		{
			if ( Environment.GetEnvironmentVariable( "MONO_EVENTLOG_TYPE" ) == null )
			{
				Environment.SetEnvironmentVariable( "MONO_EVENTLOG_TYPE", "local:" + Path.Combine( Path.GetTempPath(), "CommonDialogs.Tests.eventlog" ) );
			}
			// The log exists once a source writes to it.
			if ( !EventLog.SourceExists( "CommonDialogs.Tests" ) )
			{
				EventLog.CreateEventSource( "CommonDialogs.Tests", "Application" );
			}
		}

		private static int Count()
		{
			return new EventLog( "Application" ).Entries.Count;
		}

		public string[] ErrorsSince( string source )
		{
			return new EventLog( "Application" ).Entries.Cast<EventLogEntry>().Skip( _before )
				.Where( entry => entry.Source == source && entry.EntryType == EventLogEntryType.Error ).Select( entry => entry.Message ).ToArray();
		}
	}
}
