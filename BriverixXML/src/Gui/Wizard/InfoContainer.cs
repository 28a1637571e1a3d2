using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Briverix.XML.Gui.Wizard
{
	/// <summary>
	/// A welcome or completion page body: the image down the left side and a large title beside
	/// it, with room for child controls below the title.
	/// </summary>
	[Designer(typeof(InfoContainerDesigner))]
	public class InfoContainer : Panel
	{
		private string pageTitle = "";
		private Image image;

		public InfoContainer()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public string PageTitle
		{
			get { return pageTitle; }
			set { pageTitle = value; Invalidate(); }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (image != null)
				e.Graphics.DrawImage(image, 0, 0, image.Width, Height);
			using (Font titleFont = new Font(Font.FontFamily, 12f, FontStyle.Bold))
			{
				e.Graphics.DrawString(pageTitle, titleFont, SystemBrushes.ControlText, new RectangleF(184, 16, Width - 200, 56));
			}
		}
	}
}
