using System;
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.ImageLibrary80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

	/// <summary>
	/// ImageLibrary: the public front of a signature library file
	/// (ImageLibraryLayer does the work).
	///
	/// Signature type 0: records without keywords; 1: records with ten keywords.
	///
	/// Trans Applet 8.0 Engine
	/// </summary>
	public class ImageLibrary : I_ImageLibrary
	{
		private ImageLibraryLayer layer;

		public ImageLibrary(RichTextBox display)
		{
			// Messages from every library operation go to this text box through the message
			// window.
			layer = new ImageLibraryLayer(new MessageWindow(display));
		}

		public String getLibraryID() { return layer.libraryID; }
		/// <summary>
		/// Always accepts the ID and returns true.
		/// </summary>
		public bool setLibraryID(String x) { layer.libraryID = x; return true; }
		public int getSignatureType() { return layer.signatureType; }
		/// <summary>
		/// The type sets how many tab fields each record must have when read, so set it before
		/// loading.
		/// </summary>
		public void setSignatureType(int x) { layer.signatureType = x; }

		/// <summary>
		/// Reads lib1.txt in the application's startup directory as a new library.
		/// </summary>
		public bool load() { return layer.load(); }
		public bool load(String fileName) { return layer.load(fileName); }
		/// <summary>
		/// The second file is read only after the first loads, and must have the same number of
		/// attributes.
		/// </summary>
		public bool load(String fileName1, String fileName2) { return layer.loadLibrary(fileName1, fileName2); }
		public bool loadAdditionalLibrary(String fileName) { return layer.loadAdditionalLibrary(fileName); }
		public bool loadLibraryList(String[] fileList) { return layer.loadLibraryList(fileList); }
		public bool loadAdditionalLibraryList(String[] fileList) { return layer.loadAdditionalLibraryList(fileList); }
		public bool print() { return layer.printLibrary(); }
		public bool clear() { return layer.clear(); }
		public bool backup() { return layer.backup(); }
		public bool backup(String fileName) { return layer.backup(fileName); }
		public bool addSignature(ImageSignature80 sig) { return layer.addSignature(sig); }
		public bool deleteSignature(ImageSignature80 sig) { return layer.deleteSignature(sig); }
		public bool deleteSignature(String ID) { return layer.deleteSignature(ID); }
		public bool replaceSignature(ImageSignature80 sig) { return layer.replaceSignature(sig); }
		/// <summary>
		/// The merged library stays loaded in place of the current one.
		/// </summary>
		public bool mergeLibrary(String libFile1, String libFile2, String outputLib) { return layer.mergeLibrary(libFile1, libFile2, outputLib); }

		/// <summary>
		/// The live list, not a copy; null until a library is loaded.
		/// </summary>
		public ImageSignatureList getList() { return layer.getList(); }
		public int getNumberOfSigutures() { return layer.getNumberOfSigutures(); }
	}
}
