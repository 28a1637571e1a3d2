/*
 * Turns one UserInterfaceLanguageType value into two strings: a display name looked up in a
 * MessageStrings translation table, and the base name of that language's file. The value and table
 * are fixed at construction, so each instance describes exactly one language.
 */
using Briverix.Easylabel.Language;
namespace Briverix.Easylabel.CSharpLibrary
{
	public class UserInterfaceLanguageTypeConverter
	{
		/// <summary>
		/// The single value both methods switch on; it has no setter, so it cannot change after
		/// construction.
		/// </summary>
		private UserInterfaceLanguageType theTypeToConvert;
		private MessageStrings MSGStrings;
		
		/// <summary>
		/// Takes the translation table from StartUp.MSGStrings as it is when this constructor runs;
		/// the other constructor accepts any table instead.
		/// </summary>
		public UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType typeToConvert) : this(typeToConvert, Briverix.Easylabel.Initialize.StartUp.MSGStrings) 
		{		
		}

		public UserInterfaceLanguageTypeConverter(UserInterfaceLanguageType typeToConvert, MessageStrings messages)
		{
			theTypeToConvert = typeToConvert;
			MSGStrings = messages;
		}

		/// <summary>
		/// Returns the language name translated into the language of the MessageStrings table, so
		/// the same enum value can show differently under different tables.
		/// </summary>
		public override string ToString()
		{
			switch(theTypeToConvert)
			{
				case UserInterfaceLanguageType.Catalan:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGCATALAN);
					}
				// The language files hold no Czech name, so this one is fixed English text.
				case  UserInterfaceLanguageType.Czech:
					{
						return "Czech";
					}
				case  UserInterfaceLanguageType.Dutch:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGDUTCH);
					}
				case  UserInterfaceLanguageType.English:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGENGLISH);
					}
				case  UserInterfaceLanguageType.French:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGFRENCH);
					}
				case  UserInterfaceLanguageType.German:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGGERMAN);
					}
				case  UserInterfaceLanguageType.Hungarian:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGHUNGARIAN);
					}
				case  UserInterfaceLanguageType.Italian:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGITALIAN);
					}
				case  UserInterfaceLanguageType.Japanese:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGJAPANESE);
					}
				case  UserInterfaceLanguageType.Polish:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGPOLISH);
					}
				case  UserInterfaceLanguageType.Russian:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGRUSSIAN);
					}
				case  UserInterfaceLanguageType.SimplifiedChinese:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGSIMPLIFIEDCHINESE);
					}
				case  UserInterfaceLanguageType.Spanish:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGSPANISH);
					}
				case  UserInterfaceLanguageType.TraditionalChinese:
					{
						return MSGStrings.GetTranslation(MessageStrings.MessageID.MSGTRADITIONALCHINESE);
					}
				// Any value without a case gets this fixed English text, which is not translated.
				default:
				{
					return "All Languages";
				}
			}
		}

		/// <summary>
		/// Returns the lowercase base name of the language's file; most are the English language
		/// name, but Hungarian gives hungary, SimplifiedChinese schinese and TraditionalChinese
		/// tchinese.
		/// </summary>
		public string ConvertLanguageTypeToFileName()
		{

			switch(theTypeToConvert)
			{
				case UserInterfaceLanguageType.Catalan:
				{
					return "catalan";
				}
				case UserInterfaceLanguageType.Czech:
				{
					return "czech";
				}
				case UserInterfaceLanguageType.Dutch:
				{
					return "dutch";
				}
				case UserInterfaceLanguageType.English:
				{
					return "english";
				}
				case UserInterfaceLanguageType.French:
				{
					return "french";
				}
				case UserInterfaceLanguageType.German:
				{
					return "german";
				}
				case UserInterfaceLanguageType.Hungarian:
				{
					return "hungary";
				}
				case UserInterfaceLanguageType.Italian:
				{
					return "italian";
				}
				case UserInterfaceLanguageType.Japanese:
				{
					return "japanese";
				}
				case UserInterfaceLanguageType.Polish:
				{
					return "polish";
				}
				case UserInterfaceLanguageType.Russian:
				{
					return "russian";
				}
				case UserInterfaceLanguageType.SimplifiedChinese:
				{
					return "schinese";
				}
				case UserInterfaceLanguageType.Spanish:
				{
					return "spanish";
				}
				case UserInterfaceLanguageType.TraditionalChinese:
				{
					return "tchinese";
				}
				// Unlike ToString, which falls back to All Languages, an unmatched value here
				// falls back to the English file, so a file name is always returned.
				default:
				{
					return "english";
				}
			}
		}
	}
}
