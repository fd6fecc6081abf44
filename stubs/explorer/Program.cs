// Stand-in for the Windows file explorer explorer.exe, as the main program starts it on a folder: the command
// line is the folder (passed without quotes, so it is taken whole); a window lists the folder's subfolders and
// files with their size and date. A folder that does not exist is reported and the program ends.
using System;
using System.IO;
using System.Windows.Forms;

namespace explorer
{
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			string folder = string.Join(" ", args);
			Application.EnableVisualStyles();
			if (!Directory.Exists(folder))
			{
				MessageBox.Show("'" + folder + "' could not be found.", "explorer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 1;
			}
			ListView list = new ListView();
			list.Dock = DockStyle.Fill;
			list.View = View.Details;
			list.Columns.Add("Name", 300);
			list.Columns.Add("Size", 100, HorizontalAlignment.Right);
			list.Columns.Add("Date modified", 150);
			DirectoryInfo directory = new DirectoryInfo(folder);
			foreach (DirectoryInfo sub in directory.GetDirectories())
				list.Items.Add(new ListViewItem(new[] { sub.Name, "", sub.LastWriteTime.ToString("g") }));
			foreach (FileInfo file in directory.GetFiles())
				list.Items.Add(new ListViewItem(new[] { file.Name, file.Length.ToString("N0"), file.LastWriteTime.ToString("g") }));
			Form form = new Form();
			form.Text = directory.FullName;
			form.ClientSize = new System.Drawing.Size(600, 400);
			form.Controls.Add(list);
			Application.Run(form);
			return 0;
		}
	}
}
