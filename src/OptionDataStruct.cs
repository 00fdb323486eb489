namespace DocuMania
{
	using System;
	using System.Collections;

	/// <summary>
	/// The program's options: the folder that holds the documents and the file types shown.
	/// </summary>
	public class OptionDataStruct
	{
		/// <summary>
		/// The document root; "" when no options are stored.
		/// </summary>
		public string DocumentRoot = "";
		/// <summary>
		/// Lowercase file extensions without the dot, such as "jpg".
		/// </summary>
		public ArrayList FileTypes = new ArrayList();
	}
}
