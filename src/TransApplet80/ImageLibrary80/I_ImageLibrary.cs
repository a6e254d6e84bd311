/*
 * Declares a signature library's operations: setting its ID and signature type, loading one or
 * several files, printing, clearing, backing up, editing single signatures by object or ID, and
 * merging two library files into a third.
 */
using System;

namespace Peldador.TransApplet80.ImageLibrary80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

	public interface I_ImageLibrary
	{
		String getLibraryID();
		bool setLibraryID(String x);
		int getSignatureType();
		void setSignatureType(int x);
		bool load();
		bool load(String fileName);
		bool load(String fileName1, String fileName2);
		bool loadAdditionalLibrary(String fileName);
		bool loadLibraryList(String[] fileList);
		bool loadAdditionalLibraryList(String[] fileList);
		bool print();
		bool clear();
		bool backup();
		bool backup(String fileName);
		bool addSignature(ImageSignature80 sig);
		bool deleteSignature(ImageSignature80 sig);
		bool deleteSignature(String ID);
		bool replaceSignature(ImageSignature80 sig);
		bool mergeLibrary(String libFile1, String libFile2, String outputLib);
	}
}
