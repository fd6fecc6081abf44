/*
 * Plain implementation of IOutcome<T> that holds a success flag, an error code and texts, log
 * text, a log file and a typed result.
 */
using Sage.Eb.Dts ;

namespace Sage.Eb.Dts.Client
{
    internal  class Outcome<T> : IOutcome<T>
    {

        public bool Done { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorString { get; set; }

        public string ErrorMessage { get; set; }

        public string Log { get; set; }

        public string LogFile { get; set; }

        public T Result { get; set; }

    }
}
