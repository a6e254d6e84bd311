/*
 * Holds user-interface text in two forms: a StringBuilder buffer that callers replace, extend and
 * read, and fixed texts chosen by an integer code.
 */
using System;
using System.Windows.Forms;
using System.Text; // For class StringBuilder

namespace Peldador.TransApplet80.Input80 {
	/// <summary>
	/// abmInputLayerMessage holds dynamic GUI messages.
	/// </summary>
	internal class abmInputLayerMessage {
		
		/// <summary>
		/// Codes for getMessage(int,int,int); only 101 to 105 and 309 have a case there.
		/// </summary>
		private const int C_trainFileName         = 101;
		private const int C_searchDirName         = 102;
		private const int C_fileInputName         = 103;
		private const int C_dirType               = 104;
		private const int C_fileType              = 105;
		private const int C_seachDirList          = 201;
		private const int C_longSeachDirList      = 202;
		private const int C_fileInputList         = 203;
		private const int C_T_likeSeg             = 301;
		private const int C_T_fromD               = 302;
		private const int C_T_fileinput           = 303;
		private const int C_B_browseSelD          = 304;
		private const int C_B_browseLikeSeg       = 305;
		private const int C_B_fileinput           = 306;
		private const int C_B_trainShow           = 307;
		private const int C_B_dirType             = 308;
		private const int C_B_inputHelp           = 309;
		private const int C_B_dirShowFirst        = 310;
		private const int C_B_dirShowNext         = 311;
		private const int C_B_fileexetype         = 312;
		private const int C_B_fileShowFirst       = 313;
		private const int C_B_fileShowNext        = 314;
		private const int C_B_fileDisplay         = 315;
		/// <summary>
		/// Last text chosen by getMessage(int,int,int), kept between calls.
		/// </summary>
		private string theMessage     = "";
		private StringBuilder theBuffer = new StringBuilder();

		public abmInputLayerMessage() {
		}

		/*****************************************************************
		 *
		 * Methods of the class
		 *
		 *****************************************************************/
		public void setMassage(string s) {
			// Starts a new buffer holding s, dropping any earlier text.
			theBuffer = null;
			theBuffer = new StringBuilder(s);
		}

		public void appendMassage(string s) {
			theBuffer.Append(s);
		}

		public string getMessage() {
			return theBuffer.ToString();
		}

		/// <summary>
		/// Picks a text for code i. For the directory and file type texts, x == 1 selects the first
		/// variant and any other x the second; for the name texts, s is appended as a number. A
		/// code with no case leaves theMessage unchanged, so the previous text, or the initial
		/// empty text, is returned. For example, i = 104 with x = 1 returns "Set Search Directory
		/// Type: Long".
		/// </summary>
		public string getMessage(int i, int x, int s) {
			switch(i) {
				case C_trainFileName:
				{
					theMessage = "Set Training File Name: " + s;
					break;
				}
				case C_searchDirName:
				{
					theMessage = "Set Search Directory Name: " + s;
					break;
				}
				case C_fileInputName:
				{
					theMessage = "Set Input Filer Name: " + s;
					break;
				}
				case C_dirType:
				{
					if(x==1) {
						theMessage = "Set Search Directory Type: Long";	
					}
					else {
						theMessage = "Set Search Directory Type: Short";	
					}
					break;
				}
				case C_fileType:
				{
					if(x==1) {
						theMessage = "Set File Input Type: First vs. Rest";	
					}
					else {
						theMessage = "Set File Input Type: Everyone vs. Everyone";	
					}
					break;
				}
				case C_B_inputHelp:
				{
					theMessage = "To enter training image (jpg/gif): \n\t click KeySegment button.\n"+
								 "To enter search data: \n" +
								 "\t (1) Directory Input (Click Search Dir Button);\n"+
								 "\t (2) File Input (Click File Input Button).\n"+
								 "Directory Input Type: \n" +
								 "\t (1) Short: Search single directory;\n" +
								 "\t (2) Long: Search All sub-directories;\n"+
								 "File Input Type:  \n" +
								 "\t (1) First matches the rest;\n"+
								 "\t (2) Everyone matches everyone\n."

						;
					break;
				}
				default: break;
			}

			return theMessage;
		}

		}
}
