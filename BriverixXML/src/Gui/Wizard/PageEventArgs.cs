using System;

namespace Briverix.XML.Gui.Wizard
{
	/// <summary>
	/// Arguments of CloseFromNext: Page is where the wizard goes next. A handler that sets it to
	/// the current page keeps the wizard there; on the finish page it starts as null, and a handler
	/// that sets it keeps the wizard from finishing.
	/// </summary>
	public class PageEventArgs : EventArgs
	{
		private WizardPage page;

		public PageEventArgs(WizardPage page)
		{
			this.page = page;
		}

		public WizardPage Page
		{
			get { return page; }
			set { page = value; }
		}
	}
}
