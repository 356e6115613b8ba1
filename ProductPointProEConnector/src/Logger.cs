/*
 * Writes timestamped diagnostic lines to one shared static log file, or to the console while no
 * file is open. SetLogFlags must run first to store the filter flags and open the file. DoLog
 * tells callers whether to log, Log writes the line, and Close releases the file so a later
 * SetLogFlags can reopen it.
 */
using System;
using System.Text;
using System.IO;

namespace ProductPointProEConnector
{
	class Logger
	{
		private Logger()
		{
		}

		public static TextWriter logFile = null;
		static LogFlags m_proiws_debug_flags;
		static string sTimeFormat = "MM-dd HH:mm:ss,fff";

		public static void SetLogFlags( string filename, LogFlags flags )
		{
			m_proiws_debug_flags = flags;
			if( flags != LogFlags.NO_LOGGING && logFile == null )
			{
				try
				{
					string lf = filename ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\pps_dbg_log.log";
					FileInfo fi = new FileInfo(lf);
					// The second argument is append. A missing file, or one of at most 1,000,000
					// bytes, is appended to, while a 1,500,000-byte file is truncated and started
					// again.
					logFile = new StreamWriter(lf, !fi.Exists || fi.Length <= 1000000, Encoding.UTF8);
				}
				catch (Exception e)
				{
					Console.WriteLine(e.StackTrace);
				}
			}
		}

		public static bool DoLog( LogFlags flags )
		{
			// True only when a file is open and either PRINT_OUT_IN_LOG is set without
			// PRINT_OUT_FILTER, or every bit of the requested flags is set.
			if( logFile == null ||
				( ( m_proiws_debug_flags &(LogFlags.PRINT_OUT_IN_LOG | LogFlags.PRINT_OUT_FILTER ) ) != LogFlags.PRINT_OUT_IN_LOG &&
				( m_proiws_debug_flags & flags ) != flags ) )
			{
				return false;
			}

			return true;
		}

		public static bool DoLog()
		{
			if( logFile == null || m_proiws_debug_flags == LogFlags.NO_LOGGING )
			{
				return false;
			}

			return true;
		}

		public static void Log( string buff, params object[] arr )
		{
			DateTime time;
			try
			{
				time = DateTime.Now;

				// The console path skips string.Format, so arr is ignored and braces in buff are
				// printed as they are.
				if( logFile == null )
					Console.WriteLine( time.ToString( sTimeFormat ) + " - " + buff );
				else
				{
					logFile.WriteLine( string.Format("{0} - {1}", time.ToString( sTimeFormat ), string.Format(buff,arr)) );
					// Flushing after each line keeps the file complete if the process ends without
					// Close. Any write or format error is swallowed below.
					logFile.Flush();
				}
			}
			catch(Exception)
			{
			}
		}

		public static void Close()
		{
			if( logFile != null )
			{
				logFile.Close();
				logFile = null;
			}
		}


		public static void Log(Exception ex)
		{
			while (ex != null)
			{
				Log("Exception: [{0}] {1}", ex.GetType().Name, ex.Message);
				Log("Source: {0}", ex.Source);
				Log(ex.StackTrace);
				ex = ex.InnerException;
				if (ex != null)
				{
					Log("Caused by:");
				}
			}
		}

	}
}
