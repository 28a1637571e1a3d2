/*
 * Reads, adds and updates key/value entries stored as add elements under an appSettings section of
 * the XML file at FileName. Every operation reloads the file through LoadConfigDocument, finds the
 * section and entry with FindSetting, and writes save the whole document back, so nothing is
 * cached between calls.
 */
using System;
using System.Xml;
using System.IO;

namespace Briverix.Easylabel.CSharpLibrary
{
	public class ConfigSettings
	{
		private string fileName;
		public ConfigSettings(string FileName)
		{
			fileName = FileName;
		}

		public string FileName
		{
			get{return fileName;}
			set{fileName = value;}
		}

		/// <summary>
		/// Returns the matching entry's value attribute, or an empty string if it has none; a
		/// missing section or key throws InvalidOperationException.
		/// </summary>
		public string ReadSetting(string key) 
		{
			XmlDocument doc = LoadConfigDocument();

			XmlNode node = doc.SelectSingleNode("//appSettings");

			if (node == null)
			{
				throw new InvalidOperationException(
					"appSettings section not found in config file.");
			}

			XmlElement elem = FindSetting(node, key);

			if (elem != null)
			{
				return elem.GetAttribute("value");
			}

			else
			{
				throw new InvalidOperationException(
					string.Format("Key {0} does not exist.", key));
			}

		}

		/// <summary>
		/// An unknown key becomes a new add element appended after the section's existing children,
		/// a known key only has its value replaced, and the file is then overwritten in full.
		/// </summary>
		public void WriteSetting(string key, string value) 
		{
			XmlDocument doc = LoadConfigDocument();

			XmlNode node = doc.SelectSingleNode("//appSettings");

			if (node == null)
			{
				throw new InvalidOperationException(
					"appSettings section not found in config file.");
			}

			XmlElement elem = FindSetting(node, key);

			//If the key doesn't exist we have to create it.
			if (elem == null)
			{
				elem = doc.CreateElement("add");
				elem.SetAttribute("key", key);
				elem.SetAttribute("value", value);
				node.AppendChild(elem);
			}
			else
				elem.SetAttribute("value", value);

			doc.Save(fileName);

		}

		private void RemoveSetting(string key)
		{
			XmlDocument doc = LoadConfigDocument();

			XmlNode node = doc.SelectSingleNode("//appSettings");

			try
			{
				if(node == null)
				{
					throw new InvalidOperationException("appSettings section not found in config file.");
				}
				else
				{
					node.RemoveChild(FindSetting(node, key));

					doc.Save(fileName); 
				}
			}

			catch(NullReferenceException e)
			{
				throw new Exception(string.Format("The key {0} does not exist.", key), e);
			}
		}

		/// <summary>
		/// Returns the first add element whose key attribute equals key by exact, case-sensitive
		/// comparison, or null when none matches.
		/// </summary>
		private static XmlElement FindSetting(XmlNode node, string key)
		{
			foreach (XmlNode candidate in node.SelectNodes("//add[@key]"))
			{
				XmlElement elem = candidate as XmlElement;
				if (elem != null && elem.GetAttribute("key") == key)
				{
					return elem;
				}
			}
			return null;
		}
			

		/// <summary>
		/// Only a missing file is wrapped with a message; other load failures, such as malformed
		/// XML, propagate as thrown.
		/// </summary>
		private XmlDocument LoadConfigDocument()
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs and entities the file refers to are not fetched.
				doc.XmlResolver = null;
				doc.Load(fileName);
				return doc;
			}
			catch (FileNotFoundException e)
			{
				throw new Exception(
					string.Format("Configuration file: {0} not found.", fileName), e);
			}
		}

	}
}
