/*
 * Draws a small numbered step marker in one of three looks: active, inactive but clickable, or
 * inactive and disabled. Activate and Desactivate create a state object. Its constructor enables
 * or disables the inner link, and the State setter then has it push six colours into ChangeColors,
 * which stores them and repaints. The Paint handler draws the outer border, the bottom line and a
 * frame around the link from those stored colours. Clicks on the inner link are re-raised as this
 * control's LinkClicked event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Indicator of a wizard step.
	/// </summary>
	public class StepIndicator : System.Windows.Forms.UserControl
	{
		#region Control variables

		private System.Windows.Forms.LinkLabel linkLabelIndicator;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Internal state variables

		/// <summary>
		/// Held only to record the current state. Colours are applied once when the state is
		/// assigned, not on every paint.
		/// </summary>
		private StepIndicatorState state;
		/// <summary>
		/// Colour chosen by the user of the control, read by the states when they are applied. It
		/// keeps its default value until set.
		/// </summary>
		private Color borderLineColor;
		/// <summary>
		/// The current… fields hold what the last state applied, and they are the only colours the
		/// Paint handler uses.
		/// </summary>
		private Color currentBorderLineColor;
		private Color currentBottomLineColor;
		private Color linkBorderColor;

		#endregion

		#region LinkClicked event

		/// <summary>
		/// Redirect LinkClicked event handler of link label
		/// </summary>
		public event LinkLabelLinkClickedEventHandler LinkClicked;

		#endregion

		#region Initialization
		public StepIndicator()
		{
			InitializeComponent();

			// Starts disabled, before any BorderLineColor is set, so this first look uses the
			// default colour for the bottom line.
			State = new StepIndicatorInactivedDisabled(this);
			
			Paint += new PaintEventHandler(StepIndicator_Paint);
		}
		#endregion

		#region Clean up

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.linkLabelIndicator = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// linkLabelIndicator
			// 
			this.linkLabelIndicator.BackColor = System.Drawing.Color.LightYellow;
			this.linkLabelIndicator.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkLabelIndicator.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabelIndicator.Location = new System.Drawing.Point(3, 3);
			this.linkLabelIndicator.Name = "linkLabelIndicator";
			this.linkLabelIndicator.Size = new System.Drawing.Size(20, 20);
			this.linkLabelIndicator.TabIndex = 0;
			this.linkLabelIndicator.TabStop = true;
			this.linkLabelIndicator.Text = "1";
			this.linkLabelIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkLabelIndicator.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelIndicator_LinkClicked);
			// 
			// StepIndicator
			// 
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.linkLabelIndicator);
			this.Name = "StepIndicator";
			this.Size = new System.Drawing.Size(26, 26);
			this.ResumeLayout(false);

		}
		#endregion

		#region State

		/// <summary>
		/// Forwards the attribution to the property State
		/// </summary>
		private StepIndicatorState State
		{
			set 
			{
				// The state must be stored before its colours are applied. Its constructor has
				// already set the link's Enabled flag.
				state = value;
				state.ChangeColors();
			}
		}

		/// <summary>
		/// Change the state of the control to Actived
		/// </summary>
		public void Activate()
		{
			State = new StepIndicatorActived(this);
		}

		/// <summary>
		/// Change the state of the control to Desactived
		/// </summary>
		/// <param name="enabled">Change the state to Inactived Enabled if true and Inactived Disabled if false</param>
		public void Desactivate(bool enabled)
		{
			// true gives the clickable inactive look, and false disables the link.
			if (enabled)
			{
				State = new StepIndicatorInactivedEnabled(this);
			}
			else
			{
				State = new StepIndicatorInactivedDisabled(this);
			}
		}

		/// <summary>
		/// Redirect the text to the control link label inside
		/// </summary>
		public override string Text
		{
			set 
			{
				linkLabelIndicator.Text = value;
			}
		}

		/// <summary>
		/// Get or set the color of border
		/// </summary>
		public Color BorderLineColor
		{
			get 
			{
				return borderLineColor;
			}
			set
			{
				// Only repaints. The states copy this value when applied, so a new colour shows
				// after the next Activate or Desactivate.
				borderLineColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Change the colors of the controls
		/// </summary>
		/// <param name="backColor">The back color of this control</param>
		/// <param name="linkBackColor">The back color of inner link label</param>
		/// <param name="linkColor">The color of text of inner link label</param>
		public void ChangeColors(Color backColor, Color linkBackColor, Color linkColor, Color borderLineColor, Color currentBottomLineColor, Color linkBorderColor)
		{
			// Arguments map in order: control back colour, link back colour, link text colour,
			// outer border, bottom line, link frame.
			BackColor = backColor;
			linkLabelIndicator.BackColor = linkBackColor;
			linkLabelIndicator.LinkColor = linkColor;
			currentBorderLineColor = borderLineColor;
			this.currentBottomLineColor = currentBottomLineColor;
			this.linkBorderColor = linkBorderColor;

			Refresh();
		}
		
		#endregion

		#region Events

		/// <summary>
		/// Draw the control
		/// </summary>
		private void StepIndicator_Paint(object sender, PaintEventArgs e)
		{
			// Top, left and right edges share the border colour.
			Pen lightYellowPen = new Pen(currentBorderLineColor);
			 
			// Top line
			e.Graphics.DrawLine(
				lightYellowPen, 
				0, 0, 
				this.Width, 0);

			// Left line
			e.Graphics.DrawLine(
				lightYellowPen, 
				0, 0, 
				0, this.Height);

			// Right line
			int right = this.Width - 1;

			// Drawn at Width - 1 because pixel columns run from 0 to Width - 1; for the 26-pixel
			// control that is column 25.
			e.Graphics.DrawLine(
				lightYellowPen, 
				right, 0, 
				right, this.Height);

			// Bottom line
			Pen gainsboroPen = new Pen(currentBottomLineColor);
			// Drawn last, so it covers the bottom pixels of the left and right lines.
			int bottom = this.Height - 1;
			e.Graphics.DrawLine(
				gainsboroPen, 
				0, bottom, 
				this.Width, bottom);

			// A link's border
			Pen gainsboroPen2 = new Pen(linkBorderColor);
			// The frame is one pixel larger than the link on each side, so it encloses the link
			// that sits at (3, 3).
			Rectangle rectangle = linkLabelIndicator.DisplayRectangle;
			rectangle.Location = new Point (linkLabelIndicator.Top - 1, linkLabelIndicator.Left - 1);
			rectangle.Width += 1;
			rectangle.Height += 1;
			e.Graphics.DrawRectangle(
				gainsboroPen2,
				rectangle);

			lightYellowPen.Dispose();
			gainsboroPen.Dispose();
			gainsboroPen2.Dispose();
		}

		/// <summary>
		/// Redirect LinkClicked event handler of link label
		/// </summary>
		private void linkLabelIndicator_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The event is raised with this control as sender and null event arguments, so
			// handlers must not read the link data.
			if (LinkClicked != null)
				LinkClicked(this, null);
		}
		#endregion

		#region Properties

		public LinkLabel LinkLabel
		{
			get 
			{
				return linkLabelIndicator;
			}
		}

		#endregion
	}

	#region States

	/// <summary>
	/// Base state. The constructor sets the link's Enabled flag, and ChangeColors does nothing
	/// unless a subclass overrides it.
	/// </summary>
	public class StepIndicatorState
	{
		protected StepIndicator stepIndicator;

		public StepIndicatorState(StepIndicator stepIndicator, bool enabled)
		{
			this.stepIndicator = stepIndicator;
			this.stepIndicator.LinkLabel.Enabled = enabled;
		}

		public virtual void ChangeColors()
		{

		}
	}

	public class StepIndicatorInactivedDisabled : StepIndicatorState
	{
		public StepIndicatorInactivedDisabled(StepIndicator stepIndicator) : base (stepIndicator, false)
		{
		}

		public override void ChangeColors()
		{
			// Black link background with gainsboro text. The bottom line takes BorderLineColor,
			// while the other edges stay white.
			stepIndicator.ChangeColors(System.Drawing.Color.White, System.Drawing.Color.Black, System.Drawing.Color.Gainsboro, System.Drawing.Color.White, stepIndicator.BorderLineColor, System.Drawing.Color.Gainsboro);
		}
	}

	public class StepIndicatorInactivedEnabled : StepIndicatorState
	{
		public StepIndicatorInactivedEnabled(StepIndicator stepIndicator) : base (stepIndicator, true)
		{
		}

		public override void ChangeColors()
		{
			// Same as the disabled look except for a light-yellow link background, and the link
			// stays enabled.
			stepIndicator.ChangeColors(System.Drawing.Color.White, System.Drawing.Color.LightYellow, System.Drawing.Color.Gainsboro, System.Drawing.Color.White, stepIndicator.BorderLineColor, System.Drawing.Color.Gainsboro);
		}
	}

	public class StepIndicatorActived : StepIndicatorState
	{
		public StepIndicatorActived(StepIndicator stepIndicator) : base (stepIndicator, true)
		{
		}

		public override void ChangeColors()
		{
			// The border and the link text take BorderLineColor, while the bottom line and the
			// link frame blend into the white background.
			stepIndicator.ChangeColors(System.Drawing.Color.White, System.Drawing.Color.White, stepIndicator.BorderLineColor, stepIndicator.BorderLineColor, System.Drawing.Color.White, System.Drawing.Color.White);
		}
	}

	#endregion
}
