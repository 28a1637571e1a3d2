/*
 * Draws the header entirely in OnPaint: title, wrapped description, an optional right-side image
 * and a bottom rule. Each property setter invalidates, so a change shows on the next paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Briverix.XML.Gui.Wizard
{
	/// <summary>
	/// The band at the top of a wizard page: a bold title, a description below it and an image on
	/// the right.
	/// </summary>
	[Designer(typeof(HeaderDesigner))]
	public class Header : Panel
	{
		private string title = "";
		private string description = "";
		private Image image;

		public Header()
		{
			// With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint;
			// ResizeRedraw repaints everything on resize, because the text wrap and image position
			// depend on Width.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public string Title
		{
			get { return title; }
			set { title = value; Invalidate(); }
		}

		public string Description
		{
			get { return description; }
			set { description = value; Invalidate(); }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Keeps the description left of the image: Width 400 with a 48-pixel image gives 400 -
			// 32 - 56 = 312.
			int textWidth = Width - 32 - ((image != null) ? image.Width + 8 : 0);
			using (Font bold = new Font(Font, FontStyle.Bold))
			{
				e.Graphics.DrawString(title, bold, SystemBrushes.ControlText, 16, 8);
			}
			// Indented to x 32 under the title at x 16, and clipped to the band's height.
			e.Graphics.DrawString(description, Font, SystemBrushes.ControlText, new RectangleF(32, 26, textWidth, Height - 28));
			if (image != null)
				e.Graphics.DrawImage(image, Width - image.Width - 8, (Height - image.Height) / 2);
			// A one-pixel separator on the last row of the band.
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
		}
	}
}
