using System;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// The interface defines any result expected by the user as a response of the methods called
    /// It can contain a succeed or failure outcome, plus a log file updated while using the system
    /// </summary>
    public interface IOutcome<T>
    {
        /// <summary>
        /// Indicates that the method used was successful
        /// </summary>
        Boolean Done { get; }        
        /// <summary>
        /// Returning errorCode of last operation
        /// </summary>        
        Int32 ErrorCode { get; }
        /// <summary>
        /// Returning errorString that classifies library Error type 
        /// </summary>
        String ErrorString { get; }
        /// <summary>
        /// Returning error description of server
        /// </summary>
        String ErrorMessage { get; }
        /// <summary>
        /// Return a Client Log file partial content
        /// </summary>
        string Log { get; }
        /// <summary>
        /// Return last Client Log file complete name
        /// </summary>
        string LogFile { get; }


        /// <summary>
        /// Returns the parametrized object eventually created to give feedback of the operations
        /// </summary>
        T Result { get; set; }

    }
}
