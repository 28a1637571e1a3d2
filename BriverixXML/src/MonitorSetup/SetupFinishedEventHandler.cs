using System;

namespace Briverix.XML.MonitorSetup
{
    // Delegate
	public delegate void SetupFinishedEventHandler(object sender, System.EventArgs e);
}
