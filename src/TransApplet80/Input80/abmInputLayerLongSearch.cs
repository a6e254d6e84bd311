//abmInputLayerLongSearch.cs

namespace Peldador.TransApplet80.Input80
{
	using System;
    using System.IO;

	/// <summary>
	/// Checks a directory name and stores it with its whole subdirectory tree on input.abmil. It
	/// then gathers the files of each directory into per-directory and flattened lists.
	/// </summary>
	internal class abmInputLayerLongSearch
	{
		Input80 input;
		
		#region Constructors and Destructors
		public abmInputLayerLongSearch(Input80 a1)
		{
			input=a1;
		}
		#endregion

		#region public void setLongSearchDir(String sKeySegment1)
		/// <summary>
		/// A failure in step2, step4 or step6 clears the long-search status and stops the chain.
		/// The file-list steps run only after the tree is stored.
		/// </summary>
		public void setLongSearchDir(String sKeySegment1)
		{
			input.abmil.setLongSearchDirNameStatus(true);

			String sTmp="";

			sTmp=sKeySegment1.Trim();
			step2(sTmp);
			if (input.abmil.getLongSearchDirNameStatus()==false) return;

			sTmp=step3(sTmp);
			step4(sTmp);
			if (input.abmil.getLongSearchDirNameStatus()==false) return;

			step5(sTmp);

			step6(sTmp);
			if (input.abmil.getLongSearchDirNameStatus()==false) return;

			step7();

			getFileList();
			getFileListCollaped();

		}
		#endregion


		#region private void step2(String sKeySegment1)
		/// <summary>
		/// Clears the status for an empty, one- or two-space or "nullnull" name without returning;
		/// the caller checks the status.
		/// </summary>
		private void step2(String sKeySegment1)
		{
			if (sKeySegment1==null)
			{
				input.abmil.setLongSearchDirNameStatus(false);
				input.f.setText("Selected long search is empty!\n");
			}
			if (sKeySegment1.CompareTo("")==0 ||
				sKeySegment1.CompareTo(" ")==0||
				sKeySegment1.CompareTo("  ")==0||
				sKeySegment1.CompareTo("nullnull")==0||
				sKeySegment1.Length==0
				)
			{
				input.abmil.setLongSearchDirNameStatus(false);
				input.f.setText("Selected training image is empty!\n");
			}
		}
		#endregion
	

		#region private String step3(String sKeySegment1)
		/// <summary>
		/// Example: .\maps becomes the current directory followed by \maps; any other name is
		/// returned as given.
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
		private void step4(String sTmp)
		{
			if (!Directory.Exists(sTmp)) 
			{
				input.abmil.setLongSearchDirNameStatus(false);
				input.f.setText("Selected directory does not exist!\n");
			}
		}
		#endregion


		#region private void step5(String sTmp)
		private void step5(String sTmp)
		{
			input.abmil.setLongSearchDirName(sTmp);
			input.abmil.setLongSearchDirNameStatus(true);
			input.f.setText("Set long search directory.\n");
		}
		#endregion


		#region private String[] listAllDirs(String path)
		/// <summary>
		/// Returns the start path followed by every directory below it, depth first. A ListBox
		/// serves as the growing list, and its items are read back by selecting each index.
		/// Example: root R with subdirectories A (holding A1) and B gives R, R\A, R\A\A1, R\B, with
		/// siblings in the order GetDirectories returns them.
		/// </summary>
		private String[] listAllDirs(String path)
		{
			System.Windows.Forms.ListBox list=new System.Windows.Forms.ListBox();
			list.Items.Add(path);
			showFiles(path,list);

			int size=list.Items.Count;
			if (size==0) return null;

			String[] lines=new String[size];

			for(int i=0;i<lines.Length;i++)
			{
				list.SelectedIndex=i;
				lines[i]= list.SelectedItem.ToString();
			}

			return lines;
		}
		#endregion

		#region private void showFiles(String path, System.Windows.Forms.ListBox list)
		/// <summary>
		/// Recurses into each subdirectory right after adding it, which produces the depth-first
		/// order.
		/// </summary>
		private 
		void showFiles(String path, System.Windows.Forms.ListBox list)
		{
			foreach (String directory in System.IO.Directory.GetDirectories(path)) 
			{
				list.Items.Add(directory); 
				showFiles(directory, list);
			}     
		}
		#endregion


		#region private void step6(String sTmp)
		/// <summary>
		/// The returned array includes the start directory itself.
		/// </summary>
		private void step6(String sTmp)
		{
			String[] filenames=listAllDirs(sTmp);
			if (filenames.Length==0) 
			{
				input.abmil.setLongSearchDirNameStatus(false);
				input.f.setText("Search directory contains 0 sub-directories!");
				return;
			}
			input.abmil.setLongSearchDirList(filenames);
		}
		#endregion


		#region private void step7()
		/// <summary>
		/// Shows all directory names joined with no separator.
		/// </summary>
		private void step7()
		{
			if (input.abmil.getLongSearchDirNameStatus()==false) return;
			String[] filenames=input.abmil.getLongSearchDirList();
			String sTmp="";

			for (int i=0;i<filenames.Length;i++)
			{
				sTmp+=filenames[i];
			}
			input.f.setText(sTmp);
		}
		#endregion


		#region private void getFileList()
		/// <summary>
		/// Makes two passes over the directories. The first counts those for which
		/// input.setSearchDir leaves getSearchDirStatus true, to size the jagged array. The second
		/// sets each directory again and stores getSearchDirFiles for the accepted ones, so row j
		/// belongs to the j-th accepted directory.
		/// </summary>
		private void getFileList()
		{
			String[] dirlist=input.abmil.getLongSearchDirList();
			int Ndir=dirlist.Length;
			if (Ndir<=0) return;

			int NnonZeroDir=0;
			int i;
			for (i=0;i<dirlist.Length;i++)
			{
				input.setSearchDir(dirlist[i]);
				if (input.getSearchDirStatus()==true) NnonZeroDir++;
			}

			String[][] filelist=new String[NnonZeroDir][];
			
			int j=0;


			for (i=0;i<dirlist.Length;i++)
			{
				input.setSearchDir(dirlist[i]);
				if (input.getSearchDirStatus()==true)
				{
					filelist[j++]=input.getSearchDirFiles();
				}
			}
			input.abmil.setLongSeachDirFileList(filelist);
		}
		#endregion



		#region private void getFileListCollaped()
		/// <summary>
		/// Flattens the per-directory lists into one array in directory order, after summing their
		/// lengths to size it: {{a, b}, {c}} gives {a, b, c}.
		/// </summary>
		private void getFileListCollaped()
		{
			String[][] filelist=input.abmil.getLongSeachDirFileList();
			int Ndir=filelist.Length;
			int NfilesInDir=0;

			int NfilesTotal=0;
			int i,j;
			for (i=0;i<Ndir;i++)
			{
				NfilesTotal+=filelist[i].Length;
			}

			String[] filelistCollaped=new String[NfilesTotal];
			int collapedIndex=0;
			for (i=0;i<Ndir;i++)
			{
				NfilesInDir=filelist[i].Length;
				for (j=0;j<NfilesInDir;j++)
				{
					filelistCollaped[collapedIndex++]=filelist[i][j];
				}
			}
			input.abmil.setLongSeachDirFileListCollaped(filelistCollaped);


		}
		#endregion

	}
}
