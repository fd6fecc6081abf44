/*
 * Shows a drop-down of localized language names, keeps a table from each shown name back to its
 * numeric language code, and marks the field as required with a red warning label. LoadLangs
 * builds the table and the list from an array of codes, and LoadVirtualLang may then insert an
 * extra entry at the top that maps to 0. Lang reads and writes the selection through that table,
 * and Check reports whether any text is chosen.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


namespace fenvatec.Controls
{
	public class ComboBoxLang : System.Windows.Forms.UserControl, IMandatoryControl
	{
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Label labelStar;
		private System.Windows.Forms.Label labelCheck;
		/// <summary>
		/// Maps each displayed name to its language code; LoadLangs creates it, so LoadVirtualLang
		/// and Lang rely on LoadLangs having run first.
		/// </summary>
		private Hashtable m_langs;

		private int[] langs;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ComboBoxLang()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			labelCheck.Visible = false;
		}

		#region UserInterface

		// Retrieved property from the property grid
		[Category("ComboBox Lang control"), Description("Langs")]
		public int[] Langs
		{
			get
			{
				return langs;
			}

			set
			{
				langs = value;
			}

		}

		public void LoadVirtualLang(int lang)
		{
			// Uses the same Lang.XX resource keys as LoadLangs and places the name into the
			// Lang.Auto pattern; the entry goes to index 0 and is stored with code 0, the same
			// value the Lang getter returns when nothing matches.
			ResourceManager resourceManager = new ResourceManager("Controls.Resource", this.GetType().Assembly);

			string language = String.Format("{0:X2}", lang);
			string lang_str = String.Format(resourceManager.GetString("Lang.Auto"), resourceManager.GetString("Lang." + language));
			if (lang_str != null)
			{
				m_langs[lang_str] = 0;
				comboBox.Items.Insert(0, lang_str);
			}
		}

		public void LoadLangs(int[] langs)
		{
			m_langs = new Hashtable();

			ResourceManager resourceManager = new ResourceManager("Controls.Resource", this.GetType().Assembly);

			foreach(int lang in langs)
			{
				// Codes become two-digit uppercase hex keys, so 12 looks up Lang.0C and 255 looks
				// up Lang.FF; codes with no resource string are skipped.
				string language = String.Format("{0:X2}", lang);
				string lang_str = resourceManager.GetString("Lang." + language);
				if (lang_str != null)
				{
					m_langs[lang_str] = lang;
					comboBox.Items.Add(lang_str);
				}
			}

			if (comboBox.Items.Count > 0)
				comboBox.SelectedIndex = 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(ComboBoxLang));
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.labelStar = new System.Windows.Forms.Label();
			this.labelCheck = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.comboBox.AccessibleDescription = resources.GetString("comboBox.AccessibleDescription");
			this.comboBox.AccessibleName = resources.GetString("comboBox.AccessibleName");
			this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBox.Anchor")));
			this.comboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBox.BackgroundImage")));
			this.comboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBox.Dock")));
			this.comboBox.Enabled = ((bool)(resources.GetObject("comboBox.Enabled")));
			this.comboBox.Font = ((System.Drawing.Font)(resources.GetObject("comboBox.Font")));
			this.comboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBox.ImeMode")));
			this.comboBox.IntegralHeight = ((bool)(resources.GetObject("comboBox.IntegralHeight")));
			this.comboBox.ItemHeight = ((int)(resources.GetObject("comboBox.ItemHeight")));
			this.comboBox.Location = ((System.Drawing.Point)(resources.GetObject("comboBox.Location")));
			this.comboBox.MaxDropDownItems = ((int)(resources.GetObject("comboBox.MaxDropDownItems")));
			this.comboBox.MaxLength = ((int)(resources.GetObject("comboBox.MaxLength")));
			this.comboBox.Name = "comboBox";
			this.comboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBox.RightToLeft")));
			this.comboBox.Size = ((System.Drawing.Size)(resources.GetObject("comboBox.Size")));
			this.comboBox.TabIndex = ((int)(resources.GetObject("comboBox.TabIndex")));
			this.comboBox.Text = resources.GetString("comboBox.Text");
			this.comboBox.Visible = ((bool)(resources.GetObject("comboBox.Visible")));
			// 
			// labelStar
			// 
			this.labelStar.AccessibleDescription = resources.GetString("labelStar.AccessibleDescription");
			this.labelStar.AccessibleName = resources.GetString("labelStar.AccessibleName");
			this.labelStar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStar.Anchor")));
			this.labelStar.AutoSize = ((bool)(resources.GetObject("labelStar.AutoSize")));
			this.labelStar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStar.Dock")));
			this.labelStar.Enabled = ((bool)(resources.GetObject("labelStar.Enabled")));
			this.labelStar.Font = ((System.Drawing.Font)(resources.GetObject("labelStar.Font")));
			this.labelStar.ForeColor = System.Drawing.Color.Red;
			this.labelStar.Image = ((System.Drawing.Image)(resources.GetObject("labelStar.Image")));
			this.labelStar.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStar.ImageAlign")));
			this.labelStar.ImageIndex = ((int)(resources.GetObject("labelStar.ImageIndex")));
			this.labelStar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStar.ImeMode")));
			this.labelStar.Location = ((System.Drawing.Point)(resources.GetObject("labelStar.Location")));
			this.labelStar.Name = "labelStar";
			this.labelStar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStar.RightToLeft")));
			this.labelStar.Size = ((System.Drawing.Size)(resources.GetObject("labelStar.Size")));
			this.labelStar.TabIndex = ((int)(resources.GetObject("labelStar.TabIndex")));
			this.labelStar.Text = resources.GetString("labelStar.Text");
			this.labelStar.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStar.TextAlign")));
			this.labelStar.Visible = ((bool)(resources.GetObject("labelStar.Visible")));
			// 
			// labelCheck
			// 
			this.labelCheck.AccessibleDescription = resources.GetString("labelCheck.AccessibleDescription");
			this.labelCheck.AccessibleName = resources.GetString("labelCheck.AccessibleName");
			this.labelCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCheck.Anchor")));
			this.labelCheck.AutoSize = ((bool)(resources.GetObject("labelCheck.AutoSize")));
			this.labelCheck.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCheck.Dock")));
			this.labelCheck.Enabled = ((bool)(resources.GetObject("labelCheck.Enabled")));
			this.labelCheck.Font = ((System.Drawing.Font)(resources.GetObject("labelCheck.Font")));
			this.labelCheck.ForeColor = System.Drawing.Color.Red;
			this.labelCheck.Image = ((System.Drawing.Image)(resources.GetObject("labelCheck.Image")));
			this.labelCheck.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCheck.ImageAlign")));
			this.labelCheck.ImageIndex = ((int)(resources.GetObject("labelCheck.ImageIndex")));
			this.labelCheck.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCheck.ImeMode")));
			this.labelCheck.Location = ((System.Drawing.Point)(resources.GetObject("labelCheck.Location")));
			this.labelCheck.Name = "labelCheck";
			this.labelCheck.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCheck.RightToLeft")));
			this.labelCheck.Size = ((System.Drawing.Size)(resources.GetObject("labelCheck.Size")));
			this.labelCheck.TabIndex = ((int)(resources.GetObject("labelCheck.TabIndex")));
			this.labelCheck.Text = resources.GetString("labelCheck.Text");
			this.labelCheck.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCheck.TextAlign")));
			this.labelCheck.Visible = ((bool)(resources.GetObject("labelCheck.Visible")));
			// 
			// ComboBoxLang
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.labelCheck);
			this.Controls.Add(this.labelStar);
			this.Controls.Add(this.comboBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ComboBoxLang";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.SizeChanged += new System.EventHandler(this.ComboBoxLang_SizeChanged);
			this.AutoSize = true;
			this.ResumeLayout(false);

		}
		#endregion

		public bool Check()
		{
			labelCheck.Visible = false;
			if (comboBox.Text.Length == 0 )
			{
				labelCheck.Visible = true;
			}

			return !labelCheck.Visible;
		}

		private void ComboBoxLang_SizeChanged(object sender, EventArgs e)
		{
			comboBox.Top = 0;
			comboBox.Left = 0;
			// Leaves room for the star label on the right, and the warning label sits 2 pixels
			// below the combo.
			comboBox.Width = this.Width - labelStar.Width;
			labelCheck.Top = comboBox.Height + 2;
		}

		public int Lang
		{
			get

			{
				try
				{
					// Text that is not in the table, or a table that was never built, yields 0.
					if (m_langs.Contains(comboBox.Text))
					{
						return (int)(m_langs[comboBox.Text]);
					}
				}

				catch
				{
				}

				return 0;
			}

			set

			{
				try
				{
					// Selects the first entry whose code equals the value; if none matches, the
					// text is left unchanged.
					foreach (DictionaryEntry lang in m_langs)
					{
						if (value == (int)(lang.Value))
						{
							comboBox.Text = lang.Key as string;
							break;
						}
					}

				}

				catch
				{
				}


			}

		}

		public override string Text
		{
			get
			{
				return comboBox.Text;
			}

			set
			{
				comboBox.Text = value;
			}

		}

		public ComboBox.ObjectCollection Items
		{
			get
			{
				return comboBox.Items;
			}

		}

		public override Font Font
		{
			set
			{
				if (value != null)
				{
					base.Font = value;
					comboBox.Font = value;
					labelCheck.Font = value;
				}
			}
		}
		#endregion
	}
}
