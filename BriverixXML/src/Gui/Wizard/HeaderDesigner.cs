/*
 * Gives a parent control a design surface without the grid, and removes the BackgroundImage and
 * DrawGrid entries from the Properties window after the base filtering runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Briverix.XML.Gui.Wizard
{
	public class HeaderDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		protected override bool DrawGrid
		{
			get { return false; }
		}

		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties (properties);
			if (properties.Contains("BackgroundImage"))
			{
				properties.Remove("BackgroundImage");
			}
			if (properties.Contains("DrawGrid"))
			{
				properties.Remove("DrawGrid");
			}
		}

	}
}
