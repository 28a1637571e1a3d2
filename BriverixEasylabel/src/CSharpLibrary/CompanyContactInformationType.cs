namespace Briverix.Easylabel.CSharpLibrary
{
    /// <summary>
    /// Define the contact information type (it is used to determine the company which is using this dll, refer to devrequirement.doc and project.doc).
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
