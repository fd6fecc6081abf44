/*
 * Wraps a drop-down with a red star and a warning label and validates its text. Check tests, in
 * order, that text is present, that it is within MaxLength, and that it matches Regex, and shows
 * the matching localized message from the Controls.Resource strings. Every text change repeats the
 * pattern test at once and forwards TextChanged and SelectedValueChanged only when the text is
 * well formed. Warning lets a caller show its own message, which makes Check fail until the text
 * next changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Resources;

namespace fenvatec.Controls
{
	/// <summary>
	/// Control personnalisé
	/// </summary>
	public class ComboBoxMandatory : System.Windows.Forms.UserControl, IMandatoryControl
	{
		private System.Windows.Forms.Label labelStar;
		private System.Windows.Forms.Label labelCheck;
		private System.Windows.Forms.ComboBox comboBox;

		private string regex;
		private ResourceManager resourceManager;

		private int maxLength = 0;
		private bool isWarningSet = false;
		/// <summary>
		/// Keeps the designer's required-field text, because the warning label is reused for the
		/// other messages and Check must restore it.
		/// </summary>
		private string labelCheckMandatoryValue = null;

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Guards comboBox_TextChanged against re-entry while it runs.
		/// </summary>
		private bool textChangedProcessing = false;

		public event System.Windows.Forms.LinkLabelLinkClickedEventHandler LinkClicked;
		public event System.EventHandler DropDown;
		public event System.EventHandler SelectedValueChanged;
		public event System.EventHandler TextChanged;

		public ComboBoxMandatory()
		{
			// Cet appel est requis par le concepteur de formulaires Windows.Forms.
			InitializeComponent();

			labelCheck.Visible = false;
			// Must follow InitializeComponent, which loads the label text from resources.
			labelCheckMandatoryValue = labelCheck.Text;

			resourceManager = new ResourceManager("Controls.Resource", this.GetType().Assembly);
			comboBox.DropDown += new EventHandler(comboBox_DropDown);
			comboBox.TextChanged += new EventHandler(comboBox_TextChanged);
			comboBox.SelectedValueChanged +=new EventHandler(comboBox_SelectedValueChanged);
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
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

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(ComboBoxMandatory));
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
			// ComboBoxMandatory
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.labelCheck);
			this.Controls.Add(this.comboBox);
			this.Controls.Add(this.labelStar);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ComboBoxMandatory";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.SizeChanged += new System.EventHandler(this.ComboBoxMandatory_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Example: an item measuring 180 pixels in a combo 150 pixels wide widens the client area
		/// to 180 and keeps its height.
		/// </summary>
		private void comboBox_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			// On calcule le maximum de la largeur de tous les items pour pouvoir tous les visualiser
			// dans une liste déroulante
			if (comboBox.ClientSize.Width < e.ItemWidth)
				comboBox.ClientSize = new Size(e.ItemWidth, comboBox.ClientSize.Height);
		}

		/// <summary>
		/// Disabling hides the star and clears any visible warning.
		/// </summary>
		public void Enable(bool isEnabled)
		{
			this.Enabled = isEnabled;
			comboBox.Enabled = isEnabled;

			labelStar.Visible = isEnabled;
			labelCheck.Visible = false;
		}

		public ComboBox.ObjectCollection Items
		{
			get
			{
				return comboBox.Items;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return comboBox.SelectedIndex;
			}
			set
			{
				// Setting the index on an empty list is ignored; otherwise the value goes straight
				// to the inner combo.
				if (comboBox.Items.Count > 0)
					comboBox.SelectedIndex = value;
			}
		}

		public object SelectedItem
		{
			get
			{
				return comboBox.SelectedItem;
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

		public ComboBoxStyle DropDownStyle
		{
			get
			{
				return comboBox.DropDownStyle;
			}
			set
			{
				comboBox.DropDownStyle= value;
			}
		}

		public bool Sorted
		{
			get
			{
				return comboBox.Sorted;
			}
			set
			{
				comboBox.Sorted= value;
			}
		}

		[Category("TextBoxMandatory control"), Description("Max Length")]
		public int MaxLength
		{
			get
			{
				return maxLength;
			}

			set
			{
				maxLength = value;
				// Stored here and applied only by Check, not by the inner combo; 0 or less means
				// no limit.
				this.Invalidate();
			}
		}

		[Category("TextBoxMandatory control"), Description("Regular Expression")]
		public string Regex
		{
			get
			{
				return regex;
			}

			set
			{
				regex = value;
			}

		}

		/// <summary>
		/// Sums the lengths of successive matches and compares the sum with the text length. With
		/// pattern \d+, "1234" gives one match of 4 and passes, while "12a34" gives 2 + 2 = 4
		/// against 5 and fails. An empty pattern or empty text passes. Whitespace in the pattern is
		/// ignored, and an invalid pattern makes the Regex constructor throw.
		/// </summary>
		private bool IsWellFormated()
		{
			if (!String.IsNullOrEmpty(regex) && !String.IsNullOrEmpty(comboBox.Text))
			{
				Regex exp = new Regex(regex, RegexOptions.IgnorePatternWhitespace);

				if (exp != null)
				{
					string s = comboBox.Text;
					Match m = exp.Match(s);

					// Not Contains
					if (!m.Success)
						return false;

					// Contains but not all string
					int lenght = 0;
					while (m.Success)
					{
						lenght += m.Value.Length;
						m = m.NextMatch();
					}

					// Check if it matches
					if (lenght != s.Length)
						return false;
				}

			}

			return true;
		}

		/// <summary>
		/// The flag stays set until the next text change, so Check keeps failing while this message
		/// is visible.
		/// </summary>
		public void Warning(string warning)
		{
			isWarningSet = true;

			labelCheck.Text = warning;
			labelCheck.Visible = true;
		}

		/// <summary>
		/// Stops at the first failing test, so only one message shows at a time.
		/// </summary>
		public bool Check()
		{
			// Return false if warning is shown
			if (isWarningSet && labelCheck.Visible)
				return false;

			// Reset state
			labelCheck.Visible = false;

			// Mandatory
			if (comboBox.Text.Length == 0)
			{
				labelCheck.Text = labelCheckMandatoryValue;
				labelCheck.Visible = true;
				return false;
			}

			// Max Length
			if (maxLength > 0 && comboBox.Text.Length > maxLength)
			{
				string tooLong = resourceManager.GetString("ComboBoxMandatory.TooLong");
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// The resource string takes the limit as {0}; with MaxLength 10 and 12 characters
				// typed, the message reports 10.
				sb.AppendFormat(tooLong, maxLength);

				labelCheck.Text = sb.ToString();
				labelCheck.Visible = true;
				return false;
			}


			// Regex
			if (!IsWellFormated())
			{
				labelCheck.Text = resourceManager.GetString("ComboBoxMandatory.BadFormat");
				labelCheck.Visible = true;
			}
			
			return !labelCheck.Visible;
		}

		private void comboBox_TextChanged(object sender, EventArgs e)
		{
			if (textChangedProcessing)
				return;

			// Reset the warning state
			isWarningSet = false;

			// A subscriber that sets Text again would otherwise re-enter this handler.
			textChangedProcessing = true;
			try
			{
				// A badly formed text shows the message and forwards no events; a well-formed text
				// hides any earlier message, including a caller's warning.
				if (!IsWellFormated())
				{
					labelCheck.Text = resourceManager.GetString("ComboBoxMandatory.BadFormat");
					labelCheck.Visible = true;
				}
				else
				{
					labelCheck.Visible = false;

					if (TextChanged != null)
						TextChanged(sender, e);

					if (SelectedValueChanged != null)
						SelectedValueChanged(sender, e);
				}
			}
			finally
			{
				textChangedProcessing = false;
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

		private void comboBox_DropDown(object sender, EventArgs e)
		{
			if (DropDown != null)
				DropDown(sender, e);
		}

		private void comboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			if (SelectedValueChanged != null)
				SelectedValueChanged(sender, e);
		}

		private void ComboBoxMandatory_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the control at least 150 by 32; resizing here raises SizeChanged again, which
			// then passes both tests.
			if (this.Height < 32)
				this.Height = 32;

			if (this.Width	 < 150)
				this.Width = 150;
		}

		/// <summary>
		/// Gives focus to the inner combo rather than to the container.
		/// </summary>
		public void SelectControl()
		{
			comboBox.Select();
		}
	}
}
