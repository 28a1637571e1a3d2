namespace Briverix.Easylabel.SoftwareProtection
{
    /// <summary>
    /// where the protection key is looked for
    /// </summary>
    public enum ProtectionLocationType
    {
        /// <summary>
        /// The numeric values are fixed from 0. Invalid comes last and marks a value that is not a
        /// location.
        /// </summary>
        Local = 0,
        Network,
        Both,
        Invalid
    }
}
