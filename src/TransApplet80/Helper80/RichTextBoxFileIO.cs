/*
 * Reads a whole text file into a string or overwrites a file with a string. On any exception it
 * replaces the rich text box's contents with the exception text and returns null or false.
 */
using System;namespace Peldador.TransApplet80.Helper80
{using System.Windows.Forms;
	
	class RichTextBoxFileIO
	{
		
		RichTextBox richTextBox1;
		public RichTextBoxFileIO(RichTextBox r)
		{
			richTextBox1 = r;
		}
		
		public string getFile(string sFile)
		{
			try
			{
				System.IO.StreamReader sr = new System.IO.StreamReader(sFile);string s = sr.ReadToEnd();
				sr.Close();return s;
			} 
			catch (Exception e)
			{
				richTextBox1.Text = e.ToString() + "\n";
				return null;
			}
		}
		public bool saveFile(string sFile, string sContents)
		{
			try
			{
				System.IO.StreamWriter sr = new System.IO.StreamWriter(sFile);sr.Write(sContents);
				sr.Close();return true;
			} 
			catch (Exception e)
			{
				richTextBox1.Text = e.ToString() + "\n";
				return false;
			} 
		}
	}
}
