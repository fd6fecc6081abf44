/*
 * Folder picker of the settings windows: the folder dialog of Windows Forms, opened at StartLocation,
 * giving the chosen folder in DirectoryPath.
 */
using System;
using System.Windows.Forms;

namespace fenvatec.Utils
{
	public class FolderBrowser
	{
		public enum FolderID { MyComputer = Environment.SpecialFolder.MyComputer }

		public FolderID StartLocation = FolderID.MyComputer;
		public string DirectoryPath = "";

		public DialogResult ShowDialog()
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.RootFolder = (Environment.SpecialFolder)this.StartLocation;
			DialogResult result = dialog.ShowDialog();
			this.DirectoryPath = dialog.SelectedPath;
			return result;
		}
	}
}
