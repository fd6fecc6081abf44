/*
 * Draws itself only when constructed with an image, which sets OwnerDraw; otherwise WinForms keeps
 * its own menu drawing, so OnDrawItem never sees a null image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenvatec.xcsmcControls
{
	// Menu item that draws an image before its text.
	public class RichMenuItem : MenuItem
	{
		private Image image;

		public RichMenuItem(string text, EventHandler onClick) : base(text, onClick)
		{
		}

		public RichMenuItem(string text, EventHandler onClick, Image image) : base(text, onClick)
		{
			this.image = image;
			OwnerDraw = image != null;
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			Size size = TextRenderer.MeasureText(Text, SystemInformation.MenuFont);
			// The 24 extra pixels hold the 16-pixel image, which starts 2 pixels in; the text
			// starts at 22. The height is at least 20, so the image always fits.
			e.ItemWidth = size.Width + 24;
			e.ItemHeight = Math.Max(size.Height, 20);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Centres the image vertically: in a 20-pixel item it sits at Top + 2.
			e.Graphics.DrawImage(image, e.Bounds.Left + 2, e.Bounds.Top + (e.Bounds.Height - 16) / 2, 16, 16);
			TextRenderer.DrawText(e.Graphics, Text, SystemInformation.MenuFont, new Point(e.Bounds.Left + 22, e.Bounds.Top + 3), e.ForeColor);
		}
	}
}
