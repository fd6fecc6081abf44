/*
 * Stand-in for the NJFLib collapsible splitter control, which can't be had here: a Windows Forms
 * Splitter that, besides resizing by dragging, hides its ControlToHide on a click (a press and
 * release without a drag) or on ToggleState, and shows it again the next time. With
 * ExpandParentForm the form shrinks by the hidden control's size and grows back. It draws its 3D
 * border and a grip in its middle. Animations are not played.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NJFLib.Controls
{
	public enum VisualStyles { Mozilla, XP, Win9x, DoubleDots, Lines }

	public class CollapsibleSplitter : Splitter
	{
		private Control controlToHide;
		private bool collapsed;
		private Point pressedAt;
		private Border3DStyle borderStyle3D = Border3DStyle.Flat;

		public int AnimationDelay { get; set; }
		public int AnimationStep { get; set; }
		public bool ExpandParentForm { get; set; }
		public bool UseAnimations { get; set; }
		public VisualStyles VisualStyle { get; set; }

		public Border3DStyle BorderStyle3D
		{
			get { return borderStyle3D; }
			set { borderStyle3D = value; Invalidate(); }
		}

		public Control ControlToHide
		{
			get { return controlToHide; }
			set { controlToHide = value; }
		}

		public bool IsCollapsed
		{
			get { return collapsed; }
		}

		/// <summary>Hides ControlToHide when shown, shows it when hidden.</summary>
		public void ToggleState()
		{
			if (controlToHide == null)
				return;
			collapsed = !collapsed;
			Form form = FindForm();
			if (ExpandParentForm && form != null)
			{
				bool across = Dock == DockStyle.Left || Dock == DockStyle.Right;
				int size = (across ? controlToHide.Width : controlToHide.Height) * (collapsed ? -1 : 1);
				if (across)
					form.Width += size;
				else
					form.Height += size;
			}
			controlToHide.Visible = !collapsed;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			pressedAt = e.Location;
			if (!collapsed)
				base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!collapsed)
				base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && Math.Abs(e.X - pressedAt.X) + Math.Abs(e.Y - pressedAt.Y) < 3)
				ToggleState();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, borderStyle3D);
			bool across = Dock == DockStyle.Left || Dock == DockStyle.Right;
			for (int i = -3; i <= 3; i++)
			{
				Point dot = across ? new Point(Width / 2 - 1, Height / 2 + i * 4) : new Point(Width / 2 + i * 4, Height / 2 - 1);
				e.Graphics.FillRectangle(SystemBrushes.ControlDark, dot.X, dot.Y, 2, 2);
			}
		}
	}
}
