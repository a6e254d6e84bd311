/*
 * Writes, opens and reads files, catching any exception to report it through Helper80's appendText
 * and return false, else true; setup passes a reader back through its ref parameter for cleanup to
 * close.
 */
using System;
using System.IO;
using Peldador.TransApplet80.Helper80;
namespace Peldador.PolyApplet63.abm2
{
	internal class abmBioLayerBioFile
	{
		private Helper80 h80;
		public abmBioLayerBioFile(System.Windows.Forms.RichTextBox dis)
		{
            h80 = new Helper80(dis);
		}
		public bool save(string s, int i1, int i2,System.Text.StringBuilder sb)
		{
			StreamWriter ow;
			try
			{
				// Passing false overwrites any existing file instead of appending.
				ow = new StreamWriter(s, false);
				char l = (char)13;
                // Builds a two-line header, each line ending in CR LF: i1, then i2 plus two; i1=5,
                // i2=3 gives "5\r\n5\r\n" ahead of the builder's text.
                String os = i1 + "" + l + "\n" + (i2 + 2) + "" + l + "\n"  ;
                ow.Write(os + sb.ToString()); 
				ow.Close();
			}
			catch
			{
				this.appendText("Cannot write to file: " + s + "\n");
				return false;
			}
			return true;
		}
		public bool save(string sFile, string sOutput)
		{
			StreamWriter ow;
			try
			{
                ow = new StreamWriter(sFile,false);
                ow.Write(sOutput);
                ow.Close();
			}
			catch
			{
				this.appendText("Cannot write to file: " + sFile + "\n");
				return false;
			}
			return true;
		}
        public bool openFile(String s)
        {
            try
            {
                // Hands the path to the shell, so a document opens in its associated program.
                System.Diagnostics.Process.Start(s);
            }
            catch
            {
                this.appendText("Open file fails!\n ");
                return false;
            }

            return true;
        }
		public bool setup(ref StreamReader input,
							string sFileName)
		{
			try
			{
                FileInfo fInfo = new FileInfo(sFileName);
                // OpenText reads as UTF-8; the caller's reader is replaced only on success.
                input = fInfo.OpenText();
			}
			catch
			{
                h80.appendText("Cannot Open File: " + sFileName + "\n");
				return false;
			}
			return true;
		}
		public bool cleanup(StreamReader input)
		{
			try
			{
				input.Close();
			}
			catch
			{
                h80.appendText("File not closed properly\n");
				return false;
			}
			return true;
		}
		private void appendText(string s)
		{
            h80.appendText(s);
		}
	}
}
