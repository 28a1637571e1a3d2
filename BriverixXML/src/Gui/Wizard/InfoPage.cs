using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Briverix.XML.Gui.Wizard
{
	/// <summary>
	/// An InfoContainer that also draws a paragraph of text below its title.
	/// </summary>
	[Designer(typeof(InfoPageDesigner))]
	public class InfoPage : InfoContainer
	{
		private string pageText = "";

		public string PageText
		{
			get { return pageText; }
			set { pageText = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawString(pageText, Font, SystemBrushes.ControlText, new RectangleF(184, 80, Width - 200, Height - 96));
		}
	}
}
