/*
 * Builds the install.bat of a manual install package. The constructor opens the file in the
 * package folder for appending, using code page 1252. AddScript copies a script into that folder
 * and appends lines that echo and then run its interpreter command, followed by a pause. Close
 * must be called to flush and release the file.
 */
namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for InstallBatch.
	/// </summary>
	public class InstallBatch
	{
		private System.IO.StreamWriter sw;
		private string path;
		public InstallBatch(string path)
		{
            this.path = path;
			this.sw= new System.IO.StreamWriter(path + @"\" + "install.bat", true, System.Text.Encoding.GetEncoding(1252));
		}

		public void WriteLine(string format, params object[] arg)
		{
			this.sw.WriteLine(format, arg);
		}

		public void AddScript(ScriptInterpreter scriptInterpreter, string executableScriptFileName, string executableScriptPath, DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
				string extension = System.IO.Path.GetExtension(executableScriptFileName);
				string nameWitoutExtension = System.IO.Path.GetFileNameWithoutExtension(executableScriptFileName);

				// Copies the script under a free file name: when the destination already exists, a
				// counter is inserted before the extension and the copy is retried, for example
				// a.sql, then a0.sql, then a1.sql. An IOException when no destination file exists
				// is rethrown.
				for (int i=0; true; i++)
				{
					try
					{
						executableScriptFileName = nameWitoutExtension + extension;
						string destFileName = this.path + "\\" + executableScriptFileName;
						System.IO.File.Copy(executableScriptPath, destFileName);
						break;
					}
					catch (System.IO.IOException)
					{
						if (!System.IO.File.Exists(this.path + "\\" + executableScriptFileName))
							throw;
					}
					// The extension is rebuilt from the name just tried, so the previous counter
					// is replaced, not accumulated.
					extension = i.ToString() + System.IO.Path.GetExtension(executableScriptFileName);
				}

				// Output file name passed to the command line, for example a0.sql.out for a0.sql.
				string outFileName = executableScriptFileName + ".out";
				string commandLine = scriptInterpreter.GetCommandLine(databaseProperties, dbAccount, executableScriptFileName, outFileName);

				this.WriteLine("echo {0} {1}", scriptInterpreter.Executable, commandLine);
				this.WriteLine("{0} {1}", scriptInterpreter.Executable, commandLine);
				this.WriteLine("pause");
		}
		#region close
		public void Close()
		{
			this.sw.Close();
		}

		#endregion
	}
}
