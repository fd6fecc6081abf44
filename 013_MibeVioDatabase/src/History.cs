/*
 * Thin wrapper over one log4net logger named after this class. The Exception overloads append a
 * stack listing built by GetExceptionLocation, which other classes also call directly.
 */
using System;
using System.IO;

namespace MibeVio.Database
{
    public class History
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public History()
        {
        }

        public void Info( string info )
        {
            log.Info( info );
        }

        public void InfoFormat(string format, params object[] args)
        {
            log.InfoFormat( format, args );
        }
        public void Debug( string debug )
        {
            log.Debug( debug );
        }

        public void DebugFormat( string format, params object[] args )
        {
            log.DebugFormat( format, args );
        }

        public void Warn( string warn )
        {
            log.Warn( warn );
        }

        public void WarnFormat( string format, params object[] args )
        {
            log.WarnFormat( format, args );
        }

        public void Error( Exception e, string error )
        {
            // The location text is appended to the message before it is logged.
            this.Error(error + GetExceptionLocation(e) );
        }

        public void Error(string error)
        {
            log.Error( error );
        }

        public void ErrorFormat( Exception e, string format, params object[] args )
        {
            // The location is appended to the format string itself, so it goes through formatting
            // together with args.
            this.ErrorFormat(format + GetExceptionLocation(e), args);
        }
        public void ErrorFormat(string format, params object[] args)
        {
            log.ErrorFormat( format, args );
        }

        /// <summary>
        /// Lists the exception's stack frames from the outermost caller down to the frame where it
        /// was thrown, one per line, each indented with one more "---" than the line before. File,
        /// row and column come from debug symbols; without them, the file name is empty and row and
        /// column are 0.
        /// </summary>
        public static string GetExceptionLocation( Exception e )
        {
            String s = "";
            System.Diagnostics.StackTrace o = new System.Diagnostics.StackTrace(e, true);

            string carriage = "\r\n   ";

            s = carriage + "Stack:";
            // Frame 0 is the throwing frame, so counting down puts it last.
            for (int i = o.FrameCount-1; i >= 0; i--)
            {
                System.Diagnostics.StackFrame of = o.GetFrames()[i];
                s = s + string.Format("{0}{1} ({2} [row {3}, col {4}])", carriage, of.GetMethod().ToString(), Path.GetFileName(of.GetFileName()), of.GetFileLineNumber(), of.GetFileColumnNumber());
                carriage = carriage + "---";
            }

            return s;
        }
    }
}
