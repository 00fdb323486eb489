namespace DocuMania
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Xml;

	/// <summary>
	/// Knows the documents' side files ("name.ext.xml") under the document root and searches
	/// their descriptions.
	/// </summary>
	public class SearchFiles
	{
		private static ArrayList searchFiles = new ArrayList();

		/// <summary>
		/// Collects the side files under the root, in all subfolders.
		/// </summary>
		public static void setDocumentRoot(string root)
		{
			searchFiles.Clear();
			if (Directory.Exists(root))
			{
				foreach (string path in Directory.GetFiles(root, "*.xml", SearchOption.AllDirectories))
				{
					// a side file lies beside its document
					if (File.Exists(path.Substring(0, path.Length - 4)))
					{
						addSearchFile(path);
					}
				}
			}
		}
		public static void addSearchFile(string path)
		{
			if (!searchFiles.Contains(path))
			{
				searchFiles.Add(path);
			}
		}
		/// <summary>
		/// Reads the listed side files and gives the documents whose description contains the
		/// text, case-insensitive.
		/// </summary>
		public static ArrayList search(string text)
		{
			ArrayList found = new ArrayList();
			foreach (string path in searchFiles)
			{
				if (!File.Exists(path))
				{
					continue;
				}
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.XmlResolver = null;
				try
				{
					xmldoc.Load(path);
				}
				catch (XmlException)
				{
					continue;
				}
				XmlNode description = xmldoc.SelectSingleNode("fileinfo/description");
				if (description != null && description.InnerText.ToLower().IndexOf(text.ToLower()) != -1)
				{
					found.Add(path.Substring(0, path.Length - 4));
				}
			}
			return found;
		}
	}
}
