/*
 * Maps the edition number read from a protection key to a ProgramType and a display string. Both
 * are fixed once in the constructor, and the ProgramType property and ToString only return what it
 * chose. The text therefore stays in whatever language StartUp.MSGStrings gave when the object was
 * built.
 */
using System.Windows.Forms;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.Language;

namespace Briverix.Easylabel.SoftwareProtection
{
	internal class BriverixWibukeyDataConverter
	{
		/// <summary>
		/// Every branch of the constructor's switch assigns this, including the default, so no key
		/// number leaves it unset.
		/// </summary>
		ProgramType programType;
		string programTypeString;

		public BriverixWibukeyDataConverter(int keyProgramType)
		{
			// Numbers 0 to 7 and 9 each have their own edition. The number 8, negative numbers and
			// anything above 9 all fall to the default, so for example 8 yields PlatinumDemo with
			// the demo text.
			switch (keyProgramType) 
			{
				case 0:
					programType = ProgramType.BriverixSuper;
					// Unlike the other cases, this text is a fixed string that does not go through
					// StartUp.MSGStrings, so it reads the same in every language.
					programTypeString = "Briverix Super Key"; 
					break;
				case 1:
					programType = ProgramType.Reseller;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGRESALERSENTINEL);
					break;
				case 2:
					programType = ProgramType.PrintOnly;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPRINTONLYSENTINEL);
					break;
				case 3:
					programType = ProgramType.TerminalServer;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTERMINALSENTINEL);
					break;
				case 4:
					programType = ProgramType.Silver;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGSILVERSENTINEL);
					break;
				case 5:
					programType = ProgramType.Gold;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGGOLDSENTINEL);
					break;
				case 6:
					programType = ProgramType.Platinum;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPLANTINUMSENTINEL);
					break;
				case 7:
					programType = ProgramType.MultiUser;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGNETWORKSENTINEL);
					break;
				case 9:
					programType = ProgramType.NetPrintServer;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGNETPRINTSERVERKEY);
					break;
			
				default:
					programType = ProgramType.PlatinumDemo;
					programTypeString = StartUp.MSGStrings.GetTranslation(MessageStrings.MessageID.MSGDEMOSENTINEL);
					break;
			}
		}

		// Properties
		public ProgramType ProgramType
		{
			get 
			{
				return programType;
			}
		}

		// Overrides
		public override string ToString()
		{
			return programTypeString;
		}
	}
}
