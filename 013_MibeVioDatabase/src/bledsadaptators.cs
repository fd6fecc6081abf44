/*
 * Wraps a script in adaptor layers that post-process its prepared SQL file for one command-line
 * tool. Each adaptor forwards Path, Version and PrepareForExecution to the script it wraps, so
 * preparing the outer layer prepares the innermost script first. Each layer then reads the file at
 * Path, writes a rewritten copy beside it and copies that copy back over Path, so layers apply
 * innermost first. One layer converts ANSI text to the OEM code page, one adds SQL Server error
 * checks and an optional transaction, and the Oracle layers add a connect header and a commit
 * footer.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Security.Cryptography;
using System.CodeDom.Compiler;

using MibeVio.Database;

namespace MibeVio.Database
{
 	/// <summary>
 	/// FileName follows the overridden Path, so it names the wrapped script's file.
 	/// </summary>
 	public class ScriptAdaptor : Script
	{
		private Script script;

        public ScriptAdaptor(Script script)
		{
			this.script = script;
		}

        public override void PrepareForExecution(ScriptPreparationParameters parameters)
        {
            script.PrepareForExecution(parameters);
        }

        /// <summary>
        /// Copies the rewritten file over the current runnable file, then deletes the copy; Path
        /// keeps its value.
        /// </summary>
        protected void ReplaceRunnableScript(string tempFile)
        {            
            File.Copy(tempFile, Path, true);
            File.Delete(tempFile);
        }

        public override string Path
        {
            get { return script.Path; }
            // Assignment forwards to the wrapped script, so that script's version parsing and
            // source-path rule apply.
            set { script.Path = value; }
        }

        public override string ToBeExecutedBy
        {
            get { return ""; }
        }

        public override string Version
        {
            get { return script.Version; }
        }
    }
    
	public class ScriptAdaptorAnsiToOem : ScriptAdaptor
	{
        public ScriptAdaptorAnsiToOem(Script script)
            : base(script)
		{
		}

        /// <summary>
        /// Reads with the system ANSI code page and rewrites with the current culture's OEM code
        /// page, line by line, so line endings become the writer's default.
        /// </summary>
        public override void PrepareForExecution(ScriptPreparationParameters parameters)
        {
            base.PrepareForExecution(parameters);

            StreamReader sourceStream = new StreamReader(this.Path, System.Text.Encoding.Default);
            string newfile = this.Path + ".oem";
            StreamWriter targetStream = new StreamWriter(newfile, false, System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage));
            string theLine = "";
            while ((theLine = sourceStream.ReadLine()) != null)
            {
                targetStream.WriteLine(theLine);
            }
            sourceStream.Close();
            targetStream.Close();

            this.ReplaceRunnableScript(newfile);

        }
	}
	
	public class ScriptAdaptorMSSQLModel : ScriptAdaptor
	{
        /// <summary>
        /// Replacement for each GO: end the batch, stop through RAISERROR_ANDSTOP if the previous
        /// batch left an error, then start a new batch.
        /// </summary>
        private string[] controlTransacLines;

        public ScriptAdaptorMSSQLModel(Script script)
            : base(script)
		{
			this.controlTransacLines = new string[] {
				"GO",
				"if @@error!=0 EXEC RAISERROR_ANDSTOP 'execution stopped on error';",
				"GO"
		 	};
		}
		private void AddControl(StreamWriter sw)
		{
			foreach(string line in controlTransacLines)
			{
				sw.WriteLine(line);
			}
		}

        /// <summary>
        /// Runs after the wrapped preparation, on the generated SQL file. Every line that reads GO
        /// once trimmed, in any case, is replaced by the control lines. With Transaction set, the
        /// whole script is wrapped in one named transaction with a marker table.
        /// </summary>
        public override void PrepareForExecution(ScriptPreparationParameters parameters)
        {
            base.PrepareForExecution(parameters);

            System.Text.Encoding srcEncoding;
            using (FileStream fs = new FileStream(this.Path, FileMode.Open, FileAccess.Read))
            {
                byte[] UTFBuffer = new byte[4]; 
                fs.Read(UTFBuffer, 0, 4); 
                
                // Only byte order marks are recognised; a file without one is taken as code page
                // 1252. The same encoding is used for the rewritten file.
                if((UTFBuffer[0]==0x2B) && (UTFBuffer[1]==0x2F) && (UTFBuffer[2]==0x76))      // Encoding.UTF7
                {
                        srcEncoding = System.Text.Encoding.UTF7;
                }
                else if((UTFBuffer[0]==0xEF) && (UTFBuffer[1]==0xBB) && (UTFBuffer[2]==0xBF))  // Encoding.UTF8
                {
                        srcEncoding = System.Text.Encoding.UTF8;
                }
                else if((UTFBuffer[0]==0xFF) && (UTFBuffer[1]==0xFE))                          // Encoding.Unicode
                {
                    srcEncoding = System.Text.Encoding.Unicode;
                }
                else if((UTFBuffer[0]==0xFE) && (UTFBuffer[1]==0xFF))                          // Encoding.BigEndianUnicode
	            {
                    srcEncoding = System.Text.Encoding.BigEndianUnicode;
                }
                else if((UTFBuffer[0]==0) && (UTFBuffer[1]==0) && (UTFBuffer[2]==0xFE) && (UTFBuffer[3]==0xFF))     // Encoding.UTF32
                {
                    srcEncoding = System.Text.Encoding.UTF32;
                }
                else                                                            
                {
                    // The ANSI Encoding is also called Windows-1252
                    // http://msdn.microsoft.com/en-us/library/system.text.encoding.getencoding.aspx
                    srcEncoding = System.Text.Encoding.GetEncoding(1252);
                }
            }
			string newfile = this.Path + ".model";
			// Opened for appending, so text is added to any existing file of that name.
			StreamWriter writer = new StreamWriter(newfile, true, srcEncoding);
			if (parameters.Transaction)
			{
                writer.WriteLine( "SET XACT_ABORT ON" );
                writer.WriteLine( "GO" );
                writer.WriteLine( "BEGIN TRANSACTION MAJPROD" );
                writer.WriteLine( "GO" );
                // The marker table is created inside the transaction, so a rollback removes it;
                // the footer uses its presence to tell a commit from a cancel.
                writer.WriteLine( "CREATE TABLE DBINSTTRANSAC (WKS varchar(512) ,TMS datetime ,PROD varchar(3),SCRIPT varchar(50) )" );
                AddControl(writer);
				String hostname = "?";
				// PROD is the first three characters of the file name in upper case, so the name
				// needs at least three characters. Single quotes are doubled to keep the literals
				// valid, and the workstation is always written as ?.
				writer.WriteLine("INSERT INTO DBINSTTRANSAC (WKS,TMS,PROD,SCRIPT) VALUES('{0}',getdate(),'{1}','{2}')", hostname, this.FileName.Substring(0, 3).ToUpper().Replace("'", "''"), this.FileName.Replace("'", "''"));
				AddControl(writer);
			}
			StreamReader sr = new StreamReader(this.Path, srcEncoding);
			string line = "";
			while((line = sr.ReadLine()) !=null)
			{
				if (line.Trim().ToUpper() == "GO")
				{
					AddControl(writer);
				}
				else
				{
					writer.WriteLine(line);
				}
			}
			sr.Close();
			if (parameters.Transaction)
			{
				// Trace: if the transaction is still open, it is committed and the marker dropped.
				// Otherwise a missing marker means a rollback, and only a message is printed; a
				// marker that is still present is dropped.
				writer.WriteLine( "IF @@TRANCOUNT > 0" );
                writer.WriteLine( "BEGIN" );
                writer.WriteLine( "PRINT 'COMMIT TRANSACTION MAJPROD'" );
                writer.WriteLine( "DROP TABLE DBINSTTRANSAC" );
                writer.WriteLine( "COMMIT TRANSACTION MAJPROD" );
                writer.WriteLine( "END" );
                writer.WriteLine( "ELSE" );
                writer.WriteLine( "BEGIN" );
                writer.WriteLine( "if not exists (select * from sysobjects where id = object_id(N'[dbo].[DBINSTTRANSAC]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)" );
                writer.WriteLine( "PRINT 'TRANSACTION MAJPROD CANCELED'" );
                writer.WriteLine( "ELSE" );
                writer.WriteLine( "DROP TABLE DBINSTTRANSAC" );
                writer.WriteLine( "END" );
                writer.WriteLine( "GO" );
			}
			writer.Close();
            this.ReplaceRunnableScript(newfile);
		}
	}

    public class ScriptAdaptorOracle : ScriptAdaptor
    {
        /// <summary>
        /// Temporary file and writer shared by OpenStreamWriter, WriteLine and CloseStreamWriter,
        /// which must be called in that order.
        /// </summary>
        string swPath;
        StreamWriter sw;

        /// <summary>
        /// Default login; connecting with it, in any letter case, adds AS SYSDBA to the CONNECT
        /// line.
        /// </summary>
        protected const string csDBA_LOGIN = "sys";
        protected const string csDBA_PASSWORD = "password";

        public ScriptAdaptorOracle(Script script)
            : base(script)
        {
        }

        /// <summary>
        /// Starts the .tmp file beside Path with a CONNECT line, SET ECHO ON and the header lines,
        /// then copies the current file into it, read as UTF-8. The account from the parameters,
        /// when set, replaces the default credentials.
        /// </summary>
        public void OpenStreamWriter(ScriptPreparationParameters parameters)
        {
            string user_login = ScriptAdaptorOracle.csDBA_LOGIN;
            string user_password = ScriptAdaptorOracle.csDBA_PASSWORD;
            System.Text.UTF8Encoding enc1 = new System.Text.UTF8Encoding(false);
            if (null != parameters.DBAccount)
            {
                user_login = parameters.DBAccount.Name;
                user_password = parameters.DBAccount.Password;
            }
            swPath = this.Path + ".tmp";
            // Opened for appending, without a byte order mark.
            sw = new StreamWriter(swPath, true, enc1);
            // Example: login SYS gives CONNECT SYS/<password>@<datasource> AS SYSDBA; any other
            // login gets no suffix.
            int compare = new CaseInsensitiveComparer().Compare(csDBA_LOGIN, user_login);
            string asSysdba = compare == 0 ? " AS SYSDBA" : "";
            sw.WriteLine("CONNECT " + user_login + "/" + user_password + "@" + parameters.DatabaseProperties.Datasource + asSysdba);
            sw.WriteLine("SET ECHO ON");
            if (null != parameters)
            {
                foreach (string s in parameters.ScriptHeader)
                {
                    sw.WriteLine(s);
                }
            }

            using (StreamReader sr1 = new StreamReader(this.Path, System.Text.Encoding.UTF8))
            {
                string line = "";
                while ((line = sr1.ReadLine()) != null)
                {
                    // copy input file to output file
                    sw.WriteLine(line);
                }
                sr1.Close();
            }
        }

        public void WriteLine(string line)
        {
            sw.WriteLine(line);
        }

        /// <summary>
        /// Finishes the file with the footer lines, SET ECHO OFF, COMMIT and EXIT, then copies it
        /// over Path and clears the writer. WriteLine fails until OpenStreamWriter runs again.
        /// </summary>
        public void CloseStreamWriter(ScriptPreparationParameters parameters)
        {
            if (null != parameters)
            {
                foreach (string s in parameters.ScriptFooter)
                {
                    sw.WriteLine(s);
                }
            }

            sw.WriteLine("SET ECHO OFF");
            sw.WriteLine("COMMIT;");
            sw.WriteLine("EXIT");


            sw.Close();
            sw = null;
            this.ReplaceRunnableScript(swPath);
            swPath = null;
        }


        // Called by ScriptAdaptorOracleModel.PrepareForExecution
        protected void BasePrepareForExecution(ScriptPreparationParameters parameters)
        {
            // Skips ScriptAdaptorOracle's own open and close, so the subclass can write between
            // them.
            base.PrepareForExecution(parameters);
        }

        /// <summary>
        /// Wraps the prepared SQL with header and footer and nothing in between.
        /// </summary>
        public override void PrepareForExecution(ScriptPreparationParameters parameters)
        {
            base.PrepareForExecution(parameters);


            this.OpenStreamWriter(parameters);
            this.CloseStreamWriter(parameters);
        }
    }

    public class ScriptAdaptorOracleModel : ScriptAdaptorOracle
    {
        public ScriptAdaptorOracleModel(Script script)
            : base(script)
        {
        }

        /// <summary>
        /// Adds purge lines to the header, copies the script, and then appends a PL/SQL block that
        /// recompiles the user's invalid objects of the listed types before the footer is written.
        /// </summary>
        public override void PrepareForExecution(ScriptPreparationParameters parameters)
        {
            base.BasePrepareForExecution(parameters);

            // Empty the recycle bin
            parameters.ScriptHeader.Add("PURGE RECYCLEBIN");
            // The lines are added to the caller's ScriptHeader list, so they remain there for any
            // later use of the same parameters.
            parameters.ScriptHeader.Add("/");
            this.OpenStreamWriter(parameters);

            this.WriteLine("DECLARE ");
            this.WriteLine("  CURSOR bad_objects IS ");
            // Table and column names come from the UMAPILib schema constants; object names
            // starting with BIN$ are excluded.
            this.WriteLine("    SELECT * FROM " + UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.Name);
            this.WriteLine("    WHERE " + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_USER_OBJECTS_OBJECT_TYPE + " IN ('" + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.FUNCTION + "','" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.TRIGGER + "','" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.PACKAGE + "','" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.PACKAGE_BODY + "','" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.PACKAGEBODY + "','" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.PROCEDURE + "','" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.VIEW + "') AND " +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_STATUS + " <> '" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_STATUS_VALUES.VALID + "' and object_name not like 'BIN$%' ");
            this.WriteLine("    ORDER BY " + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_USER_OBJECTS_OBJECT_TYPE + "; ");

            this.WriteLine("  bad_object_rec bad_objects%rowtype; ");
            this.WriteLine("BEGIN ");
            this.WriteLine("  FOR bad_object_rec IN bad_objects ");
            this.WriteLine("  LOOP");
            // Package bodies need ALTER PACKAGE <name> compile body; every other type uses ALTER
            // <type> <name> compile.
            this.WriteLine("  \tIF bad_object_rec." + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_USER_OBJECTS_OBJECT_TYPE + " = '" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.PACKAGE_BODY + "' OR bad_object_rec." + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_USER_OBJECTS_OBJECT_TYPE + " = '" +
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_OBJECT_TYPE_VALUES.PACKAGEBODY + "' THEN ");
            this.WriteLine("  \t\tEXECUTE IMMEDIATE 'ALTER PACKAGE ' || bad_object_rec." + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_USER_OBJECTS_OBJECT_NAME + " || ' compile body';");
            this.WriteLine("  \tELSE");
            this.WriteLine("    \t\tEXECUTE IMMEDIATE 'ALTER ' || bad_object_rec." + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_USER_OBJECTS_OBJECT_TYPE + " || ' ' || bad_object_rec." + 
                UMAPILib.Schema.SERVER_SPECIFIC.ORACLE.TBL_USER_OBJECTS.COL_USER_OBJECTS_OBJECT_NAME + " || ' compile';");
            this.WriteLine("   \tEND IF;");
            this.WriteLine("  END LOOP; ");
            this.WriteLine("END; ");
            this.WriteLine("/");
            this.WriteLine("");

            this.CloseStreamWriter(parameters);
        }

    }

    /// <summary>
    /// Has the single-string constructor GetScripts requires; its files are looked up in the Datas
    /// folder.
    /// </summary>
    public class ScriptData : Script
    {
        public ScriptData(string path)
        {
            this.Path = path;
        }

        public override string ToBeExecutedBy
        {
            get { return "dbo"; }
        }
    }
}
