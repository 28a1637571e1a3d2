using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Briverix.XML.Gui.Wizard
{
	/// <summary>
	/// One page of a Wizard.
	/// </summary>
	[Designer(typeof(WizardPageDesigner))]
	public class WizardPage : Panel
	{
		private bool isFinishPage = false;

		/// <summary>
		/// Raised by Next (or Finish) before the wizard leaves this page.
		/// </summary>
		public event PageEventHandler CloseFromNext;

		/// <summary>
		/// Raised after Next has brought the wizard to this page.
		/// </summary>
		public event EventHandler ShowFromNext;

		public bool IsFinishPage
		{
			get { return isFinishPage; }
			set { isFinishPage = value; }
		}

		internal void OnCloseFromNext(PageEventArgs e)
		{
			if (CloseFromNext != null)
				CloseFromNext(this, e);
		}

		internal void OnShowFromNext(EventArgs e)
		{
			if (ShowFromNext != null)
				ShowFromNext(this, e);
		}

		internal void OnShown()
		{
			OnEnter(EventArgs.Empty);
		}
	}
}
