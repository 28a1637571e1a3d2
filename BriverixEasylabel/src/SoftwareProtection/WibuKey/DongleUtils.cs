/*
 * Keeps one process-wide static map from text keys to int values; it stays null until assigned.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	#region Using Directives

	using System.Collections.Generic;
	using System.Windows.Forms;

	#endregion

	#region DongleUtils

	internal class DongleUtils
	{
		internal static Dictionary<string, int> s_QueryBoxLicenseResult;
	}
	#endregion
}
