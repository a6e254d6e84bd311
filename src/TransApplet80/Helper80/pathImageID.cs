/*
 * Splits a file path into a directory, a file name and an ID. The ID is either supplied or taken
 * as the name without its last extension. If the file doesn't exist, each derived part is
 * "NoFile".
 */
using System;namespace Peldador.TransApplet80.Helper80
{
	
	class pathImageID
	{
		private string path = "NA";
		private string name = "NA";
		private string ID = "0000";
		
		private bool fileExist = true;
		private string noFile = "NoFile";
		public pathImageID(string s, string ID1)
		{
			// Must be set before the helper calls, because each helper returns noFile when it is
			// false.
			fileExist = System.IO.File.Exists(s);
			path = getDirectory(s);
			name = getFileName(s);
			ID = ID1;
		}
		public pathImageID(string s)
		{fileExist = System.IO.File.Exists(s);
			path = getDirectory(s);
			name = getFileName(s);
			ID = getIDFromFileName(name);
		}
		private string getDirectory(string s)
		{
			if (!fileExist)
				return noFile;
			// Appends a backslash, not the platform separator, to the directory name.
			System.IO.FileInfo fi = new System.IO.FileInfo(s);return fi.DirectoryName + "\\";
		}
		
		private string getFileName(string s)
		{
			if (!fileExist)
				return noFile;
			System.IO.FileInfo fi = new System.IO.FileInfo(s);return fi.Name;
		}
		private string getIDFromFileName(string fn)
		{
			if (!fileExist)
				return noFile;
			// For example "img.01.tif" gives "img.01", while a leading-dot name is kept whole.
			int a = fn.LastIndexOf('.');string s;
			if (a > 0)
				s = fn.Substring(0, a);
			else
				s = fn;
			return s;
		}
		
		public bool getFileExist()
		{ 	return fileExist;}
		public string getPath()
		{
			return path;
		}
		public string getName()
		{
			return name;
		}
		public string getID()
		{
			return ID;
		}

    }
}
