using System;
using System.Linq;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// IJob is an object for detailing the status of the DTS operation 
    /// executed on a file. Scheduling is provided.
    /// </summary>
    public interface IDtsJob
    {
        /// <summary>
        /// This is the GUID identifier of the International File in the DTS space.
        /// It must be stored in the sender SAP and used all along its ITG and 
        /// network location transit.
        /// </summary>
        Guid Id { get; }
        /// <summary>
        /// Displays a description of job, decided and internally managed by DtsServer
        /// </summary>
        String Description { get; }
        /// <summary>
        /// The workflow has reached the terminal state of working and a 
        /// system or logic error is displayed. Other indicators give more state about
        /// the type of error.
        /// It is an aggregation of Success and Canceled Workflow states.
        /// </summary>
        Boolean Done { get; }
        /// <summary>
        /// The workflow has reached a terminal state of Success, and has completed with
        /// no Cancellation or Failure, encountering the end of document during validation or load. 
        /// </summary>
        Boolean Success { get; }
        /// <summary>
        /// The workflow is being executed.
        /// </summary>
        Boolean Running { get; }
        /// <summary>
        /// The workflow is waiting for executing.
        /// </summary>
        Boolean Waiting { get; }
        /// <summary>
        /// The workflow has been paused, ad hoc or by a central managed policy.
        /// </summary>
        Boolean Paused { get; }
        /// <summary>
        /// The workflow is aborting, with or without Failure, for ad hoc routines or 
        /// by a central managed policy.
        /// </summary>
        Boolean Canceled { get; }
        /// <summary>
        /// Recursion of the file.
        /// </summary>
        Boolean Recurrent { get; }
        /// <summary>
        /// Creation Date of JOB, that is Date and Time of Workflow setup.
        /// </summary>
        DateTime CreationDate { get; }
        /// <summary>
        /// Expiring Date of JOB, used to purge the service.
        /// </summary>
        DateTime ExpiryDate { get; }
        /// <summary>
        /// Starting Date of eds Workflow, if already queued and executed, else will be .Max
        /// </summary>
        DateTime StartingDateTime { get; }
        /// <summary>
        /// Ending Date of eds Workflow, if completed, else will be .Max
        /// </summary>
        DateTime EndingDateTime { get; }
        /// <summary>
        /// Duration of eds Workflow, from Start to Stop, or till Now if still running.
        /// </summary>
        TimeSpan Duration { get; }
        /// <summary>
        /// Urgency priority of the file
        /// </summary>
        Int32 Priority { get; }
        /// <summary>
        /// Progress of normalization of the data record set. Ignored if validation was not correct.
        /// </summary>
        Int32 Progress { get; }

    }
}
