using System;
using Briverix.Easylabel.Language;
using Briverix.Easylabel.Initialize;

namespace Briverix.Easylabel.CSharpLibrary
{
	/// <summary>
	/// Converter
	/// </summary>	
	public class ProgramTypeConverter
	{
		// Data
		private ProgramType theTypeToConvert;
		private MessageStrings MSGStrings;


		// Construction
		public ProgramTypeConverter(ProgramType typeToConvert) : this(typeToConvert, StartUp.MSGStrings)
		{
		}

		/// <summary>
		/// The messages table is kept and queried on every ToString call. The one-argument
		/// constructor binds whatever StartUp.MSGStrings holds at construction time.
		/// </summary>
		public ProgramTypeConverter(ProgramType typeToConvert, MessageStrings messages)
		{
			theTypeToConvert = typeToConvert;
			MSGStrings = messages;
		}


		// Overrides
		public override string ToString()
		{
			switch (theTypeToConvert)
			{
				case ProgramType.Gold:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.Gold);
				case ProgramType.BriverixSuper:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.BriverixSuper);
				case ProgramType.MultiUser:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MultiUser);
				case ProgramType.Platinum:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.Platinum);
				case ProgramType.PlatinumDemo:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.PlatinumDemo);
				case ProgramType.PrintOnly:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.PrintOnly);
				case ProgramType.Reseller:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.Reseller);
				case ProgramType.Silver:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.Silver);
				case ProgramType.TerminalServer:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.TerminalServer);
				case ProgramType.NetPrintServer:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.NetPrintServer);
				// All seven Start editions share one display name, so the text alone cannot tell
				// them apart; compare the ProgramType instead.
				case ProgramType.BriverixStart:
				case ProgramType.GodexStart:
				case ProgramType.TradexStart:
				case ProgramType.TradexStartApolloOnly:
				case ProgramType.TradexStartFargoOnly:
				case ProgramType.TradexStartTSCOnly:
				case ProgramType.MicroplexStart:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.StartVersion);
				// Any other value returns the untranslated literal "Invalid" rather than throwing.
				default:
					return "Invalid";
			}
		}
	}
}
