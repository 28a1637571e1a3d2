namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	#region Using Directives

	using System.Collections.Generic;
	using System.Windows.Forms;

	#endregion

	#region DengleUtils

	/// <summary>
	/// Holder for shared dongle state used across the protection code.
	/// </summary>
	internal class DengleUtils
	{
		/// <summary>
		/// Query results keyed by name. The field is static and shared by all callers, and it stays
		/// null until something assigns it.
		/// </summary>
		internal static Dictionary<string, int> s_QueryBoxLicenseResult;
	}
	#endregion
}

namespace Briverix.Easylabel.CSharpLibrary
{
    /// <summary>
    /// Define the contact ifnroamtion type (it is used to be determined readioly also the company which is using this dll, refer to devrequirement.doc and project.doc).
    /// </summary>
    public enum CompanyContactInformationType
    {
        /// <summary>
        /// Includes company type "BriverixSuper", "Reseller", "PrintOnly", "TerminalServer", "BriverixStart", "MultiUser"
        /// </summary>
        Briverix = 0,
        /// <summary>
        /// Includes company type "GodexStart"
        /// </summary>
        Godex,
    }
}
