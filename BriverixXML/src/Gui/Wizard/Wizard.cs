/*
 * Hosts WizardPage controls and shows only the active one. Every move goes through ActivatePage,
 * which sets visibility, z-order, Back and Next state and Next's caption, then calls the page's
 * OnShown. Next lets the active page's CloseFromNext handlers choose the target through
 * PageEventArgs; Finish and Cancel close the hosting form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Briverix.XML.Gui.Wizard
{
	/// <summary>
	/// Shows its pages one at a time with Back, Next (Finish on a finish page) and Cancel buttons.
	/// </summary>
	public class Wizard : UserControl
	{
		/// <summary>
		/// Sets page order for navigation. A page still has to be in Controls to be displayed, and
		/// a control in Controls but not in this list stays hidden unless it is the active page.
		/// </summary>
		private List<WizardPage> pages = new List<WizardPage>();
		private WizardPage activePage;
		private Panel buttonPanel = new Panel();
		private Button backButton = new Button();
		private Button nextButton = new Button();
		private Button cancelButton = new Button();

		public Wizard()
		{
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 48;
			backButton.Text = "< &Back";
			nextButton.Text = "&Next >";
			cancelButton.Text = "Cancel";
			backButton.Anchor = nextButton.Anchor = cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			backButton.Click += new EventHandler(backButton_Click);
			nextButton.Click += new EventHandler(nextButton_Click);
			cancelButton.Click += new EventHandler(cancelButton_Click);
			buttonPanel.Controls.AddRange(new Control[] { backButton, nextButton, cancelButton });
			buttonPanel.Layout += new LayoutEventHandler(buttonPanel_Layout);
			Controls.Add(buttonPanel);
		}

		public List<WizardPage> Pages
		{
			get { return pages; }
		}

		public bool NextEnabled
		{
			get { return nextButton.Enabled; }
			set { nextButton.Enabled = value; }
		}

		public bool BackEnabled
		{
			get { return backButton.Enabled; }
			set { backButton.Enabled = value; }
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			// IndexOf gives -1 when the active page is missing, and 0 on the first page, so Back
			// does nothing in either case.
			int index = pages.IndexOf(activePage);
			if (index > 0)
				ActivatePage(pages[index - 1]);
		}

		/// <summary>
		/// Leaves the active page for the next one, or finishes on a finish page, unless a
		/// CloseFromNext handler names another page.
		/// </summary>
		private void nextButton_Click(object sender, EventArgs e)
		{
			int index = pages.IndexOf(activePage);
			// Example: with three pages and the last one active but not a finish page, next is
			// null; if no handler sets Page, the wizard simply stays.
			WizardPage next = (activePage.IsFinishPage || index + 1 >= pages.Count) ? null : pages[index + 1];
			PageEventArgs args = new PageEventArgs(next);
			activePage.OnCloseFromNext(args);
			if (args.Page == null)
			{
				// A null target closes the form only on a finish page.
				if (activePage.IsFinishPage && FindForm() != null)
					FindForm().Close();
				return;
			}
			// A handler that points back at the current page keeps it, and ShowFromNext is not
			// raised.
			if (args.Page == activePage)
				return;
			ActivatePage(args.Page);
			// Raised after activation, so handlers see the page visible and active; Back never
			// raises it.
			args.Page.OnShowFromNext(EventArgs.Empty);
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			if (FindForm() != null)
				FindForm().Close();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Shows the first page only if nothing was activated before loading.
			if (activePage == null && pages.Count > 0)
				ActivatePage(pages[0]);
		}

		/// <summary>
		/// The button panel is docked first, so the pages fill what is left above it.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control != buttonPanel)
			{
				// Keeps the button panel last in z-order each time another control is added.
				buttonPanel.SendToBack();
				e.Control.Visible = (e.Control == activePage);
			}
		}

		private void ActivatePage(WizardPage page)
		{
			activePage = page;
			foreach (WizardPage other in pages)
				other.Visible = (other == page);
			page.BringToFront();
			BackEnabled = pages.IndexOf(page) > 0;
			// Next is re-enabled on every activation, so a page that wants it disabled must clear
			// it again, for example in its Enter handler, which OnShown raises.
			NextEnabled = true;
			nextButton.Text = page.IsFinishPage ? "&Finish" : "&Next >";
			page.OnShown();
		}

		private void buttonPanel_Layout(object sender, LayoutEventArgs e)
		{
			// Centres the buttons vertically: a 48-pixel panel with 23-pixel buttons gives top 12.
			// Cancel sits 12 pixels from the right edge, Next 12 pixels left of Cancel, and Back
			// directly against Next.
			int top = (buttonPanel.Height - nextButton.Height) / 2;
			cancelButton.Location = new Point(buttonPanel.Width - cancelButton.Width - 12, top);
			nextButton.Location = new Point(cancelButton.Left - nextButton.Width - 12, top);
			backButton.Location = new Point(nextButton.Left - backButton.Width, top);
		}
	}
}
