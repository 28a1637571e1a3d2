using System;
using Briverix.Easylabel.CSharpLibrary;
using Microsoft.Win32;


namespace Briverix.XML.Configuration
{
	/// <summary>
	/// Settings live in HKCU\Software\Briverix\XML Monitor. Booleans are stored as DWORD 1 or 0.
	/// </summary>
	public class EasylabelXMLConfiguration
	{
		#region Class variables/properties/methods
		const string deleteXMLFilesKey = "Delete XML Files";
		const string monitoredPathKey = "Monitored Path";
		const string monitoredPortKey = "Monitored Port";
		const string printersKey = "Printers";
		const string timeoutKey = "Timeout";
		const string isPortMonitoredKey = "Monitor Data From Port";
        const string areFieldErrorsIgnoredKey = "Ignore Field Errors";

		RegistryKey theKey;
		bool isWritable;

		string dtdFileName;
		bool deleteXMLFiles;
		string monitoredPath;
		int monitoredPort;
		string[] printers;
		int timeout;
		bool isPortMonitored;
		bool areFieldErrorsIgnored;

		#region Properties
		public bool XMLConfigurationExists
		{
			get
			{
				return theKey != null;
			}
		}
		
		public string DTDFileName
		{
			get
			{
				return dtdFileName;
			}
		}

		public bool DeleteXMLFiles
		{
			get
			{
				return deleteXMLFiles;
			}
			set
			{
				deleteXMLFiles = value;
			}
		}

		public string MonitoredPath
		{
			get
			{
				return monitoredPath;
			}
			set
			{
				monitoredPath = value;
			}
		}

		public int MonitoredPort
		{
			get
			{
				return monitoredPort;
			}
			set
			{
				monitoredPort = value;
			}
		}

		public string[] Printers
		{
			get
			{
				return printers;
			}
			set
			{
				printers = value;
			}
		}

		public int Timeout
		{
			get
			{
				return timeout;
			}
			set
			{
				timeout = value;
			}
		}

		public bool IsPortMonitored
		{
			get
			{
				return isPortMonitored;
			}
			set
			{
				isPortMonitored = value;
			}
		}

		public bool AreFieldErrorsIgnored
		{
			get
			{
				return areFieldErrorsIgnored;
			}
			set
			{
				areFieldErrorsIgnored = value;
			}
		}
		#endregion
		#endregion

        #region Constructors
        public EasylabelXMLConfiguration() : this(false)
		{
		}

        public EasylabelXMLConfiguration(bool MakeWritable)
        {
            // Open configuration keys
            try
            {
                // OpenSubKey returns null for a missing key instead of throwing, so that case is
                // handled by Read. The key is read-only unless MakeWritable is set.
                theKey = Registry.CurrentUser.OpenSubKey("Software\\Briverix\\XML Monitor", isWritable = MakeWritable);
            }
            catch
            {
                if (theKey == null)
                    WriteDefaultConfiguration();
            }
            // Set up some class parameters
            dtdFileName = EasylabelAppPath.AppPath() + "label.dtd";
            // Read configuration
            Read();
        }

		#endregion

		#region Utility Methods
		public void Read()
		{
			if (theKey != null) 
			{
				// These four values have no default. A missing value makes the int cast throw.
				deleteXMLFiles = ((int)theKey.GetValue(deleteXMLFilesKey) == 1);
				monitoredPath = (string)theKey.GetValue(monitoredPathKey);
				monitoredPort = (int)theKey.GetValue(monitoredPortKey);
				// An empty name of the multi-string value can read back as null (Mono's registry).
				printers = Array.ConvertAll((string[])theKey.GetValue(printersKey), name => name ?? "");
				timeout = (int)theKey.GetValue(timeoutKey);
				// A missing value here reads as 0, meaning false.
				isPortMonitored = ((int)theKey.GetValue(isPortMonitoredKey, 0) == 1);
                areFieldErrorsIgnored = ((int)theKey.GetValue(areFieldErrorsIgnoredKey, 0) == 1);
			} 
			else
			{
				// Defaults are written first and then read back from the new key. When the key
				// cannot be created, the defaults stay in memory only.
				WriteDefaultConfiguration();
				if (theKey != null)
					Read();
			}
		}

		public void Write()
		{
			// Nothing is persisted unless the key was opened with MakeWritable or created with the
			// defaults. The parameterless constructor opens an existing key read-only.
			if(theKey != null && isWritable)
			{
				lock(this)
				{
					theKey.SetValue(deleteXMLFilesKey, deleteXMLFiles ? 1 : 0);
					theKey.SetValue(monitoredPathKey, monitoredPath);
					theKey.SetValue(monitoredPortKey, monitoredPort);
					// A string[] is stored as a multi-string value.
					theKey.SetValue(printersKey, printers);
					theKey.SetValue(timeoutKey, timeout);
					theKey.SetValue(isPortMonitoredKey, isPortMonitored ? 1 : 0);
                    theKey.SetValue(areFieldErrorsIgnoredKey, areFieldErrorsIgnored ? 1 : 0);
				}
			}
		}

		private void WriteDefaultConfiguration()
		{
			// Set default parameters
			this.deleteXMLFiles = true;
			this.monitoredPath = EasylabelAppPath.AppPath();
			this.monitoredPort = 9100;
			string[] thePrinters = {""};
			this.printers = thePrinters;
			this.timeout = 600;
			this.isPortMonitored = false;
            this.areFieldErrorsIgnored = true;
			try
			{
				// CreateSubKey also opens an existing key, writable. Failures are ignored, and the
				// defaults stay in memory only.
				theKey = Registry.CurrentUser.CreateSubKey("Software\\Briverix\\XML Monitor");
				isWritable = true;
				Write();
			}
			catch (Exception)
			{}
		}
		#endregion
	}
}
