//abmInputLayerFileBio2.cs

namespace Peldador.TransApplet80.Input80
{
	using System;
    using System.IO;

	
	/// <summary>
	/// Takes a key segment naming an input file, checks and resolves the name, then runs the
	/// inherited read-and-split steps and hands the resulting blocks to input.abmil.
	/// </summary>
	internal class abmInputLayerFileBio2:abmInputLayerFileLow
	{
		Input80 input;
        /// <summary>
        /// canPrint gates the step11_print listing; it starts false and nothing in this class sets
        /// it.
        /// </summary>
        bool canPrint=false;
		#region Constructors and Destructors
		public abmInputLayerFileBio2(Input80 a1):base(a1)
		{
			input=a1;
		}

		#endregion

		#region public void setFileInput(String sKeySegment1)
        /// <summary>
        /// The steps report failure by clearing the file-input status on input.abmil, so the status
        /// is rechecked after each one. The method returns at the first step that clears it, and
        /// setFileInputList is then never reached.
        /// </summary>
        public void setFileInput(String sKeySegment1)
		{
			// The status starts true and the pointer at 0 for every call; later steps can only
			// clear the status.
			input.abmil.setFileInputNameStatus(true);
			input.abmil.setFileInputPointer(0);
			
			String sTmp="";

			sTmp=sKeySegment1.Trim();
			step2(sTmp);
			if (input.abmil.getFileInputNameStatus()==false) return;

			// step3 rewrites only a leading .\ prefix, and step4 then checks existence on the
			// resolved path.
			sTmp=step3(sTmp);
			step4(sTmp);
			if (input.abmil.getFileInputNameStatus()==false) return;

			step5(sTmp);

			step6_getContent(sTmp);
			if (input.abmil.getFileInputNameStatus()==false) return;

			step7_AssignLine(sTmp,NLines);
			if (input.abmil.getFileInputNameStatus()==false) return;

			// N, the block count, must be set before step9_getBlockCount and step10_getBlock,
			// which size their arrays from it.
			N=step8_readN();
			if (input.abmil.getFileInputNameStatus()==false) return;

			step9_getBlockCount();
			if (input.abmil.getFileInputNameStatus()==false) return;

			step10_getBlock();
			if (input.abmil.getFileInputNameStatus()==false) return;

            step12_Restructure();
            if (input.abmil.getFileInputNameStatus() == false) return;

            if (canPrint)
            { 
                step11_print();
            }
            input.abmil.setFileInputNameStatus(true);
			input.abmil.setFileInputList(blocks);

		}
		#endregion
		#region private void step2(String sKeySegment1)
		/// <summary>
		/// Clears the status for a name that is empty, one or two spaces, or "nullnull". It does
		/// not return early, so the caller has to check the status.
		/// </summary>
		private void step2(String sKeySegment1)
		{
			if (sKeySegment1==null)
			{
				input.abmil.setFileInputNameStatus(false);
				input.f.setText("Selected input file does not exist!\n");
			}
			if (sKeySegment1.CompareTo("")==0 ||
				sKeySegment1.CompareTo(" ")==0||
				sKeySegment1.CompareTo("  ")==0||
				sKeySegment1.CompareTo("nullnull")==0||
				sKeySegment1.Length==0
				)
			{
				input.abmil.setFileInputNameStatus(false);
				input.f.setText("Selected input file does not exist!\n");
			}
		}
		#endregion
		#region private String step3(String sKeySegment1)
		/// <summary>
		/// Expands a leading .\ against the current directory; other names, including those under
		/// two characters, come back unchanged. Example: .\data\in.txt with current directory
		/// C:\run becomes C:\run\data\in.txt.
		/// </summary>
		private String step3(String sKeySegment1)
		{
			String sTmp=sKeySegment1;
			if (sTmp.Length<2) return sTmp;
			String sTmp1=sTmp.Substring(0,2);
			String sTmp2=sTmp.Substring(2,sTmp.Length-2);

			if (sTmp1.CompareTo(".\\")==0)
			{
				String s=Directory.GetCurrentDirectory();
				return s+"\\"+sTmp2;
			}
			return sKeySegment1;
		}
		#endregion
		#region private void step4(String sTmp)
		/// <summary>
		/// File.Exists is false for a directory, so a directory name fails here too.
		/// </summary>
		private void step4(String sTmp)
		{
			if (!File.Exists(sTmp)) 
			{
				input.abmil.setFileInputNameStatus(false);
				input.f.setText("Selected input file does not exist!\n");
			}
		}
		#endregion
		#region private void step5(String sTmp)
		private void step5(String sTmp)
		{
			input.abmil.setFileInputName(sTmp);
			input.abmil.setFileInputNameStatus(true);
			input.f.setText("Set input file.\n");
		}
		#endregion

	}
}
