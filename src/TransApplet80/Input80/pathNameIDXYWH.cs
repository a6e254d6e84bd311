/*
 * Parses one text line as a file path and keeps the result: whether the file exists, its trimmed
 * absolute path, its directory, its file name and an ID taken from the name. setData stores the
 * line and runs process, which resets every field before parsing, so each call fully replaces the
 * previous entry. process never sets X, Y, W or H, so they stay "0".
 */
using System;
using System.IO; // To get DirectoryInfo

namespace Peldador.TransApplet80.Input80 {
	/// <summary>
	/// pathNameIDXYWH.
	/// </summary>
	internal class pathNameIDXYWH {

		private bool fileExist = false;	
		private string path = "";
		private string name = "";
		private string absolutePath = "";
		private string ID   = "";
		private string x    = "0";
		private string y    = "0";
		private string w    = "0";
		private string h    = "0";
		private string line = "";
		private string noFile    = "NoFile";
		private string messsge = "";
	
		public pathNameIDXYWH() {
		}

		private void init() {
		   path     = "NoFile";
		   name     = "NoFile";
		   absolutePath = "NoFile";
		   ID       = "NA";
		   x        = "0";
		   y        = "0";
		   w        = "0";
		   h        = "0";
		}

		protected bool setData(string s) {
			line = s;
			bool rtValue = process();
			return rtValue;
		}

		/// <summary>
		/// If the file is missing, only absolutePath and fileExist change from the reset values.
		/// For example, C:\img\cat.jpg gives path C:\img\, name cat.jpg and ID cat. A name without
		/// a dot makes Substring throw; the exception text is stored and false is returned, with ID
		/// left as NA.
		/// </summary>
		protected bool process() {
			try {
			   init();
			   absolutePath = line.Trim();
			   fileExist = File.Exists(absolutePath);
			   if(!fileExist) {
				   return false;
			   }
			   path = getDirectory(absolutePath);
			   name = getFileName(absolutePath);
			   int k = name.LastIndexOf('.');
			   ID = name.Substring(0,k);
			}
			catch(Exception e) {
				appendText(e.ToString()+"\n");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Relies on fileExist being set first and returns NoFile otherwise. Adds a trailing
		/// backslash to the directory.
		/// </summary>
		protected string getDirectory(string s) {
			if(!fileExist) {
				return noFile;
			}
			FileInfo f = new FileInfo(s);
			return f.DirectoryName + "\\";
		}

		protected string getFileName(string s) {
			if(!fileExist) {
				return noFile;
			}
			FileInfo f = new FileInfo(s);
			return f.Name;
		}

		protected bool getFileExist() {
			return fileExist;
		}
		
		protected string geX() {
		   return x;
		}

		protected string getY() {
		   return y;
		}

		protected string getW() {
		   return w;
		}

		protected string getH() {
		   return h;
		}

		protected string getID() {
			return ID;
		}

		protected string getAbsolutePath() {
			return absolutePath;
		}

		protected string getName() {
			return name;
		}

		protected string getPath() {
			return path;
		}

	    /// <summary>
	    /// Keeps only the latest message.
	    /// </summary>
	    private void appendText(string s) {
			messsge = s;
		}

		private void setText(string s) {
			messsge = s;
		}
		
	}// END of class
}
