/*
 * Builds parallel lists of the languages and help files found in the process's current working
 * directory, each entry with a display name and an icon. A .uni file is accepted only when a
 * version string read near its end equals VERSIONSTRING, and its language ID is then parsed from a
 * fixed header offset. A help*.chm file is recognised by the four letters after "help" in its
 * name. Both scans count matches in one pass, size the arrays, then fill them in a second pass, so
 * each file is checked twice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace Briverix.Easylabel.Language
{
    public class LanguageEnum
    {
        /// <summary>
        /// Compared by exact string equality with the version read from each .uni file, so null,
        /// the error result "0.0.0" or any other text rejects the file.
        /// </summary>
        private const string VERSIONSTRING = "6.0.0";

        private const string LANGUAGEFILESUFFIX = ".uni";
        private const string HELPFILEPATTERN = "help*.chm";

        /// <summary>
        /// The three language arrays are parallel: index i holds a culture display name, its module
        /// name and its icon. They stay null when no file qualifies.
        /// </summary>
        private string[] m_Languages;
        private string[] m_LanguageModuleNameList;
        private Icon[] m_LanguageIconList;

        /// <summary>
        /// Parallel like the language arrays, but m_HelpFiles holds culture display names rather
        /// than file paths; all three stay null when no help file qualifies.
        /// </summary>
        private string[] m_HelpFiles;
        private string[] m_HelpFileModuleNameList;
        private Icon[] m_HelpFileIconList;



        /// <summary>
        /// Both scans use Directory.GetCurrentDirectory(), so results follow the working directory
        /// rather than the assembly's location.
        /// </summary>
        public LanguageEnum()
        {
            EnumLanguageFile();
            enumHelpFile();
        }

        #region Property

        public string[] Languages
        {
            get { return m_Languages; }
        }

        public string[] LanguageModuleNameList
        {
            get { return m_LanguageModuleNameList; }
        }

        public string[] HelpFiles
        {
            get { return m_HelpFiles; }
            set { m_HelpFiles = value; }
        }
        public Icon[] HelpFileIconList
        {
            get { return m_HelpFileIconList; }
            set { m_HelpFileIconList = value; }
        }
        public string[] HelpFileModuleNameList
        {
            get { return m_HelpFileModuleNameList; }
        }

        public Icon[] LanguageIconList
        {
            get { return m_LanguageIconList; }
        }

        #endregion

        #region Private Function

        private void EnumLanguageFile()
        {
            string[] fileName;
            string currentDir;
            string moduleName;
            int langID;
            int nCount = 0;

            try
            {
                currentDir = Directory.GetCurrentDirectory();
                fileName = Directory.GetFiles(currentDir, "*" + LANGUAGEFILESUFFIX);
                // The first pass only counts accepted files so the arrays can be allocated at
                // exact size.
                foreach (string file in fileName)
                {
                    if ((langID = checkLanguage(file)) != 0xFFFF)
                        nCount++;
                }
                // With no match the arrays stay null, and the second loop writes nothing because
                // checkLanguage rejects the same files again.
                if (nCount > 0)
                {
                    m_Languages = new string[nCount];
                    m_LanguageIconList = new Icon[nCount];
                    m_LanguageModuleNameList = new string[nCount];
                }

                int moduleIndex;
                nCount = 0;
                CultureInfo cultureinfo;
                foreach (string file in fileName)
                {
                    if ((langID = checkLanguage(file)) != 0xFFFF)
                    {
                        // An ID that CultureInfo does not know throws, landing in the catch below
                        // with the remaining slots left unfilled.
                        cultureinfo = new CultureInfo(langID);
                        m_Languages[nCount] = cultureinfo.DisplayName;
                        // Strips directory and suffix: for example dir\german.uni gives the module
                        // name german.
                        moduleIndex = file.LastIndexOf(Path.DirectorySeparatorChar);
                        if (moduleIndex != -1)
                        {
                            moduleName = file.Substring(moduleIndex + 1);
                        }
                        else moduleName = file;
                        moduleName = moduleName.Remove(moduleName.Length - LANGUAGEFILESUFFIX.Length);
                        // Loads an embedded resource named moduleName.ico from this type's
                        // namespace, so each accepted .uni file needs a matching icon resource or
                        // the scan stops here.
                        m_LanguageIconList[nCount] = new Icon(GetType(), moduleName + ".ico");
                        m_LanguageModuleNameList[nCount++] = moduleName;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are shown to the user and swallowed; the properties then expose whatever
                // was filled so far.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Reads eight characters from byte offset 3, keeps those at indexes 1, 3, 5 and 7 and
        /// parses the four as hexadecimal; for example kept text 1A2B yields 6699. Any failure,
        /// including a file too short to give eight characters, shows a message and returns the
        /// 0xFFFF sentinel.
        /// </summary>
        private int getLanguageID(string langFile)
        {
            BinaryReader reader = null;
            string langVal = null;
            char[] langIDString;
            int langid;

            try
            {
                reader = new BinaryReader(File.OpenRead(langFile));
                reader.BaseStream.Position = 3;
                langIDString = reader.ReadChars(8);
                for (int i = 1; i < 8; i += 2)
                {
                    langVal += langIDString[i];
                }
                langid = Convert.ToInt32(langVal, 16);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                langid = 0xFFFF;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return langid;
        }

        /// <summary>
        /// Returns the version text stored near the end of the file, or null when the file is
        /// shorter than four bytes.
        /// </summary>
        private string getLanguageFileVersion(string langFile)
        {
            BinaryReader reader = null;
            string versionStr = null;

            try
            {
                reader = new BinaryReader(File.OpenRead(langFile));
                long setpos = reader.BaseStream.Length - 4;
                if (setpos < 0)
                    return null;
                reader.BaseStream.Position = setpos;
                // Walks backward in two-byte steps from four bytes before the end until a zero
                // character is read; the characters after it are then read and every second one is
                // kept.
                while (reader.ReadChar() != 0x00)
                {
                    reader.BaseStream.Position = setpos;
                    setpos -= 2;
                }
                int length = (int)reader.BaseStream.Length - (int)setpos - 6;

                char[] version = reader.ReadChars(length);
                for (int i = 1; i < length; i += 2)
                {
                    versionStr += version[i];
                }
            }
            catch (Exception e)
            {
                // Failures, such as stepping before the start of the stream, give "0.0.0", which
                // never equals VERSIONSTRING.
                MessageBox.Show(e.Message);
                versionStr = "0.0.0";
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return versionStr;
        }

        /// <summary>
        /// Returns the file's language ID, or 0xFFFF when its version is not exactly VERSIONSTRING
        /// or reading fails; the version is checked first so the ID is read only from matching
        /// files.
        /// </summary>
        private int checkLanguage(string langFile)
        {
            int langID;

            try
            {
                if (getLanguageFileVersion(langFile) != VERSIONSTRING)
                    return 0xFFFF;
                else langID = getLanguageID(langFile);
            }
            catch (Exception)
            {
                return 0xFFFF;
            }
            return langID;
        }

        private void enumHelpFile()
        {
            string[] fileName;
            string currentDir;
            string moduleName;
            int langID;
            int nCount = 0;

            try
            {
                currentDir = Directory.GetCurrentDirectory();
                fileName = Directory.GetFiles(currentDir, HELPFILEPATTERN);
                // Every checkHelpFile call overwrites moduleName, so each icon lookup below uses
                // the value set for the current file.
                moduleName = "";
                foreach (string file in fileName)
                {
                    if (checkHelpFile(file, ref moduleName) != 0xFFFF)
                        nCount++;
                }
                if (nCount > 0)
                {
                    m_HelpFiles = new string[nCount];
                    m_HelpFileIconList = new Icon[nCount];
                    m_HelpFileModuleNameList = new string[nCount];
                }

                CultureInfo cultureinfo;
                nCount = 0;
                foreach (string file in fileName)
                {
                    if ((langID = checkHelpFile(file, ref moduleName)) != 0xFFFF)
                    {
                        cultureinfo = new CultureInfo(langID);
                        m_HelpFileIconList[nCount] = new Icon(GetType(), moduleName + ".ico");
                        m_HelpFileModuleNameList[nCount] = moduleName;
                        m_HelpFiles[nCount++] = cultureinfo.DisplayName;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Maps a help file name to a language ID and sets moduleName for the icon lookup; only
        /// eight codes are recognised, and anything else returns 0xFFFF with moduleName set to
        /// english.
        /// </summary>
        private int checkHelpFile(string helpFile, ref string moduleName)
        {
            string file;
            string name;
            string langString;
            int langID = 0xFFFF;
            int moduleIndex;

            moduleIndex = helpFile.LastIndexOf(Path.DirectorySeparatorChar);
            if (moduleIndex != -1)
            {
                name = helpFile.Substring(moduleIndex + 1);
            }
            else name = helpFile;

            moduleIndex = name.LastIndexOf('.');
            if (moduleIndex != -1)
                file = name.Remove(moduleIndex);
            else file = name;

            // Drops the four-character help prefix that the help*.chm pattern guarantees:
            // helpGerm.chm gives Germ, and ToUpper makes it GERM, so matching ignores case.
            langString = file.Substring(4);
            switch (langString.ToUpper())
            {
                case "ENGL":
                    langID = 1033;
                    moduleName = "english";
                    break;
                case "SPAN":
                    langID = 1034;
                    moduleName = "spanish";
                    break;
                case "GERM":
                    langID = 1031;
                    moduleName = "german";
                    break;
                case "ITAL":
                    langID = 1040;
                    moduleName = "italian";
                    break;
                case "FREN":
                    langID = 1036;
                    moduleName = "french";
                    break;
                case "JAPA":
                    langID = 1041;
                    moduleName = "japanese";
                    break;
                case "TCHI":
                    langID = 1028;
                    moduleName = "tchinese";
                    break;
                case "SCHI":
                    langID = 2052;
                    moduleName = "schinese";
                    break;
                default:
                    langID = 0xFFFF;
                    moduleName = "english";
                    break;
            }
            return langID;
        }

        #endregion
    }
}
