/*
 * Adds a single "Remove Page" design-time verb to a wizard page. The verb removes the page from
 * its parent wizard, or disposes it if it has no wizard parent, inside one designer transaction.
 */
using System;
using Briverix.XML.Gui.Wizard;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Briverix.XML.Gui.Wizard
{
	public class WizardPageDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		public override DesignerVerbCollection Verbs 
		{
			get 
			{
				// A new collection is built on every get, so the verb's handler is bound to this
				// designer instance.
				DesignerVerbCollection verbs = new DesignerVerbCollection();
				verbs.Add(new DesignerVerb("Remove Page", new EventHandler(handleRemovePage)));
				return verbs;
			}
		}

		private void handleRemovePage(object sender, EventArgs e) 
		{
			// remove this page from parent 
			WizardPage page = this.Control as WizardPage;
				
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
			IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			DesignerTransaction transaction = host.CreateTransaction("Remove Page");
			// The page leaves both the wizard's page list and its control collection between the
			// changing and changed notifications, so the wizard is recorded without it. The host
			// then destroys the page as a component.
			if (page.Parent is Wizard) 
			{
				Wizard w = page.Parent as Wizard;
				changeService.OnComponentChanging(w, null);
				w.Pages.Remove(page);
				w.Controls.Remove(page);
				changeService.OnComponentChanged(w, null, null, null);
				host.DestroyComponent(page);
			} 
			else 
			{
				changeService.OnComponentChanging(page, null);
				page.Dispose();
				changeService.OnComponentChanged(page, null, null, null);
			}
			transaction.Commit();
		}
	}
}
