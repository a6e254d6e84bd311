/*
 * Runs the whole file-input pipeline for a segmented list file and, on success, hands the
 * restructured blocks to a.abmil. setFileInput marks the status true, trims the name, then calls
 * the steps in order, checking a.abmil's status after each step that can fail and stopping at the
 * first failure. The steps share the base class's fields, so their order matters: lines must be
 * read before blocks are counted, and blocks built before they are restructured.
 */
using System;
using System.Windows.Forms;
using System.IO; // To get File and Directory Function.

namespace Peldador.TransApplet80.Input80 {
	/// <summary>
	/// abmInputLayerFileSegmented implements the specific algorithms for segmented 
	/// input file. Each block is a segment, determined by key points.
	/// </summary>
	internal class abmInputLayerFileSegmented : abmInputLayerFileLow {

	private Input80 a;

	public abmInputLayerFileSegmented(Input80 a1) : base(a1) {
	   a = a1;
	}

	/*****************************************************************
	 *
	 * Methods of the class
	 *
	 *****************************************************************/
	public void setFileInput(string sKeySegment1) {
		// The status starts true because each step signals failure by setting it false; the list
		// pointer is reset to 0.
		a.abmil.setFileInputNameStatus(true);
		a.abmil.setFileInputPointer(0);

		string sTmp = sKeySegment1.Trim();
		
		step2_exist(sTmp);
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		sTmp = step3_dot(sTmp);

		step4_void(sTmp);
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		step5(sTmp);

		step6_getContent(sTmp);
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		step7_AssignLine(sTmp, NLines);
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		N = step8_readN();
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		step9_getBlockCount();
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		step10_getBlock();
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		// Uses the segmented restructure, so blocks hold parsed absolute paths and the metadata
		// arrays are filled before printing and publishing.
		step12_Restructure_Segmented();
		if(!a.abmil.getFileInputNameStatus()) {
			return;
		}

		step11_print_Segmented();

		a.abmil.setFileInputNameStatus(true);
		a.abmil.setFileInputList(blocks);
	}

	/*****************************************************************
	 *
	 * STEP2 --- Check if the file exists. 
	 *
	 *****************************************************************/
	private void step2_exist(string sKeySegment1) {

		if(!File.Exists(sKeySegment1.Trim())) {
			a.abmil.setFileInputNameStatus(false);
			a.f.setText("Selected input file does not exist!\n");
		} 		
	}

	/*****************************************************************
	 *
	 * STEP3 --- Change "./" to "Exe-File-Directory/" 
	 *
	 *****************************************************************/
	private string step3_dot(string sKeySegment1) {
		// Replaces a leading ".\" with the current directory and a backslash. Names under 2
		// characters, or without that prefix, come back unchanged. For example, ".\list.txt"
		// becomes the current directory followed by "\list.txt".
		string str = sKeySegment1;
		if(str.Length<2) {
			return str;
		}

		string str2 = str.Substring(0,2);
		string str3 = str.Substring(2,str.Length-2);

		if(str2.CompareTo(".\\")==0) {
			string currentDir = System.IO.Directory.GetCurrentDirectory();

			return currentDir + "\\" + str3; 
		}
		return sKeySegment1;
	}

	/*****************************************************************
	 *
	 * STEP4 --- Do nothing. Place holer for UnSegmented
	 *
	 *****************************************************************/
	private void step4_void(string sTmp) {
	}

	/*****************************************************************
	 *
	 * STEP5 --- Assign to file input name .
	 *
	 *****************************************************************/
	private void step5(string sTmp) {
		// Records the name and replaces the message area with a confirmation.
		a.abmil.setFileInputName(sTmp);
		a.abmil.setFileInputNameStatus(true);
		a.f.setText("Set input file.\n");
	}

	}// END of class abmInputLayerFileSegmented
}
