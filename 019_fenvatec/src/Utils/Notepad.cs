/*
 * Opens an existing file in the program registered under the App Paths key for notepad.exe, or in
 * "notepad.exe" by bare name when that key is absent. Missing files and any other errors are
 * silently ignored; only a failed process start is shown in a warning box.
 */
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using GarteRia;

namespace fenvatec.Utils
{
	/// <summary>
	/// Summary description for Notepad.
	/// </summary>
	public class Notepad
	{
		public Notepad()
		{
		}

		public void Open(string file)
		{
			try
			{
				if (File.Exists(file))
				{
					string strExecutable = "notepad.exe";
					RegistryKey Key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\notepad.exe");					
					
					if (Key != null)
					{
						strExecutable = (string)Key.GetValue("");
						Key.Close();
					}

					System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();

					// Start the child process.
					psi.FileName = strExecutable;
					// Quoted so a path containing spaces reaches the editor as one argument.
					psi.Arguments = "\"" + file + "\"";
					psi.UseShellExecute = true;
						
                    try
                    {
                        Process.Start(psi);
                    }
                    catch (System.ComponentModel.Win32Exception e)
                    {
                        MessageBox.Show(e.Message, strExecutable, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
			}
			catch {}
		}

	}
}
