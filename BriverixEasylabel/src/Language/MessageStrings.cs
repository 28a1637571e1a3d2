using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using Briverix.Easylabel.CSharpLibrary;
using Microsoft.Win32;

namespace Briverix.Easylabel.Language
{
	public partial class MessageStrings 
	{
		uint codepage; // the code page used by the Language file

		public uint CodePage {
			get {
				return codepage;
			}
		}

		public ushort LanguageID {

			get {
				return languageID;
			}
		}

		private ushort languageID = 0xffff;
		private string languageFileName;

		public string LanguageFileName {
			get {
				return languageFileName;
			}
		}

		ArrayList Messages = new ArrayList((int)MessageID.MSG_TOTAL_NUMBER);

		public MessageStrings() 
		{
			// If this key or its Language value is missing, no file is named and
			// ChangeLanguageFile reports the language file as not found.
			RegistryKey key = Registry.Users.OpenSubKey(@".DEFAULT\Software\Briverix\EASYLABEL");

			string language_file = null;
			if (key != null)
			{
				language_file = (string)key.GetValue ("Language");
				key.Close();
			}
			
			ChangeLanguageFile(language_file);
			// NB: This has to be done before you ever try to access things if you want this to work...
		}

		public MessageStrings(string LanguageFileName)
		{

			ChangeLanguageFile(LanguageFileName);

			// NB: This has to be done before you ever try to access things if you want this to work...
		}

		public MessageStrings(string LanguageFileName, string DirectoryToSearch)
		{

            ChangeLanguageFile(LanguageFileName, DirectoryToSearch);

			// NB: This has to be done before you ever try to access things if you want this to work...
		}

		public void ChangeLanguageFile(string NewLanguageFileName) 
		{

            ChangeLanguageFile(NewLanguageFileName, "");

		}


        public void ChangeLanguageFile(string NewLanguageFileName, string DirectoryToSearch) 
		{            
            // DirectoryToSearch is joined to the name with no separator, so it must end with a
            // path separator or be empty, as it is when the one-argument overload is used.
            languageFileName = DirectoryToSearch + NewLanguageFileName + ".uni";
            if (!File.Exists(languageFileName))
            {
                languageFileName = EasylabelAppPath.AppPath() + NewLanguageFileName + ".uni";

                if (!File.Exists(languageFileName))
                {
                    MessageBox.Show(String.Format("The language file {0} was not found in either {1} or {2}",
                        NewLanguageFileName + ".uni", DirectoryToSearch,
                        Assembly.GetExecutingAssembly().Location),
                        "Language File Not Found",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    // Application.Exit does not stop this method, so LoadLanguageFile still runs
                    // and fails to open the missing file.
                    Application.Exit();
                }
            }

			LoadLanguageFile();
		}    
	
		public string GetTranslation(MessageID ID) 
		{
			// Each MessageID value is used as a position in the load order, so an ID of
			// MSG_TOTAL_NUMBER or higher throws.
			return ((string) Messages[ (int) ID]);
		}


		private void LoadLanguageFile() 
		{
			// Open the language file and read all of the information
			BinaryReader Reader = new BinaryReader (File.OpenRead(languageFileName));

			StringBuilder SB = new StringBuilder();
			// A file loaded before is replaced, not added to.
			Messages.Clear();

			try
			{
				languageID = Reader.ReadUInt16();  // Language ID
				codepage = Reader.ReadUInt16();

				while(true) 
				{
					// Each character is one little-endian UTF-16 unit, and a zero unit ends the
					// current message.
					int c = Reader.ReadUInt16();

					if(c != 0)
						SB.Append((char)c);
					else 
					{
						Messages.Add(SB.ToString());
						// Loading stops at exactly MSG_TOTAL_NUMBER zero-terminated strings, one for
						// each MessageID. A file holding fewer strings ends in EndOfStreamException
						// before the loop stops, and the file is closed.
						if(Messages.Count == (int)MessageID.MSG_TOTAL_NUMBER)
							break;
						else 
							SB.Remove(0, SB.Length);
					}
				}
			}
			finally
			{
				Reader.Close();
			}
		}

	}

}
