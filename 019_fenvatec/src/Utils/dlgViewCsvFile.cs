/*
 * Shows a delimited text file in a details list view by querying it through the ACE OLE DB text
 * driver, with the file's directory as data source and the file name as table. For ".err" files,
 * the driver's header names become the columns and all rows are listed; other files take their
 * titles from row 1 and list rows from 3 on. The window title fills the designer's "{0}" text with
 * the file name, and window preferences are restored on open and saved on close. OdbcSeparator
 * derives a separator character from the text engine's registry Format value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Data;
using Microsoft.Win32;
using System.Text;
using System.Text.RegularExpressions;

namespace fenvatec.utils
{
	/// <summary>
	/// Summary description for dlgViewCsvFile.
	/// </summary>
	public class dlgViewCsvFile : System.Windows.Forms.Form
	{
 		private System.Windows.Forms.ListView listViewCsv;
		private System.ComponentModel.Container components = null;
		private string titleFormat = "";
		
		public dlgViewCsvFile()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ResizeForm();
			// Must be captured before SeTitle, which overwrites Text.
			titleFormat = this.Text;
			SeTitle("");
			
			UserPreferences userPref = new UserPreferences();
			userPref.Load(this);
		}

		public void SeTitle(string file)
		{
			System.Text.StringBuilder title = new System.Text.StringBuilder();
			title.AppendFormat (titleFormat, file);
			this.Text = title.ToString();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listViewCsv = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listViewCsv
			// 
			this.listViewCsv.Location = new System.Drawing.Point(16, 64);
			this.listViewCsv.Name = "listViewCsv";
			this.listViewCsv.Size = new System.Drawing.Size(104, 112);
			this.listViewCsv.TabIndex = 0;
			this.listViewCsv.View = System.Windows.Forms.View.Details;
			// 
			// dlgViewCsvFile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.listViewCsv);
			this.Name = "dlgViewCsvFile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "{0}";
			this.Resize += new System.EventHandler(this.dlgViewCsvFile_Resize);
			this.Closed += new System.EventHandler(this.dlgViewCsvFile_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Makes the list fill the whole client area; also called on every resize.
		/// </summary>
		private void ResizeForm()
		{
			listViewCsv.Left = 0;
			listViewCsv.Top = 0;
			listViewCsv.Height = this.ClientRectangle.Height;
			listViewCsv.Width = this.ClientRectangle.Width;
		}
		private void dlgViewCsvFile_Resize(object sender, System.EventArgs e)
		{
			ResizeForm();
		}

		public void Show(string file)
		{
			SeTitle(file);

			string filename;
			string filetitle;
			string directory;

			string OdbcTextConnectString;
			string OdbcBasicSelectString;

			filename = file;
			string ext = Path.GetExtension(filename).ToLower();
			
			filetitle = Path.GetFileName(filename);
			filetitle = Path.GetFileName(filename);
			// Keeps the trailing separator, e.g. "C:\data\a.csv" gives table "a.csv" and directory
			// "C:\data\".
			directory   = filename.Substring(0, filename.Length - filetitle.Length);

			// HDR=YES makes the file's first line the column names; CharacterSet 65001 is UTF-8.
			OdbcTextConnectString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + directory + ";Extended Properties=\"text;HDR=YES;FMT=Delimited;CharacterSet=65001\"";
			// Removing ']' keeps the name from ending the bracket-quoted table identifier early.
			OdbcBasicSelectString = "select * from [" + filetitle.Replace("]", "") + "]";

			DataSet DataSetObject = new DataSet();
			try
			{
				// Without OLE DB the string's builder throws before a connection is made, whose finalizer would throw.
				new OleDbConnectionStringBuilder(OdbcTextConnectString);
				OleDbConnection OdbcTextConnect = new OleDbConnection(OdbcTextConnectString);
				OleDbDataAdapter OdbcBasicSelect = new OleDbDataAdapter(OdbcBasicSelectString, OdbcTextConnect);
				OdbcBasicSelect.Fill(DataSetObject);
			}
			catch (NotImplementedException)
			{
				// No OLE DB (Mono): the file is read as the text driver reads it, split by the text
				// engine's separator, the first line naming the columns (F1, F2... where a name is
				// empty or repeated).
				DataTable text = DataSetObject.Tables.Add();
				string[] lines = File.ReadAllLines(filename, Encoding.UTF8);
				char separator = new OdbcSeparator().Value[0];
				string[] names = lines.Length > 0 ? lines[0].Split(separator) : new string[0];
				for (int column = 0; column < names.Length; column++)
					text.Columns.Add(names[column] == "" || text.Columns.Contains(names[column]) ? "F" + (column + 1) : names[column]);
				for (int line = 1; line < lines.Length; line++)
				{
					string[] values = lines[line].Split(separator);
					if (values.Length > names.Length)
						Array.Resize(ref values, names.Length);
					text.Rows.Add(values);
				}
			}

			DataTable table = DataSetObject.Tables[0];

			if (table != null && table.Columns.Count > 0)
			{
				// without header
				int index = 0;
				
				if (".err" == ext)
				{
					index = 0;
					int column = 0;
					foreach(DataColumn col in table.Columns)
					{
						listViewCsv.Columns.Add(new ColumnHeader());
						listViewCsv.Columns[column++].Text = col.ColumnName;
					}
				}
				else
				{					
					// With 5 rows, titles come from Rows[1] and rows 3 and 4 are listed; with 3 or
					// fewer rows, no columns are added and the loop below lists nothing.
					index = 3;

					if (table.Rows.Count > index)
					{
						DataRow firstRow = table.Rows[1];
						int column = 0;
						foreach(DataColumn col in table.Columns)
						{
							listViewCsv.Columns.Add(new ColumnHeader());
							if (! Convert.IsDBNull (firstRow[col]))
								listViewCsv.Columns[column++].Text = Convert.ToString(firstRow[col]);
							else
								listViewCsv.Columns[column++].Text = "";
						}
					}
				}

				for (int row = index ; row < table.Rows.Count ; row++)
				{
					DataRow tableRow =  table.Rows[row];
					// Column 0 becomes the item text and the other columns become subitems, with
					// DBNull shown as "".
					ListViewItem listViewItem = new ListViewItem(Convert.ToString(tableRow[0]));
					for(int column = 1 ; column < table.Columns.Count ; column++)
					{
						if (! Convert.IsDBNull (tableRow[column]))
							listViewItem.SubItems.Add(Convert.ToString(tableRow[column]));
						else
							listViewItem.SubItems.Add("");
					}

					listViewCsv.Items.Add(listViewItem);
				}
			}
		}

		private void dlgViewCsvFile_Closed(object sender, System.EventArgs e)
		{
			UserPreferences userPref = new UserPreferences();
			userPref.Save(this);
		}

	}

	/// <summary>
	/// Returns ";" when the key or its Format value is missing. "TabDelimited" gives a tab and
	/// "CSVDelimited" gives ",", both matched case-insensitively. Any other value of the form
	/// "Delimited(x)" gives x, e.g. "Delimited(|)" gives "|", and anything else keeps ";".
	/// </summary>
	public class OdbcSeparator
	{
		public OdbcSeparator()
		{

		}

		public string Value
		{
			get
			{
				string strSeparator = ";";
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text", false);
				string strFormat = key != null ? (string)key.GetValue("Format") : null;
				if (key != null)
					key.Close();

				if (strFormat == null)
					return strSeparator;

				switch (strFormat.ToLower())
				{
					case "tabdelimited":
						strSeparator = "\t";
						break;
					case "csvdelimited":
						strSeparator = ",";
						break;
					default:
						// The regex runs on the original value, so "Delimited" must match its
						// exact case.
						Regex expression = new Regex(@"Delimited\((?<separator>.)\)");
						Match match = expression.Match(strFormat);

						if (match.Success)
						{
							strSeparator = match.Groups["separator"].Value;
						}
						break;
				}

				return strSeparator;
			}
		}
	}
}
