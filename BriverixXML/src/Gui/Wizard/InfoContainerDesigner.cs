/*
 * Hides the BackgroundImage property of the designed container control from the property list that
 * design-time tools build, after the base designer has filled that list.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace Briverix.XML.Gui.Wizard
{
  public class InfoContainerDesigner : System.Windows.Forms.Design.ParentControlDesigner
  {

    protected override void PreFilterProperties(System.Collections.IDictionary properties)
    {
      base.PreFilterProperties (properties);

      if( properties.Contains("BackgroundImage") )
      {
        properties.Remove("BackgroundImage");
      }
    }
  }
}
