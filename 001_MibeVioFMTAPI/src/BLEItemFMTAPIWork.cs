/*
 * Represents one work of a project of a product on the FMT run-time, cached in the BLEFMTAPI
 * registry under a key built from the product, project and work names. InitializeCollection,
 * Remove, Update, AddTask and ClearTaskList each open their own "ADMIN" connection through a
 * CFFmtRun object, look up the product, project and work descriptors in that order, act on the
 * work and disconnect. Tasks are child items loaded lazily by InitializeCollection, and countTasks
 * is kept in step with them by AddTask and ClearTaskList. Every Execute* action builds a quoted
 * parameter string and goes through Execute, which derives the work type from a synchronous flag,
 * runs the work, and stores the error and trace text. Update writes to the server first, then
 * mirrors the new values locally and raises StateChanged.
 */
using System;
using System.Collections;
using System.IO;

using MibeVio.Types;

namespace MibeVio.FMTAPI
{
    /// <summary>
    /// Define the behaviour of an item designed as a FMTAPIWork
    /// </summary>
    public class BLEItemFMTAPIWork : BLEItemCollection, IBLEItem
    {

        #region actions name

        //Action de suppression d'un work
        public const string ActionFMTAPIDeleteWork = "FMTAPIDeleteWork";

        //Action de modification d'un work
        public const string ActionFMTAPIUpdateWork = "FMTAPIUpdateWork";

        //Différentes actions "execute" des works
        public const string ActionFMTAPIExecuteWorkRemittanceSlip = "FMTAPIExecuteWorkRemittanceSlip";
        public const string ActionFMTAPIExecuteWorkVisualization = "FMTAPIExecuteWorkVisualization";
        public const string ActionFMTAPIExecuteWorkPrint = "FMTAPIExecuteWorkPrint";
        public const string ActionFMTAPIExecuteWorkPrepa = "FMTAPIExecuteWorkPrepa";
        public const string ActionFMTAPIExecuteWorkDelRejet = "FMTAPIExecuteWorkDelRejet";
        public const string ActionFMTAPIExecuteWorkDelSigne = "FMTAPIExecuteWorkDelSigne";
        /// <summary>
        /// The BLEAction attributes below register the string value, not the constant name, and
        /// this value is spelled with "Bcp" like ExecuteBcpGenCerg and WorkIsABcpGenCerg.
        /// </summary>
        public const string ActionFMTAPIExecuteWorkBcgGenCerg = "FMTAPIExecuteWorkBcpGenCerg";
        public const string ActionFMTAPIExecuteWorkUpdateFile = "FMTAPIExecuteWorkUpdateFile";
        public const string ActionFMTAPIExecuteWorkBfiMQ = "FMTAPIExecuteWorkBfiMQ";

        public const string ActionFMTAPIExecuteWorkPayment = "FMTAPIExecuteWorkPayment";
        public const string ActionFMTAPIExecuteWorkConversion = "FMTAPIExecuteWorkConversion";

        #endregion

        #region members

        /// <summary>
        /// Parent project, which supplies the product and project names used in the key and in
        /// every descriptor lookup.
        /// </summary>
        private BLEItemFMTAPIProject project;
        
        private BLEItemPropertyString description;
        private BLEItemPropertyString executable;
        private BLEItemPropertyInt workType;

        /// <summary>
        /// Local count of tasks. InitializeCollection uses it to skip loading when it is zero, and
        /// AddTask uses it as the index of the next task.
        /// </summary>
        private int countTasks;

        /// <summary>
        /// trace and error hold only the outcome of the most recent Execute call and are reset at
        /// its start.
        /// </summary>
        private string trace;
        /// <summary>
        /// Set only by the constructor and exposed through Writable.
        /// </summary>
        private bool writable;
        private string error;

        #endregion

        #region events

        /// <summary>
        /// Raised only by Update, after the local description, executable and type have been
        /// replaced.
        /// </summary>
        public event StateChangedHandler StateChanged;

        #endregion

        #region constructors

        /// <summary>
        /// overriden
        /// </summary>
        public static BLEItemKey GetKey(string product_name, string project_name, string work_name)
        {
            // For product P, project Q and work W this gives
            // "MibeVio.FMTAPI.BLEItemFMTAPIWork.P.Q.W". Equal names therefore yield equal keys and
            // share one registered instance.
            return new BLEItemKey(typeof(BLEItemFMTAPIWork).FullName + "." + product_name + "." + project_name + "." + work_name);
        }

        /// <summary>
        /// Returns an instance
        /// </summary>
        public static BLEItemFMTAPIWork GetInstance(BLEItemFMTAPIProject project, string name, string description, string executable, int workType, int countTasks, bool writable)
        {
            BLEFMTAPI BLE = BLEFMTAPI.GetInstance();

            BLEItemKey key = GetKey(project.Product.Name, project.Name, name);

            // If an item is already registered under the key it is returned as is: the
            // description, executable, type, task count and writable arguments are then ignored
            // and the cached values are not refreshed.
            BLEItemFMTAPIWork item = (BLEItemFMTAPIWork)BLE.GetItem(key);
            if (item == null)
            {
                item = new BLEItemFMTAPIWork(key, project, name, description, executable, workType, countTasks, writable);
                // Registering right after creation makes later GetInstance calls with the same
                // names find this instance.
                BLE.Register(item);
            }

            return item;
        }

        /// <summary>
        /// Private, so instances come only from GetInstance and its registry lookup.
        /// </summary>
        private BLEItemFMTAPIWork(BLEItemKey key, BLEItemFMTAPIProject project, string name, string description, string executable, int workType, int countTasks, bool writable)
            : base(key)
        {
            this.project = project;
            this.Name = new BLEItemPropertyString(name);
            this.description = new BLEItemPropertyString(description);
            this.executable = new BLEItemPropertyString(executable);
            this.workType = new BLEItemPropertyInt(workType);
            this.countTasks = countTasks;
            this.writable = writable;
        }


        #endregion

        /// <summary>
        /// Defines how to initialize items collection in this class
        /// </summary>
        protected override bool InitializeCollection()
        {
            // Returns false before any connection is opened, so a work with no known tasks never
            // loads children.
            if (countTasks == 0)
            {
                //No task in work works must have at least one task
                return false;
            }

            CFFMTMODLib.CFFmtRun fmtRun = new CFFMTMODLib.CFFmtRunClass();


            int hFmtConnect = fmtRun.FMTConnect("ADMIN");

            CFFMTMODLib.WorkDescr workDescr = GetWork(fmtRun, hFmtConnect);

            // The work descriptor's Projects value is used as the task count. Each index t becomes
            // the task's index, which matches the indices AddTask assigns.
            for (short t = 0; t < workDescr.Projects; t++)
            {
                CFFMTMODLib.TaskDescr taskDescr = new CFFMTMODLib.TaskDescrClass();
                workDescr.GetTask(t, taskDescr);
                AddItem(BLEItemFMTAPITask.GetInstance(this, t, taskDescr.parameters));
            }

            fmtRun.FMTDisconnect(hFmtConnect);

            return true;
        }

        #region operations and properties

        /// <summary>
        /// Project
        /// </summary>
        public BLEItemFMTAPIProject Project
        {
            get { return project; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public BLEItemPropertyString Description
        {
            get { return description; }
        }

        /// <summary>
        /// Executable Name
        /// </summary>
        public BLEItemPropertyString Executable
        {
            get { return executable; }
        }

        /// <summary>
        /// Work type
        ///  10 : synchronous
        ///  11 : synchronous with direct output (capture)
        ///  42 : asynchronous
        /// 171 : asynchronous with file output
        /// 235 : asynchronous with variable output ( 171 +CONSTANTE::FMT_WORK_OUTPUT_VARNAME)
        /// </summary>
        public BLEItemPropertyInt WorkType
        {
            get { return workType; }
        }


        /// <summary>
        /// Decomposes the low 8 bits of workType least significant first, sets the bit at index,
        /// and rebuilds the number. Bits above 7 are dropped. An index outside 0–7 makes the
        /// BitArray indexer throw ArgumentOutOfRangeException.
        /// </summary>
        private void UpdateWorkType(ref int workType, int index, bool Value)
        {
            BitArray bitMask = new BitArray(8);

            for (int i = 0; i < 8; i++)
            {
                bitMask[i] = (workType % 2 == 0) ? false : true;
                workType = workType / 2;
            }

            bitMask[index] = Value;
            workType = 0;
            for (int i = 0; i < 8; i++)
            {
                // Reads bits 7 down to 0 and doubles at each step, so bits 1 and 3 set rebuild as
                // binary 00001010 = 10.
                workType = 2 * workType + (bitMask[7 - i] ? 1 : 0);
            }

        }

        /// <summary>
        /// Removes the work
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIDeleteWork, typeof(WorkIsWritable))]
        public void Remove()
        {


            CFFMTMODLib.CFFmtRunClass fmtRun = new CFFMTMODLib.CFFmtRunClass();
            int hFmtConnect = fmtRun.FMTConnect("ADMIN");

            // On recupere les infos du produit du project et du work
            CFFMTMODLib.ProductDescr prod_infos = new CFFMTMODLib.ProductDescrClass();
            // Same product → project → work lookup as GetWork: each filled descriptor is the input
            // of the next call.
            fmtRun.FMTGetProductDescr(hFmtConnect, Project.Product.Name, prod_infos);
            CFFMTMODLib.ProjectDescr proj_infos = new CFFMTMODLib.ProjectDescrClass();
            fmtRun.FMTGetProjectDescrEx(hFmtConnect, prod_infos, Project.Name, proj_infos);
            CFFMTMODLib.WorkDescr work_infos = new CFFMTMODLib.WorkDescrClass();
            fmtRun.FMTGetWorkDescrEx(hFmtConnect, proj_infos, this.Name, work_infos);

            // The server-side deletion comes before Delete, so if FMTDelWork throws, the local
            // item stays registered.
            fmtRun.FMTDelWork(hFmtConnect, work_infos);

            fmtRun.FMTDisconnect(hFmtConnect);

            Delete();
        }


        /// <summary>
        /// Gets the work description object calling FMTAPI API (executes an FMT script)
        /// </summary>
        /// <returns></returns>
        private CFFMTMODLib.WorkDescr GetWork(CFFMTMODLib.CFFmtRun IFmtRun, int hFmtConnect)
        {
            // Needs an open connection handle. The caller owns the connect and disconnect around
            // this call.
            CFFMTMODLib.ProductDescr prod_infos = new CFFMTMODLib.ProductDescrClass();
            IFmtRun.FMTGetProductDescr(hFmtConnect, project.Product.Name, prod_infos);
            CFFMTMODLib.ProjectDescr proj_infos = new CFFMTMODLib.ProjectDescrClass();
            IFmtRun.FMTGetProjectDescrEx(hFmtConnect, prod_infos, project.Name, proj_infos);
            CFFMTMODLib.WorkDescr work_infos = new CFFMTMODLib.WorkDescrClass();
            IFmtRun.FMTGetWorkDescrEx(hFmtConnect, proj_infos, Name, work_infos);

            return work_infos;
        }

        /// <summary>
        /// Updates the work calling FMTAPI API (executes an FMT script)
        /// </summary>
        /// <param name="description"></param>
        /// <param name="executable"></param>
        /// <param name="WorkType"></param>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIUpdateWork, typeof(WorkIsWritable))]
        public void Update( string description, string executable, int WorkType)
        {
            //Procedure initialization
            CFFMTMODLib.CFFmtRun fmtRun = new CFFMTMODLib.CFFmtRunClass();
            int hFmtConnect = fmtRun.FMTConnect("ADMIN");

            //Get current work
            CFFMTMODLib.WorkDescr work_descr = GetWork(fmtRun, hFmtConnect);

            // Only these three fields are changed on a freshly fetched descriptor, so the work's
            // other server-side fields are sent back as they were read.
            work_descr.Comment = description;
            work_descr.ExeName = executable;
            work_descr.WorkType = WorkType;

            //Update Work
            fmtRun.FMTUpdateWork(hFmtConnect, work_descr);

            fmtRun.FMTDisconnect(hFmtConnect);

            // Local copies change only after FMTUpdateWork returns; if it throws, the item keeps
            // its old values and StateChanged is not raised.
            this.description.Text = description;
            this.executable.Text = executable;
            this.workType.Value = WorkType;

            if (StateChanged != null)
            {
                StateChanged(this);
            }
        }

        /// <summary>
        /// Last execution trace
        /// </summary>
        public string Trace
        {
            get { return this.trace; }
        }

        /// <summary>
        /// Last execution error
        /// </summary>
        public string Error
        {
            get { return this.error; }
        }
        
        
        #region task operations

        /// <summary>
        /// Adds a work task
        /// </summary> 
        public void AddTask(string parameters)
        {
            CFFMTMODLib.CFFmtRun fmtRun = new CFFMTMODLib.CFFmtRunClass();

            int hFmtConnect = fmtRun.FMTConnect("ADMIN");

            CFFMTMODLib.WorkDescr work_descr = GetWork(fmtRun, hFmtConnect);

            // With no tasks, slot 0 is overwritten with PutWork, which reuses the single slot
            // ClearTaskList leaves behind. Otherwise the task is appended with AddWork.
            if (countTasks == 0)
            {
                work_descr.PutWork((short)countTasks, this.Name, parameters, "");
            }
            else
            {
                work_descr.AddWork(this.Name, parameters, "");
            }

            fmtRun.FMTUpdateWork(hFmtConnect, work_descr);

            // The new task takes the count before the increment as its index: with two existing
            // tasks (0 and 1) it gets index 2.
            AddItem(BLEItemFMTAPITask.GetInstance(this, countTasks, parameters));

            countTasks++;

            fmtRun.FMTDisconnect(hFmtConnect);
        }

        /// <summary>
        /// Clear task list
        /// </summary>
        public void ClearTaskList()
        {
            countTasks = 0;

            CFFMTMODLib.CFFmtRun fmtRun = new CFFMTMODLib.CFFmtRunClass();

            int hFmtConnect = fmtRun.FMTConnect("ADMIN");

            CFFMTMODLib.WorkDescr work_descr = GetWork(fmtRun, hFmtConnect);

            // Leaves one slot on the server, which the next AddTask fills with PutWork at index 0
            // because countTasks is now zero.
            work_descr.Projects = 1;

            fmtRun.FMTUpdateWork(hFmtConnect, work_descr);

            fmtRun.FMTDisconnect(hFmtConnect);

            // Removes the local task items, so the children match the reset count.
            DeleteItems();

        }

        #endregion

        /// <summary>
        /// Executes the work
        /// </summary>
        public long Execute(string parameters, bool synchronous)
        {
            trace = "";

            //Procedure initialization
            CFFMTMODLib.CFFmtRun fmtRun = new CFFMTMODLib.CFFmtRunClass();

            // A fixed timeout value of 10 is passed to FMTWorkExecute.
            int dwTimeout = 10;
            int dwWork_type = 0;

            // Sets bits 1 and 3 when synchronous is false, giving a work type of 2 + 8 = 10. When
            // it is true both bits stay clear and the type is 0.
            UpdateWorkType(ref dwWork_type, 0x01, !synchronous);
            UpdateWorkType(ref dwWork_type, 0x03, !synchronous);


            //Executing the work
            long retvalue = fmtRun.FMTWorkExecute(project.Product.Name, project.Name, Name, parameters, "", false, dwTimeout, dwWork_type);

            // Cleared after the run, so Error is empty on a zero return. Otherwise it takes the
            // message from FMTGetErrorString, and the accompanying code is discarded.
            error = "";

            if (retvalue != 0)
            {
                string s;
                int i;
                fmtRun.FMTGetErrorString(out s, out i);
                error = s;
            }

            // The trace is read whatever the return value, so it is also available after a failed
            // run.
            trace = fmtRun.FMTReadTraceEx();

            //refreshing BLE
            BLEFMTAPI.GetInstance().RefreshLinkedMibeVio();

            // Returns FMTWorkExecute's raw result; callers treat non-zero as failure, as the error
            // branch above does.
            return retvalue;
        }

        /// <summary>
        /// Executes the Slip Remittance work
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkRemittanceSlip, typeof(WorkIsARemittanceSlip))]
        public long ExecuteRemittanceSlip(string file, string TableLocation)
        {
            //Param
            string FileSequence = "Y"; //Attribution d'un numéro de fichier (Fichier sequentiel)

            //V = Convertion en format "lisible" des fichiers supplémentaires generés
            string format = "\"" + file + "\" \"" + TableLocation + "\" " + FileSequence + " V ";

            // For file a.txt and table T this passes "a.txt" "T" Y V (with quotes) and is the only
            // action here run with synchronous false.
            return Execute(format, false);
        }

        /// <summary>
        /// Executes the Visualization work
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkVisualization, typeof(WorkIsAVisualization))]
        public long ExecuteVisualization(string parameters)
        {
            return Execute(parameters, true);
        }

        /// <summary>
        /// Executes print outputs
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkPrint, typeof(WorkIsAVisualization))]
        public long ExecutePrint(string file)
        {
            //Param
            string FileSequence = "Y"; //Attribution d'un numéro de fichier (Fichier sequentiel)
            // The custom reference is today's date in the current culture's long date format,
            // embedded as ref:"…".
            string refpersonnalisee = System.DateTime.Now.ToLongDateString();
            // I = visu

            string format = "\"" + file + "\" " + FileSequence + " I ref:\"" + refpersonnalisee + "\"";

            return Execute(format, true);

        }
        
        /// <summary>
        /// Executes BFS Preparation outputs
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkPrepa, typeof(WorkIsAPrepa))]
        public long ExecutePrepa(string file, string odbcSep, string fileLocation)
        {
            // File and location are quoted, while odbcSep goes in unquoted between the literal
            // flags Y and PASDEVISU.
            string parameters = "\"" + file + "\"  \"" + fileLocation + "\" Y " + odbcSep + " PASDEVISU";

            return Execute(parameters, true);
        }

        /// <summary>
        /// Executes BFS DelRejet outputs
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkDelRejet, typeof(WorkIsADelRejet))]
        public long ExecuteDelRejet(string file, string outputFile, string rejectionFile, string odbcSep)
        {
            // For a, b, c and separator ; the result is "a" "b" "c"  Y  ;  PASDEVISU (with
            // quotes). The repeated spaces come from the separate concatenations.
            string parameters = "\"" + file + "\" ";
            parameters += "\"" + outputFile + "\" ";
            parameters += "\"" + rejectionFile + "\" ";

            parameters +=  " Y ";
            //ODBC Separator
            parameters += " " + odbcSep + " ";
            parameters += " PASDEVISU";

            return Execute(parameters, true);
        }

        /// <summary>
        /// Executes BFS DelSigne outputs
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkDelSigne, typeof(WorkIsADelSigne))]
        public long ExecuteDelSigne(string file, string outputFile, string rejectionFile, string odbcSep)
        {
            // Sends exactly the DelRejet parameter string; only the action name and its condition
            // type differ.
            return ExecuteDelRejet(file, outputFile, rejectionFile, odbcSep);
        }


       /// <summary>
        /// Executes BFS GenCerg outputs
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkBcgGenCerg, typeof(WorkIsABcpGenCerg))]
        public long ExecuteBcpGenCerg(string file, string outputFile)
        {
            string parameters = "\"" + file + "\" ";
            parameters += "\"" + outputFile + "\" ";


            return Execute(parameters, true);
        }

        /// <summary>
        /// Executes BFS Mq outputs
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkBfiMQ, typeof(WorkIsABfiMq))]
        public long ExecuteBfiMq(string file, string queue, string bank)
        {

            string parameters = "\"" + file + "\" ";
            parameters += "\"" + queue + "\" ";
            // The bank value is appended unquoted as the last argument, unlike file and queue.
            parameters += bank;

            return Execute(parameters, true);
        }
        

        /// <summary>
        /// Executes SBE conversion work
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkPayment, typeof(WorkIsAPayment))]
        public long ExecutePayment(string fileIn, ref string fileOut)
        {
            // The input is copied into the temp directory under its own file name, overwriting any
            // file already there. TmpPath drops the last character, the trailing separator that
            // GetTempPath returns.
            string TmpFileIn = System.IO.Path.GetTempPath()  + System.IO.Path.GetFileName(fileIn);
            string TmpPath = System.IO.Path.GetTempPath();
            TmpPath = TmpPath.Substring(0, TmpPath.Length - 1);

            File.Copy(fileIn, TmpFileIn, true);

            // fileOut is assigned before the work runs, so the caller receives the temp
            // payment.txt path even when Execute returns an error.
            fileOut = System.IO.Path.GetTempPath() + "payment.txt";

            string format = "\"" + TmpFileIn + "\" ";
            format += "\"" + TmpPath + "\" ";
            format += " -outputfile:\"" + fileOut + "\"";

            return Execute(format, true);

        }

        /// <summary>
        /// Executes the update file work
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkUpdateFile, typeof(WorkIsAUpdateFile))]
        public long ExecuteUpdateFile(string file, string outputFile)
        {
            string parameters = "\"" + file + "\" ";
            parameters += "\"" + outputFile + "\" ";

            return Execute(parameters, true);
        }


        /// <summary>
        /// Executes a conversion work
        /// </summary>
        [UMAPIPermission(UMAPCode.UPDT)]
        [BLEAction(ActionFMTAPIExecuteWorkConversion, typeof(WorkIsAConversion))]
        public long ExecuteConvertToFormat(string parameters)
        {
            // The caller's parameter string is passed through unchanged, and the work always runs
            // synchronously.
            return Execute(parameters, true);
        }


        /// <summary>
        /// Indicates if the work is writable or not.
        /// Most of the works provided with the product are read-only.
        /// This value is mandatory to determine what operations are available.
        /// </summary>
        public bool Writable
        {
            get { return writable; }
        }

        /// <summary>
        /// Count task
        /// </summary>
        public int CountTasks {
            get { return countTasks; }
        }

        /// <summary>
        /// Returns the format that contains this work.
        /// </summary>
        public BLEItemFMTAPIFormat Format
        {
            // Forwarded from the parent project.
            get { return Project.Format; }
        }

        #endregion


        #region IBLEItem Members

        /// <summary>
        /// Explicit interface members that forward to the base class event and Delete, so callers
        /// using IBLEItem reach the inherited behaviour.
        /// </summary>
        event DeletedHandler IBLEItem.Deleted
        {
            add { base.Deleted += value; }
            remove { base.Deleted -= value; }
        }

        void IBLEItem.Delete()
        {
            base.Delete();
        }

        #endregion
    }
}
