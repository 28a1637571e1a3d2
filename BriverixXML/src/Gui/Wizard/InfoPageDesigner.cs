/*
 * Gives a parent control a design surface without the grid, and removes the BackgroundImage entry
 * from its Properties window.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Briverix.XML.Gui.Wizard
{
	public class InfoPageDesigner : System.Windows.Forms.Design.ParentControlDesigner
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
		}
	}
}
