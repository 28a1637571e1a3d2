/*
 * Carries the new ProgramType to handlers of a program-type change; the value is set once in the
 * constructor and is read-only afterwards.
 */
using System;
using Briverix.Easylabel.CSharpLibrary;

namespace Briverix.Easylabel.SoftwareProtection
{
	public class ProgramTypeChangedEventArgs : System.EventArgs
	{
		private ProgramType newProgramType;
		public ProgramTypeChangedEventArgs(ProgramType theNewProgramType)
		{
			newProgramType = theNewProgramType;
		}

		public ProgramType NewProgramType
		{
			get
			{
				return newProgramType;
			}
		}
	}
}
