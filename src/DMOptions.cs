namespace DocuMania
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Xml;
	using System.Windows.Forms;

	/// <summary>
	/// Holds the one set of options and keeps it in an XML file in the program's folder.
	/// </summary>
	public class DMOptions
	{
		/// <summary>
		/// The options file's name; it lies in Application.StartupPath.
		/// </summary>
		public const string OptionsFile = "options.xml";

		private static DMOptions instance;
		private OptionDataStruct options = new OptionDataStruct();
		private string fileName = Path.Combine(Application.StartupPath, OptionsFile);

		private DMOptions()
		{
			this.Refresh();
		}
		public static DMOptions getInstance()
		{
			if (instance == null)
			{
				instance = new DMOptions();
			}
			return instance;
		}
		public OptionDataStruct getOptions()
		{
			return this.options;
		}
		/// <summary>
		/// Keeps the given options and writes them to the options file.
		/// </summary>
		public void setOptions(OptionDataStruct options)
		{
			this.options = options;

			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml("<options><documentroot></documentroot><filetypes></filetypes></options>");
			xmldoc.SelectSingleNode("options/documentroot").InnerText = options.DocumentRoot;
			XmlNode types = xmldoc.SelectSingleNode("options/filetypes");
			foreach (string type in options.FileTypes)
			{
				XmlElement el = xmldoc.CreateElement("type");
				el.InnerText = type;
				types.AppendChild(el);
			}
			XmlTextWriter writer = new XmlTextWriter(this.fileName, null);
			writer.Formatting = Formatting.Indented;
			xmldoc.Save(writer);
			writer.Close();
		}
		/// <summary>
		/// Reads the options file again into the instance that getOptions hands out.
		/// </summary>
		public void Refresh()
		{
			if (File.Exists(this.fileName))
			{
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.XmlResolver = null;
				xmldoc.Load(this.fileName);
				this.options.DocumentRoot = xmldoc.SelectSingleNode("options/documentroot").InnerText;
				ArrayList types = new ArrayList();
				foreach (XmlNode node in xmldoc.SelectNodes("options/filetypes/type"))
				{
					types.Add(node.InnerText);
				}
				this.options.FileTypes = types;
			}
		}
	}
}
