/*
 * Turns a ProgramType value into display text in the user's language. The constructor stores the
 * edition and a MessageStrings object, and ToString picks a message ID for the edition and looks
 * it up through that object on every call.
 */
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
		/// <summary>
		/// The one-argument constructor copies the reference held in StartUp.MSGStrings at
		/// construction time, so if StartUp.MSGStrings is later replaced, this converter keeps
		/// using the old object.
		/// </summary>
		private MessageStrings MSGStrings;


		// Construction
		public ProgramTypeConverter(ProgramType typeToConvert) : this(typeToConvert, StartUp.MSGStrings)
		{
		}

		public ProgramTypeConverter(ProgramType typeToConvert, MessageStrings messages)
		{
			theTypeToConvert = typeToConvert;
			MSGStrings = messages;
		}


		// Overrides
		public override string ToString()
		{
			// A value with no case, such as an integer cast to ProgramType that has no named
			// member, gets no translated text and returns the fixed English word Invalid.
			switch (theTypeToConvert)
			{
				case ProgramType.Gold:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGGOLD);
				case ProgramType.BriverixSuper:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTHAROSUPER);
				case ProgramType.MultiUser:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGMULTIUSER);
				case ProgramType.Platinum:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPLATINUM);
				case ProgramType.PlatinumDemo:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPLATINUMDEMO);
				case ProgramType.PrintOnly:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPRINTONLY);
				case ProgramType.Reseller:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGRESELLER);
				case ProgramType.Silver:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGSILVER);
				case ProgramType.TerminalServer:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTERMINALSERVER);
				case ProgramType.NetPrintServer:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGNETPRINTSERVER);
				// All seven Start variants share one message, so for example TradexStartTSCOnly
				// and GodexStart display the same text, and a caller cannot tell them apart from
				// this string.
				case ProgramType.BriverixStart:
				case ProgramType.GodexStart:
				case ProgramType.TradexStart:
				case ProgramType.TradexStartApolloOnly:
				case ProgramType.TradexStartFargoOnly:
				case ProgramType.TradexStartTSCOnly:
				case ProgramType.MicroplexStart:
					return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGSTART);
				default:
					return "Invalid";
			}
		}
	}
}
