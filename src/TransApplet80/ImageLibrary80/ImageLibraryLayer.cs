/*
 * Builds the public library operations on the lower loading layer. Every load overload goes
 * through loadLibrary, with code 0 for a first file and code 1 for each further one. Edits work on
 * imgLibLoad.y: adding, deleting by object and replacing all pass one shared check first. Merging
 * is a two-file load followed by a backup to the output path. Most operations report problems
 * through appendText and return false instead of throwing.
 */
using System;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.ImageLibrary80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

	internal class ImageLibraryLayer : ImageLibraryLow
	{
		public ImageLibraryLayer()
			: base()
		{
		}

		/// <summary>
		/// The message-only constructor below uses "0" as the ID, and the parameterless one leaves
		/// libraryID as the base sets it.
		/// </summary>
		public ImageLibraryLayer(MessageWindow msg1, String ID)
			: base(msg1)
		{
			this.libraryID = ID;
		}

		public ImageLibraryLayer(MessageWindow msg1)
			: base(msg1)
		{
			this.libraryID = "0";
		}

		public bool load()
		{
			return loadLibrary();
		}

		public bool loadLibrary()
		{
			// softwareDir is joined to the file name with no separator added, so it must already
			// end with one.
			return loadLibrary(this.softwareDir + "lib1.txt", 0);
		}

		public bool load(String s)
		{
			return loadLibrary(s, 0);
		}

		/// <summary>
		/// Uses code 1, the code that every file after the first one gets in the list loaders.
		/// </summary>
		public bool loadAdditionalLibrary(String s)
		{
			bool b = loadLibrary(s, 1);
			return b;
		}

		/// <summary>
		/// s2 is only tried once s loads; if the first file fails, the method returns false without
		/// reading s2.
		/// </summary>
		public bool loadLibrary(String s, String s2)
		{
			bool b = loadLibrary(s, 0);
			if (b == false)
			{
				return false;
			}

			b = loadLibrary(s2, 1);
			return b;
		}
		
		public bool backup()
		{
			return backup(this.softwareDir + "lib1_bk.txt");
		}

		/// <summary>
		/// Any exception from the writer is reported through setText, not appendText, and becomes
		/// false.
		/// </summary>
		public bool backup(String fileName)
		{
			bool b = false;
			try
			{
				b = imgLibbk2007.backup(fileName, imgLibLoad.y);
			}
			catch (Exception e)
			{
				setText(e.ToString() + "\n");
				return false;
			}
			return b;
		}

		/// <summary>
		/// Same flow as backup, with newWebAddress passed on to the writer.
		/// </summary>
		public bool backupTorvitec(String fileName, String newWebAddress)
		{
			bool b = false;
			try
			{
				b = imgLibbk2007.backupTorvitec(fileName, imgLibLoad.y, newWebAddress);
			}
			catch (Exception e)
			{
				setText(e.ToString() + "\n");
				return false;
			}
			return b;
		}

		/// <summary>
		/// Deletion goes by ID alone; ta, path and name are not used.
		/// </summary>
		public bool deleteSignature(int[] ta, String path, String name, String ID)
		{
			bool b = deleteSignature(ID);
			return b;
		}

		/// <summary>
		/// The new signature goes through the full replace, so its status and attribute count must
		/// pass Add_del_upd_consistent.
		/// </summary>
		public bool replaceSignature(int[] ta, String path, String name, String ID)
		{
			ImageSignature80 sig = new ImageSignature80();
			sig.setSignature(ta);
			sig.setImagePath(path);
			sig.setImageName(name);
			sig.setID(ID);
			bool b = replaceSignature(sig);
			return b;
		}

		/// <summary>
		/// Shared precondition for add, delete-by-object and replace. The null check must come
		/// before getM, which would otherwise run on null. Example: a library with 64 attributes
		/// rejects a signature with 72 and logs both counts.
		/// </summary>
		private bool Add_del_upd_consistent(ImageSignature80 sig)
		{
			if (sig.getStatus() <= 0)
			{
				appendText("Only signature with valid status can be added!\n");
				return false;
			}

			if (imgLibLoad.y == null)
			{
				appendText("Please load library first!\n");
				return false;
			}

			if (imgLibLoad.y.getM() != sig.getNumberOfAttributes())
			{
				appendText("Library Attributes: " + imgLibLoad.y.getM() + " !\n");
				appendText("Insert Attributes: " + sig.getNumberOfAttributes() + " !\n");
				appendText("Library Operation Fails!\n");
				return false;
			}
			return true;
		}

		public bool addSignature(ImageSignature80 sig)
		{
			bool b = Add_del_upd_consistent(sig);
			if (b == false)
				return false;
			
			// When signatureType is 1, the item inserted is sig.copyWithKeyWords() rather than sig
			// itself.
			b = imgLibLoad.y.InsertAfter(signatureType == 1 ? sig.copyWithKeyWords() : sig);
			return b;
		}

		/// <summary>
		/// Starts a library from nothing and is refused once imgLibLoad.y exists. imgLibLoad.x and
		/// imgLibLoad.y take their size from sig, so no attribute check is needed. Unlike
		/// addSignature, sig is inserted as given whatever signatureType is.
		/// </summary>
		public bool addFirstSignature(ImageSignature80 sig)
		{
			bool b = false;

			if (sig.getStatus() <= 0)
			{
				appendText("Only signature with valid status can be added!\n");
				return false;
			}

			if (imgLibLoad.y != null)
			{
				appendText("Library Not Empty! Please use AddSignature!\n");
				return false;
			}

			int _numberOfAttributes = sig.getNumberOfAttributes();
			imgLibLoad.x = new ImageSignature80(_numberOfAttributes);
			imgLibLoad.y = new ImageSignatureList(_numberOfAttributes);
			b = imgLibLoad.y.InsertAfter(sig);
			return b;
		}

		public bool deleteSignature(ImageSignature80 sig)
		{
			bool b = Add_del_upd_consistent(sig);
			if (b == false)
				return false;
			
			String ID = sig.getID();
			b = deleteSignature(ID);
			return b;
		}

		/// <summary>
		/// Only needs a loaded library; status and attribute count are not checked when deleting by
		/// ID.
		/// </summary>
		public bool deleteSignature(String ID)
		{
			if (imgLibLoad.y == null)
			{
				appendText("Please load library first!\n");
				return false;
			}

			bool b = imgLibLoad.y.delete(ID);
			return b;
		}

		public bool replaceSignature(ImageSignature80 sig)
		{
			bool b = Add_del_upd_consistent(sig);
			if (b == false)
				return false;
			
			// The old entry must be found by sig's ID, so replace cannot add an ID that is not
			// already there. Both calls run the validation on sig again.
			b = deleteSignature(sig);
			if (b == false)
			{
				appendText("Replace Fail: original signature does not exist!\n");
				return b;
			}

			bool b2 = addSignature(sig);
			if (b2 == false)
				return b2;
			return true;
		}

		public bool mergeLibrary(String libFile1, String libFile2, String outputLib)
		{
			bool b;
			appendText("Merge Libraries: " + libFile1 + " " +
				libFile2 + " " + outputLib + "!\n");
			// libFile1 loads with code 0 and libFile2 with code 1; the output is written only if
			// both loads succeed.
			b = loadLibrary(libFile1, libFile2);
			if (b==false)
			{
				appendText("Library Loading Fails!\n");
				return false;
			}
			b = backup(outputLib);
			if (b==false)
			{
				appendText("Library Saving Fails!\n");
				return false;
			}

			appendText("Merge Library completed: " + libFile1 + " " +
				libFile2 + " " + outputLib + "!\n");
			return true;
		}

		/// <summary>
		/// Returns 0 both when nothing is loaded and when the loaded library is empty.
		/// </summary>
		public int getNumberOfSigutures()
		{
			if (imgLibLoad.y == null)
				return 0;
			return imgLibLoad.y.getN();
		}

		public int getNumberOfSiguturesUsed()
		{
			if (imgLibLoad.y == null)
				return 0;
			return imgLibLoad.y.getNUsed();
		}
		#region Print
		public bool printLibrary()
		{
			return imgLibPrint.printLibrary(imgLibLoad.y);
		}

		/// <summary>
		/// The only member here that also checks imgLibLoad itself for null; it logs the counts
		/// only.
		/// </summary>
		public bool quickPrint()
		{
			if (imgLibLoad == null)
				return false;
			if (imgLibLoad.y == null)
				return false;

			appendText("Number Of Signatures in Library: " + imgLibLoad.y.getN() + "\n");
			appendText("Number Of Signatures in Use: " + imgLibLoad.y.getNUsed() + "\n");
			return true;
		}

		public bool printing(int step)
		{
			return imgLibPrint.printLibrary(imgLibLoad.y, step);
		}

		/// <summary>
		/// The name is lowercase, so it does not override Object.ToString and string conversion
		/// never calls it.
		/// </summary>
		public String toString()
		{
			if (imgLibLoad.y == null)
				return "Library not loaded!\n";
			String s = "Number Of Signatures in Library: " + imgLibLoad.y.getN() + "\n";
			s = s +  "Number Of Signatures in Use: " + imgLibLoad.y.getNUsed() + "\n";
			return s;
		}
		#endregion
		internal ImageSignatureList get1()
		{
			return imgLibLoad.y;
		}

		/// <summary>
		/// Returns the same reference as get1.
		/// </summary>
		internal ImageSignatureList getList()
		{
			return imgLibLoad.y;
		}


		/// <summary>
		/// Stops at the first failing file and returns false, with no rollback of the files already
		/// loaded. A null array throws at fileList.Length.
		/// </summary>
		public bool loadLibraryList(String[] fileList)
		{
			int num = fileList.Length;
			if (num == 0)
			{
				appendText("Library file list length = " + num + "\n");
				return false;
			}
			String fileName = fileList[0];
			appendText("0. loading " + fileName + "...\n");
			bool b = loadLibrary(fileName, 0);
			if (b == false)
				return false;

			for (int i=1; i<num; i++)
			{
				fileName = fileList[i];
				appendText(i + ". loading " + fileName + "...\n");
				b = loadLibrary(fileName, 1);
				if (b == false)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Unlike loadLibraryList, even the first file uses code 1.
		/// </summary>
		public bool loadAdditionalLibraryList(String[] fileList)
		{
			int num = fileList.Length;
			if (num == 0)
			{
				appendText("Library file list length = " + num + "\n");
				return false;
			}
			for (int i = 0; i < num; i++)
			{
				String fileName = fileList[i];
				appendText(i + ". loading " + fileName + "...\n");
				bool b = loadLibrary(fileName, 1);
				if (b == false)
					return false;
			}
			return true;
		}

	}
}
