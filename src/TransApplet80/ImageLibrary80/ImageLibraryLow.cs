/*
 * Selects library files, loads them and builds signatures below the public library layer.
 * setLibrary checks that a file exists and records it; imgLibLoad then reads it, and loadLibrary
 * copies back the sizes it reports. getTemplate uses M_RowSize to size new signatures. cleanRAM
 * drops everything held in memory.
 */
using System;
using System.IO;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.ImageLibrary80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

	internal class ImageLibraryLow : ImageLibraryData
	{
		public ImageLibraryLow(MessageWindow msg1)
			: base(msg1)
		{
		}

		public ImageLibraryLow()
			: base() 
		{ }

		/// <summary>
		/// After this runs, imgLibLoad.y is null, so edits ask for a load first, and M_RowSize is
		/// 0, so getTemplate yields empty signatures.
		/// </summary>
		protected void cleanRAM()
		{
			N = 0;
			M_RowSize = 0;
			input = null;
			input2 = null;
			sFileName = null;
			sFileName2 = null;
			x = null;
			if (imgLibLoad.y != null)
			{
				imgLibLoad.y.clearRAM();
				imgLibLoad.y = null;
			}
			return;
		}

		/// <summary>
		/// canLoad is cleared before the check, so a missing file makes getLibrary report "No
		/// library" even when an earlier file was set.
		/// </summary>
		public bool setLibrary(String s)
		{
			canLoad = false;
			if (!File.Exists(s))
			{
				appendText("File, " + s + "does not exists!\nLoad library fails!\n");
				return false;
			}

			sFileName = s;
			canLoad = true;
			return true;
		}

		/// <summary>
		/// Shares canLoad with setLibrary, so success here makes getLibrary return sFileName again,
		/// whatever that holds.
		/// </summary>
		public bool setLibrary2(String s2)
		{
			canLoad = false;
			if (!File.Exists(s2))
			{
				appendText("File, " + s2 + "does not exists!\nLoad library fails!\n");
				return false;
			}

			sFileName2 = s2;
			canLoad = true;
			return true;
		}

		public String getLibrary()
		{
			if (canLoad)
				return sFileName;
			return "No library";
		}
	
		/// <summary>
		/// The existence check and the read both run inside the try, so any exception is logged and
		/// becomes false. The count mismatch is only logged for code 0.
		/// </summary>
		public bool loadLibrary(String s, int loadCode)
		{
			try
			{
				bool b = setLibrary(s);
				if (b == false)
				{
					return false;
				}

				b = imgLibLoad.read1(s,loadCode);
				if (b == false)
				{
					appendText("Library not loaded, please check library file!\n");
					return false;
				}

				M_RowSize = imgLibLoad.M;
				N = imgLibLoad.N;
				if (N != imgLibLoad.y.getN() && loadCode == 0)
					appendText("Inconsistency:\n Library file N = " + N + "\nIn Memory Library N = " + imgLibLoad.y.getN() + "\n");

				if (b)
					appendText("Library, " + s + ", loaded!\n");
				return b;
			}catch(Exception e)
			{
				appendText(e.ToString()+"\n");
				return false;
			}
		}

		/// <summary>
		/// Works like loadLibrary but reads through read1Line, always runs the count check and has
		/// no try, so exceptions reach the caller.
		/// </summary>
		public bool loadOneLine(String s)
		{
			bool b = setLibrary(s);
			if (b == false)
			{
				return false;
			}
			
			b = imgLibLoad.read1Line(s);
			if (b == false)
			{
				appendText("Library not loaded, please check library file!\n");
				return false;
			}

			M_RowSize = imgLibLoad.M;
			N = imgLibLoad.N;
			if (N != imgLibLoad.y.getN())
				appendText("Inconsistency:\n Library file N = " + N + "\nIn Memory Library N = " + imgLibLoad.y.getN() + "\n");
			
			if (b)
				appendText("Library, " + s + ", loaded!\n");
			return b;
		}

		public bool clear()
		{
			if (imgLibLoad.y == null)
				return false;
			return imgLibLoad.y.Clear();
		}

		/// <summary>
		/// Fits ta to exactly M_RowSize values by cutting or zero-padding. Example: M_RowSize 4 and
		/// ta {5,7} give {5,7,0,0}, and a six-value ta keeps its first four. Position and size are
		/// set to "0".
		/// </summary>
		internal ImageSignature80 getTemplate(int[] ta, String path, String name, String ID)
		{
			ImageSignature80 sig = new ImageSignature80(M_RowSize);
			int[] t = new int[M_RowSize];
			if (ta.Length >= M_RowSize)
			{
				for (int i = 0; i < M_RowSize; i++)
					t[i] = ta[i];
			}
			else
			{
				for (int i = 0; i < ta.Length; i++)
					t[i] = ta[i];
				for (int i = ta.Length; i < M_RowSize; i++)
					t[i] = 0;
			}
			sig.setSignature(t);
			sig.setImagePath(path);
			sig.setImageName(name);
			sig.setID(ID);
			sig.setImageX("0");
			sig.setImageY("0");
			sig.setImageW("0");
			sig.setImageH("0");
			return sig;
		}

		/// <summary>
		/// Fits ta the same way as the overload above, but takes the position and size strings from
		/// the caller.
		/// </summary>
		internal ImageSignature80 getTemplate(int[] ta, String path, String name, String ID,
											String x, String y, String w, String h)
		{
			ImageSignature80 sig = new ImageSignature80(M_RowSize);
			int[] t = new int[M_RowSize];
			if (ta.Length >= M_RowSize)
			{
				for (int i = 0; i < M_RowSize; i++)
					t[i] = ta[i];
			}
			else
			{
				for (int i = 0; i < ta.Length; i++)
					t[i] = ta[i];
				for (int i = ta.Length; i < M_RowSize; i++)
					t[i] = 0;
			}
			sig.setSignature(t);
			sig.setImagePath(path);
			sig.setImageName(name);
			sig.setID(ID);
			sig.setImageX(x);
			sig.setImageY(y);
			sig.setImageW(w);
			sig.setImageH(h);
			return sig;
		}
	}
}
