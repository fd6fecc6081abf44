using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// Management Interface provides basic methods to manage DTSServer behaviour
    /// </summary>
    public interface IDtsManagement
    {
        /// <summary>
        /// Stops the DTS Server.
        /// </summary>
        /// <returns>outcome.Done, success==false when the server is already stopped.</returns>
        IOutcome<Boolean> Stop();
         /// <summary>
        /// Starts the Server (started by default). Interface should check for this state before calling
        /// Done =true, if Stop() was successful
        /// </summary>
        /// <returns>outcome.Done, success==true when the server is already started.</returns>
        IOutcome<Boolean> Start();
        /// <summary>
        /// Restarts the server by internal calling .Stop .Start.
        /// </summary>
        /// <returns>outcome.Done=true if both .Stop;.Start are successful</returns>
        IOutcome<Boolean> Restart();

        /// <summary>
        /// Stops in runtime the service from processing any messages in queue.
        /// Some messages could have been already dequeued and being under execution,
        /// other may be still in queue.
        /// </summary>
        /// <returns>outcome.Done . success==false when no messages were under execution and the queue was empty.</returns>
        IOutcome<Boolean> PauseAll();

        /// <summary>
        /// Resumes in runtime the service from processing messages in queue.
        /// </summary>
        /// <returns>outcome.Done . success==false when no messages were under execution and the queue was empty</returns>
        IOutcome<Boolean> ResumeAll();

        /// <summary>
        /// Stops in runtime the processing of a selected file from queue.
        /// Some files could have been already dequeued and being under execution,
        /// other may be still in queue.
        /// </summary>
        /// <returns>true if locates the jobId </returns>
        IOutcome<Boolean> Pause( String jobID);

        /// <summary>
        ///  Resumes in runtime the processing of a selected file from queue.
        /// </summary>
        /// <returns>true if locates the jobId </returns>
        IOutcome<Boolean> Resume(String jobID);

        /// <summary>
        /// Stops in runtime the service from processing any messages in queue.
        /// Canceled job will be removed when completely aborted.
        /// Expiring date will force the service to clean up after a period of time defined in IDTSParameter.
        /// </summary>
        /// <returns>true if locates the jobid and the correspondent job was in queue and not in execution.
        /// false otherwise.</returns>
        IOutcome<Boolean> Cancel(String jobID);

        /// <summary>
        /// Returns a copy of all jobs that are in memory of the service, regardless of the status.
        /// </summary>
        /// <returns></returns>
        IOutcome<ISet<IDtsJob>> JobsList();

        /// <summary>
        /// Returns a copy of all jobs that are running.
        /// </summary>
        /// <returns></returns>
        IOutcome<ISet<IDtsJob>> RunningJobsList();
        
        /// <summary>
        /// Returns a copy of all jobs that have failed.
        /// </summary>
        /// <returns></returns>
        IOutcome<ISet<IDtsJob>> FailedJobsList();

        /// <summary>
        /// Returns a copy of all jobs that have completed successfully.
        /// </summary>
        /// <returns></returns>
        IOutcome<ISet<IDtsJob>> SuccessfulJobsList();

        /// <summary>
        /// Returns a single job with his properties .
        /// </summary>
        /// <returns></returns>
        IOutcome<IDtsJob> JobDetail(String jobID);

    }
}
