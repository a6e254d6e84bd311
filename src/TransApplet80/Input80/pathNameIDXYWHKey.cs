//pathNameIDXYWHKey.cs

namespace Peldador.TransApplet80.Input80
{
	using System;
    using System.IO;
 
	/// <summary>
	/// Parses one tab-separated record: an existing file path, an ID, integers x, y, w and h, then
	/// ten key strings k0 to k9.
	/// </summary>
	internal class pathNameIDXYWHKey
	{
		int x=0,y=0,w=0,h=0;
		bool fileExist=false;
		String path="";
		String name="";
		String absolutePath="";
		String ID="";
		/// <summary>
		/// The key defaults are the digits 0 to 9; init restores them before each parse.
		/// </summary>
		String k0="0",k1="1",k2="2",k3="3",k4="4",k5="5",k6="6",k7="7",k8="8",k9="9";  
		

		String line="";
		char delimiter='\t';
		String noFile="NoFile";
		/// <summary>
		/// Receives the latest error text from appendText or setText, overwriting the previous one.
		/// </summary>
		String messsge="";

		#region Constructors and Destructors
		public pathNameIDXYWHKey()
		{
		}
		#endregion

		#region public bool setData(String s)
		/// <summary>
		/// A line longer than two characters that starts with .\ is rebased on the current
		/// directory before parsing. The result of process is returned.
		/// </summary>
		public bool setData(String s)
		{
			line=s;
			String tmpS=line;
			
			if (tmpS.Length>2) 
			{
				String tmp=tmpS.Substring(0,2);
				if (tmp.CompareTo(".\\")==0) 
				{
					String s0=Directory.GetCurrentDirectory();
					String s1=tmpS.Substring(2,tmpS.Length-2);
					line=s0+"\\"+s1;
				}
			}
			bool b=process();
			return b;
		}
		#endregion

		#region private bool process()
		/// <summary>
		/// Cuts off one field at a time: IndexOf finds the next tab, the text before it is the
		/// field, and the rest carries on. IndexOf returns -1 when no tab remains. A record with
		/// too few fields therefore returns false, keeping the fields read so far and init defaults
		/// for the rest.
		/// </summary>
		private bool process()
		{
			int IIndex=0;;
			int ILength=0;
			String s="";
			String tmpLine=line+delimiter; // the last field ends at the end of the line
			try 
			{
				// init runs first, so no value from an earlier record survives a failed parse.
				init();
				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				absolutePath=s.Trim();

				fileExist=File.Exists(absolutePath);

				// A path that does not exist ends the parse with false.
				if ( fileExist==false) return false;
			
				path=getDirectory(absolutePath);
				name=getFileName(absolutePath);

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				ID=s.Trim();
				
				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				// A non-integer x, y, w or h returns false. Example: fields 10, 20, 64, 48 give
				// x=10, y=20, w=64, h=48.
				try 
				{
					x=int.Parse(s.Trim());
				}
				catch
				{
					return false;
				}

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				try 
				{
					y=int.Parse(s.Trim());
				}
				catch
				{
					return false;
				}

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				try 
				{
					w=int.Parse(s.Trim());
				}
				catch
				{
					return false;
				}

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				try 
				{
					h=int.Parse(s.Trim());
				}
				catch
				{
					return false;
				}

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k0=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k1=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k2=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k3=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k4=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k5=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k6=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k7=s.Trim();

				ILength=tmpLine.IndexOf(delimiter);
				if (ILength<IIndex) return false;
				s=tmpLine.Substring(0,ILength);
				tmpLine=tmpLine.Substring(ILength+1);
				k8=s.Trim();

				// k9 takes the whole remainder. Trim drops the appended tab, but any extra fields
				// stay inside k9, joined by tabs.
				s=tmpLine;
				k9=s.Trim();

			}
			catch ( System.Exception ex) 
			{ 
				appendText(ex.ToString()+"\n");
				return false;
			
			}			
			return true;
		}
		#endregion

		

		#region private String getDirectory(String s)
		/// <summary>
		/// Example: C:\img\a.bmp gives C:\img\ with the separator appended, and getFileName gives
		/// a.bmp.
		/// </summary>
		private String getDirectory(String s)
		{
			if ( fileExist==false) return noFile;
			FileInfo f= new FileInfo(s);
			return f.DirectoryName+Path.DirectorySeparatorChar; 
		}
		#endregion

		#region private String getFileName(String s)
		private String getFileName(String s)
		{
			if ( fileExist==false) return noFile;
			FileInfo f= new FileInfo(s);
			return f.Name; 
			
		}
		#endregion

		#region private void init()
		/// <summary>
		/// Until a parse sets them, the path fields read NoFile and the ID reads NA.
		/// </summary>
		private void init()
		{
			path="NoFile";
			name="NoFile";
			absolutePath="NoFile";
			ID="NA";
			x=0;
			y=0;
			w=0;
			h=0;
			k0="0"; k1="1"; k2="2"; k3="3"; k4="4";
			k5="5"; k6="6"; k7="7"; k8="8"; k9="9";  
	}
		#endregion

		#region public getters and setters
		public bool getFileExist()
		{ return fileExist; }
		public int geX()
		{ return x; }
		public int getY()
		{ return y; }
		public int getW()
		{ return w; }
		public int getH()
		{ return h; }
		public String getID()
		{ return ID; }
		public String getAbsolutePath()
		{ return absolutePath; }
		public String getName()
		{ return name; }
		public String getPath()
		{ return path; }
		public String getKey0()
		{ return k0; }
		public String getKey1()
		{ return k1; }
		public String getKey2()
		{ return k2; }
		public String getKey3()
		{ return k3; }
		public String getKey4()
		{ return k4; }
		public String getKey5()
		{ return k5; }
		public String getKey6()
		{ return k6; }
		public String getKey7()
		{ return k7; }
		public String getKey8()
		{ return k8; }
		public String getKey9()
		{ return k9; }
		#endregion
		
		#region private void appendText(String s)
		private void appendText(String s)
		{ messsge=s; }
		#endregion

		#region private void setText(String s)
		private void setText(String s)
		{ messsge=s; }
		#endregion
	}
}
