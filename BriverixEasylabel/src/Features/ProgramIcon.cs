using System.Drawing;
using Briverix.Easylabel.CSharpLibrary;

namespace Briverix.Easylabel.Features
{
    /// <summary>
    /// The program icon of an edition: one icon resource per company contact type.
    /// </summary>
    public static class ProgramIcon
    {
        public static Icon GetProgramIcon(ProgramType programType)
        {
            return new Icon(typeof(ProgramIcon), EasylabelFeatures.ContactFor(programType) + ".ico");
        }
    }
}
