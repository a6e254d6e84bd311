using System;
using System.IO;
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.ImageLibrary80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

	/// <summary>
	/// ImageLibraryData: the data of an image library and its file helpers,
	/// the loader (imgLibLoad), the backup writer (imgLibbk2007) and the
	/// printer (imgLibPrint).
	///
	/// Library file: line 1 N, line 2 M+7, then N records
	/// a0 \t ... \t a(M-1) \t path \t name \t ID \t X \t Y \t W \t H;
	/// a signature-type-1 library adds ten keywords as ten more tab fields.
	/// </summary>
	internal class ImageLibraryData
	{
		internal int N;
		internal int M_RowSize;
		internal StreamReader input;
		internal StreamReader input2;
		internal String sFileName;
		internal String sFileName2;
		internal ImageSignature80 x;
		internal bool canLoad = false;
		internal String libraryID = "0";
		/// <summary>
		/// Ends with the separator, so names like "lib1.txt" are appended directly.
		/// </summary>
		internal String softwareDir = Application.StartupPath + Path.DirectorySeparatorChar;
		/// <summary>
		/// 1 makes the reader expect ten keyword fields after H, and makes addSignature store
		/// copyWithKeyWords.
		/// </summary>
		internal int signatureType = 0;

		internal ImageLibraryLoad imgLibLoad;
		internal ImageLibraryBackup imgLibbk2007;
		internal ImageLibraryPrint imgLibPrint;

		private MessageWindow msg;

		public ImageLibraryData()
		{
			// The helpers keep this object and read msg only when they write, so msg set
			// afterwards in the other constructor still reaches them.
			imgLibLoad = new ImageLibraryLoad(this);
			imgLibbk2007 = new ImageLibraryBackup(this);
			imgLibPrint = new ImageLibraryPrint(this);
		}

		public ImageLibraryData(MessageWindow msg1)
			: this()
		{
			msg = msg1;
		}

		internal void appendText(String s)
		{
			// Without a message window the text is dropped.
			if (msg != null) msg.appendText(s);
		}

		internal void setText(String s)
		{
			if (msg != null) msg.setText(s);
		}
	}

	/// <summary>reads a library file into the list y</summary>
	internal class ImageLibraryLoad
	{
		internal int M;
		internal int N;
		internal ImageSignature80 x;
		internal ImageSignatureList y;
		private ImageLibraryData owner;

		internal ImageLibraryLoad(ImageLibraryData owner1)
		{
			owner = owner1;
		}

		/// <summary>reads the N records that the header names; loadCode 0 a new library, 1 added to y</summary>
		internal bool read1(String file, int loadCode)
		{
			return read(file, loadCode, false);
		}

		/// <summary>a new library of every record line in the file, whatever the header's N</summary>
		internal bool read1Line(String file)
		{
			return read(file, 0, true);
		}

		private bool read(String file, int loadCode, bool toEnd)
		{
			// The using block closes the file on every return, the error returns included.
			using (StreamReader input = new StreamReader(file))
			{
				int n, m;
				try
				{
					// On an empty file ReadLine gives null; the exception lands in the catch like
					// an unparsable number.
					n = int.Parse(input.ReadLine().Trim());
					// The header stores M+7: "12" means five attributes plus the seven fixed
					// fields.
					m = int.Parse(input.ReadLine().Trim()) - 7;
				}
				catch
				{
					owner.appendText("Error during read first two lines from file, " + file + "!\n");
					return false;
				}
				// A file added to a loaded list must match its attribute count.
				if (m < 0 || (loadCode == 1 && y != null && y.getM() != m))
				{
					owner.appendText("Library file, " + file + ", has a different number of attributes!\n");
					return false;
				}
				ImageSignatureList list = new ImageSignatureList(m);
				// Example: m = 5 needs 12 fields, or 22 for signature type 1.
				int fields = m + 7 + (owner.signatureType == 1 ? 10 : 0);
				int row = 0;
				String line;
				// Without toEnd, lines after the n-th record are never read.
				while ((toEnd || row < n) && (line = input.ReadLine()) != null)
				{
					// Only toEnd mode skips blank lines; otherwise a blank line fails the field
					// count.
					if (toEnd && line.Trim() == "") continue;
					String[] f = line.Split('\t');
					if (f.Length != fields)
					{
						owner.appendText("Record " + row + ": Records do not have enough fields (" + f.Length + " of " + fields + ")!\n");
						return false;
					}
					int[] a = new int[m];
					try
					{
						for (int i = 0; i < m; i++)
							a[i] = int.Parse(f[i].Trim());
					}
					catch
					{
						owner.appendText("Record " + row + ": attributes are not numbers!\n");
						return false;
					}
					x = new ImageSignature80(m);
					x.setSignature(a);
					// The text fields after the attributes are kept as they stand, without Trim.
					x.setImagePath(f[m]);
					x.setImageName(f[m + 1]);
					x.setID(f[m + 2]);
					x.setImageX(f[m + 3]);
					x.setImageY(f[m + 4]);
					x.setImageW(f[m + 5]);
					x.setImageH(f[m + 6]);
					if (owner.signatureType == 1)
					{
						String[] k = new String[10];
						Array.Copy(f, m + 7, k, 0, 10);
						x.setKeyWords(k);
					}
					list.InsertAfter(x);
					row++;
				}
				// With toEnd the header's n is not checked against the rows read.
				if (row < n && !toEnd)
				{
					owner.appendText("Reading signature file: File does not have enough records (" + row + " of " + n + ")!\n");
					return false;
				}
				// With loadCode 1 and no list yet, the new list becomes the library on its own.
				if (loadCode == 1 && y != null)
				{
					// added to the library only once the whole file has read
					for (list.Reset(); !list.EndOfList(); list.Advance())
						y.InsertAfter(list.CurrentItem());
					list = y;
				}
				// M and N keep the last file's header values, not the size of y.
				M = m;
				N = n;
				y = list;
			}
			return true;
		}
	}

	/// <summary>writes a list as a library file</summary>
	internal class ImageLibraryBackup
	{
		private ImageLibraryData owner;

		internal ImageLibraryBackup(ImageLibraryData owner1)
		{
			owner = owner1;
		}

		internal bool backup(String fileName, ImageSignatureList list)
		{
			return backupTorvitec(fileName, list, null);
		}

		/// <summary>the backup with every image path set to newWebAddress (null keeps the paths)</summary>
		internal bool backupTorvitec(String fileName, ImageSignatureList list, String newWebAddress)
		{
			if (list == null)
			{
				owner.appendText("Please load library first!\n");
				return false;
			}
			// Exceptions from the writer are not caught here; the layer catches them.
			using (StreamWriter writer = new StreamWriter(fileName))
			{
				writer.WriteLine("" + list.getN());
				writer.WriteLine("" + (list.getM() + 7));
				// Walks the list's own cursor and leaves it at the end.
				for (list.Reset(); !list.EndOfList(); list.Advance())
				{
					ImageSignature80 sig = list.CurrentItem();
					if (newWebAddress != null)
					{
						// The copy keeps the new path out of the record held in the list.
						sig = sig.copy();
						sig.setImagePath(newWebAddress);
					}
					writer.WriteLine(sig.toString());
				}
			}
			owner.appendText("Library saved: " + fileName + "\n");
			return true;
		}
	}

	/// <summary>prints a list into the message window</summary>
	internal class ImageLibraryPrint
	{
		private ImageLibraryData owner;

		internal ImageLibraryPrint(ImageLibraryData owner1)
		{
			owner = owner1;
		}

		internal bool printLibrary(ImageSignatureList list)
		{
			return printLibrary(list, 1);
		}

		/// <summary>prints every step-th record</summary>
		internal bool printLibrary(ImageSignatureList list, int step)
		{
			if (list == null)
			{
				owner.appendText("Library not loaded!\n");
				return false;
			}
			owner.appendText("Number Of Signatures in Library: " + list.getN() + "\n");
			int i = 0;
			for (list.Reset(); !list.EndOfList(); list.Advance(), i++)
			{
				// A step of zero or less counts as 1, which also avoids division by zero; step 3
				// prints records 0, 3, 6.
				if (i % Math.Max(step, 1) == 0)
					owner.appendText(i + "\t" + list.CurrentItem().toString() + "\n");
			}
			return true;
		}
	}
}
