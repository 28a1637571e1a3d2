using System;

namespace Briverix.XML.Gui.Wizard
{
	// Delegate
	public delegate void PageEventHandler(object sender, PageEventArgs e);
}
