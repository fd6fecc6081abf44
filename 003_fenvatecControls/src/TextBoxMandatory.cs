/*
 * A text field with a red required-star and a red message label under it. Check fails on empty
 * text, on text longer than MaxLength, or on text that the Regex pattern does not fully cover,
 * showing the matching message from the control's resources. Every text change runs only the
 * format test and also clears any caller warning. A warning set through Warning makes Check fail
 * until the text next changes. The inner box's TextChanged and DoubleClick are raised again with
 * this control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace fenvatec.Controls
{
	/// <summary>
	/// Contrôle textbox modifié.
	/// </summary>
	public class TextBoxMandatory : UserControl, IMandatoryControl
	{
		private TextBox textBox;
		private Label labelStar;
		private IContainer components = default(IContainer);
		private Label labelCheck;
		/// <summary>
		/// Zero means no limit; the limit is checked only by Check and does not stop typing.
		/// </summary>
		private int maxLength = 0;
        /// <summary>
        /// Reads the message strings from the "Controls.Resource" table of the control's assembly.
        /// </summary>
        private ResourceManager resourceManager;
        /// <summary>
        /// A null or empty pattern turns the format test off.
        /// </summary>
        private String regex;
        /// <summary>
        /// Set by Warning and cleared on every text change; while it is set and the label is shown,
        /// Check fails without checking again.
        /// </summary>
        private bool isWarningSet = false;
        public event EventHandler DoubleClick;
        public event EventHandler TextChanged;

		#region Constructeur
		/// <summary>
		/// Initialise le contrôle et charge les ressources des messages.
		/// </summary>
		public TextBoxMandatory()
		{
			InitializeComponent();
            // Hidden after the designer setup, whatever the resources set, so no message shows
            // until a test fails.
            this.labelCheck.Visible = false;
            this.resourceManager = new ResourceManager("Controls.Resource", this.GetType().Assembly);
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// La méthode InitializeComponent permet de créer le composant.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TextBoxMandatory));
            this.textBox = new System.Windows.Forms.TextBox();
            this.labelStar = new System.Windows.Forms.Label();
            this.labelCheck = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.AccessibleDescription = resources.GetString("textBox.AccessibleDescription");
            this.textBox.AccessibleName = resources.GetString("textBox.AccessibleName");
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox.Anchor")));
            this.textBox.AutoSize = ((bool)(resources.GetObject("textBox.AutoSize")));
            this.textBox.BackColor = System.Drawing.Color.White;
            this.textBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox.BackgroundImage")));
            this.textBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox.Dock")));
            this.textBox.Enabled = ((bool)(resources.GetObject("textBox.Enabled")));
            this.textBox.Font = ((System.Drawing.Font)(resources.GetObject("textBox.Font")));
            this.textBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox.ImeMode")));
            this.textBox.Location = ((System.Drawing.Point)(resources.GetObject("textBox.Location")));
            this.textBox.MaxLength = ((int)(resources.GetObject("textBox.MaxLength")));
            this.textBox.Multiline = ((bool)(resources.GetObject("textBox.Multiline")));
            this.textBox.Name = "textBox";
            this.textBox.PasswordChar = ((char)(resources.GetObject("textBox.PasswordChar")));
            this.textBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox.RightToLeft")));
            this.textBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox.ScrollBars")));
            this.textBox.Size = ((System.Drawing.Size)(resources.GetObject("textBox.Size")));
            this.textBox.TabIndex = ((int)(resources.GetObject("textBox.TabIndex")));
            this.textBox.Text = resources.GetString("textBox.Text");
            this.textBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox.TextAlign")));
            this.textBox.Visible = ((bool)(resources.GetObject("textBox.Visible")));
            this.textBox.WordWrap = ((bool)(resources.GetObject("textBox.WordWrap")));
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBox.DoubleClick += new System.EventHandler(this.textBox_DoubleClick);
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
            // $this
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.labelCheck);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.labelStar);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "TextBoxMandatory";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.EnabledChanged += new System.EventHandler(this.TextBoxMandatory_EnabledChanged);
            this.SizeChanged += new System.EventHandler(this.TextBoxMandatory_SizeChanged);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Active ou désactive le control
        /// </summary>
        /// <param name="isEnabled"> Si vrai active le contrôle</param>
        public void Enable(bool isEnabled)
        {
            // The box is set directly as well as through Enabled, because setting an unchanged
            // Enabled raises no EnabledChanged and would leave the box's colour as it was.
            this.textBox.Enabled = isEnabled;
            this.textBox.BackColor = isEnabled ? System.Drawing.Color.White : System.Drawing.Color.LightGray;
            this.Enabled = isEnabled;
        }

        /// <summary>
        /// Rend la textbox en lecture seul
        /// </summary>
        /// <param name="isReadOnly">Vrai si la texbox doit etre en readonly</param>
        public void SetReadOnly(bool isReadOnly)
		{
			// A read-only box stays enabled and is still tested by Check.
			this.textBox.ReadOnly = isReadOnly;
		}

        /// <summary>
        /// Texte de la TextBoxMandatory
        /// </summary> 
        [System.ComponentModel.Category("TextBoxMandatory control")]
        [System.ComponentModel.Description("Text")]
        override public string Text
        {
            get
            {
                // The box's casing setting is applied again on reading, so text that reached the
                // box in another case still comes back converted; for example, "abc" is returned
                // as "ABC" when the casing is Upper.
                if (textBox.CharacterCasing == CharacterCasing.Upper)
                {
                    return textBox.Text.ToUpper();
                }
                else if (textBox.CharacterCasing == CharacterCasing.Lower)
                {
                    return textBox.Text.ToLower();
                }
                else
                {
                    return textBox.Text;
                }   
            }
            set
            {
                // Writing the box raises its TextChanged, which runs the format test and clears
                // any warning.
                this.textBox.Text = value;
            }
        }

		/// <summary>
		/// longueur maxi du champ texte. 0 signifie pas de longueur maxi 
		/// </summary> 
        [System.ComponentModel.Category("TextBoxMandatory control")]
        [System.ComponentModel.Description("Max Length")]
        public int MaxLength
		{
            get
            {
                return maxLength;
            }
            set
            {
                // The value is only stored here; it takes effect at the next Check.
                maxLength = value;
                this.Invalidate();
            }
		}

        /// <summary>
        /// Expréssion régulière pour vérifier la validité du texte
        /// </summary> 
        [System.ComponentModel.Category("TextBoxMandatory control")]
        [System.ComponentModel.Description("Regular Expression")]
        public string Regex
        {
            get
            {
                return regex;
            }
            set
            {
                // The pattern is compiled only when a test runs, so an invalid pattern throws an
                // ArgumentException there, not here.
                regex = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le caractère masquant les caractères saisis pour ce contrôle.
        /// </summary> 
        public char PasswordChar
        {
            get
            {
                return this.textBox.PasswordChar;
            }
            set
            {
                this.textBox.PasswordChar = value;
            }
        }

        /// <summary>
        /// Controle du format du texte avec l'expression régulière
        /// </summary>
        /// <returns> Retourne 'true' si le format est valide, 
        ///           retourne 'false' si le texte n'est pas correct</returns>
        private bool IsWellFormated()
        {
            //Contrôle seulement s'il y a une expression régulière et un texte
            if (string.IsNullOrEmpty(this.regex) == false && string.IsNullOrEmpty(this.textBox.Text) == false)
            {
                Regex exp = new Regex(this.regex);
                if (exp != null)
                {
                    string input = this.textBox.Text;
                    // The text is well formed only if the lengths of the successive
                    // non-overlapping matches add up to the whole text. For example, [0-9]+ on
                    // "12a3" matches "12" and "3", giving 3, not 4, so it fails; on "123" a single
                    // match of 3 passes.
                    Match match = exp.Match(input);
                    if (!match.Success)
                    {
                        return false;
                    }
                    int matchedLength = 0;
                    while (match.Success)
                    {
                        matchedLength += match.Value.Length;
                        match = match.NextMatch();
                    }
                    if (matchedLength != input.Length)
                    {
                        return false;
                    }
                }
            }
            // No pattern or empty text passes, because emptiness is Check's concern.
            return true;
        }

        /// <summary>
        /// Affiche un message d'avertissement
        /// </summary>
        /// <param name="warning">Message d'avertissement</param>
        public void Warning(string warning)
        {
            // The message stays until the next text change or Check.
            this.isWarningSet = true;
            this.labelCheck.Text = warning;
            this.labelCheck.Visible = true;
        }

        /// <summary>
        /// Vérifie si la saisie est obligatoire. 
        /// </summary> 
        /// <returns> Retourne 'true' si pas d'erreur de saisie, 
        ///           retourne 'false' si le texte n'est pas correct</returns>
        public bool Check()
        {
            //S'il y a un avertissement on ne contrôle pas
            if (isWarningSet && labelCheck.Visible)
            {
                // The caller's warning stays in the label instead of being replaced by a Check
                // message.
                return false;
            }

            //On masque le message d'erreur
            labelCheck.Visible = false;
            //Si le champs est vide
            if (this.textBox.Text.Length == 0)
            {
                //on affiche un message d'erreur
                labelCheck.Text = resourceManager.GetString("TextBoxMandatory.Mandatory");
                labelCheck.Visible = true;
            }

            //Si champs non vide mais trop long
            if (labelCheck.Visible == false && maxLength > 0 && textBox.Text.Length > maxLength)
            {
                // The TooLong text takes maxLength as its {0}; for example, with a limit of 10 and
                // 12 typed characters it shows 10.
                string strMessage = resourceManager.GetString("TextBoxMandatory.TooLong");
                System.Text.StringBuilder strB = new System.Text.StringBuilder();
                strB.AppendFormat(strMessage, maxLength);
                //on affiche un message d'erreur
                labelCheck.Text = strB.ToString();
                labelCheck.Visible = true;
            }

            //Test du format du texte
            if (this.IsWellFormated() == false)
            {
                //on affiche un message d'erreur
                labelCheck.Text = resourceManager.GetString("TextBoxMandatory.BadFormat");
                // The format test runs even after a TooLong message and replaces it. Empty text
                // always passes this test, so the Mandatory message stays.
                labelCheck.Visible = true;
            }

            // The result is read from the label, so any of the three tests above can make it
            // false.
            return (labelCheck.Visible == false);
        }

		/// <summary>
		/// Controle du double click 
		/// </summary>
		/// <param name="sender">objet appellant l'événement</param>
        /// <param name="e">evennement</param>
        private void textBox_DoubleClick(object sender, EventArgs e)
		{
			if (DoubleClick != null)
			{
				DoubleClick(this, e);
			}
		}

		/// <summary>
		/// Controle lors du changement de texte
		/// </summary>
		/// <param name="sender">objet appellant l'événement</param>
        /// <param name="e">evennement</param>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit ends a warning, so the label now shows only the format result.
            isWarningSet = false;
            //On teste aussi le format du texte
            if(this.IsWellFormated() == false)
            {
                //on affiche un message d'erreur
                labelCheck.Text = resourceManager.GetString("TextBoxMandatory.BadFormat");
                labelCheck.Visible = true;
            }
            else
            {
                // This also hides a Mandatory or TooLong message left by the last Check.
                this.labelCheck.Visible = false;
            }
            if (TextChanged != null)
            {
                // Raised after the label is updated, so handlers see the new error state.
                TextChanged(this, e);
            }
        }

		/// <summary>
		/// Controle lors du changement d'état Enable
		/// </summary>
        /// <param name="sender">objet appellant l'événement</param>
        /// <param name="e">evennement</param>
        private void TextBoxMandatory_EnabledChanged(object sender, EventArgs e)
		{
			// Activation ou désactivation du texte
			this.textBox.Enabled = this.Enabled;
			// Affiche ou masque l'étoile de saisie obligatoire
			this.labelStar.Visible = this.Enabled;
			// Change la couleur de fond du champ texte
			this.textBox.BackColor = (this.Enabled)? Color.White: Color.LightGray;
		}
		
		/// <summary>
		/// Controle lors du changement de taille
		/// </summary>
        /// <param name="sender">objet appellant l'événement</param>
        /// <param name="e">evennement</param>
        private void TextBoxMandatory_SizeChanged(object sender, EventArgs e)
		{
			// permet d'afficher le texte d'erreur 
			if (this.Height < 32)
			{
				// The minimum height leaves room for the message under the box. The set raises
				// SizeChanged again, which then does nothing.
				this.Height = 32;
			}
		}

        /// <summary>
        /// Surcharge de la propriété Font
        /// </summary>
        public override Font Font
        {
            set
            {
                // A null font is ignored; the font goes to the box and the message but not to the
                // star.
                if (value != null)
                {
                    base.Font = value;
                    this.textBox.Font = value;
                    this.labelCheck.Font = value;
                }
            }
        }

        /// <summary>
        /// Surcharge de la propriété BackColor
        /// </summary>
        public override Color BackColor
        {
            set
            {
                // Only the control's own background changes; the box's colour is set by Enable and
                // the enabled-change handler.
                base.BackColor = value;
            }
        }

        /// <summary>
        ///  Obtient ou définit la casse des caractères qui apparaissent dans un contrôle System.Windows.Forms.TextBox.
        /// </summary>
        public CharacterCasing CharacterCasing
        {
            get
            {
                return this.textBox.CharacterCasing;
            }
            set
            {
                this.textBox.CharacterCasing = value;
            }
        }

        /// <summary>
        /// Active la zone de texte
        /// </summary>
        public void SelectControl()
        {
            // Focus goes to the inner box, where typing happens.
            textBox.Select();
        }
    }
}
