/*
 * Gives one RichTextBox-bound object for UI helpers: messages go through MessageWindow and file
 * reads and writes through RichTextBoxFileIO, which writes any exception into the same box. Path
 * helpers go through BasicFunction. setSegementData clamps a rectangle to an image and stores it,
 * and getX, getY, getW and getH return those stored values until the next call. The picture and
 * text-box setters marshal onto the control's owning thread so worker threads can call them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;namespace Peldador.TransApplet80.Helper80
{
	
	public class Helper80
	{
		
		private RichTextBox richTextBox1;
		private RichTextBoxFileIO io;
		internal MessageWindow msg;
		/// <summary>
		/// Holds the rectangle that the segment getters read; before any setSegementData call, all
		/// four getters return zero.
		/// </summary>
		private TestSegemntParameter testSegemntParameter = new TestSegemntParameter(); 
                private BasicFunction basic = new BasicFunction();
		public Helper80(RichTextBox richTextBox1a)
		{
			richTextBox1 = richTextBox1a;
			io = new RichTextBoxFileIO(richTextBox1);
			msg = new MessageWindow(richTextBox1);
		}
		public RichTextBox getRichTextBox()
		{
			return richTextBox1;
		}
		/// <summary>
		/// Stores the rectangle and image size, then clamps the rectangle inside the image; the
		/// result is always true, and an all-zero rectangle is stored unchanged.
		/// </summary>
		public bool setSegementData(int x1, int y1, int w1, int h1, int imageW1, int imageH1)
		{
			return testSegemntParameter.setSegmentData(x1, y1, w1, h1, imageW1, imageH1);
		}
		public int getX()
		{return testSegemntParameter.getX();}
		public int getY()
		{return testSegemntParameter.getY();}
		public int getW()
		{return testSegemntParameter.getW();}
		public int getH()
		{return testSegemntParameter.getH();}
		
		public string getDirectory(string localPath)
		{return basic.getDirectory(localPath);}
		
		public string getFileName(string localPath)
		{
			return basic.getFileName(localPath);
		}
		
		public string getIDFromFileName(string localFileName)
		{
			return basic.getIDFromFileName(localFileName);
		}
		
		public string getFile(string sFile)
		{
			return io.getFile(sFile);
		}
		public bool saveFile(string sFile, string sContents)
		{
			return io.saveFile(sFile, sContents);
		}
		
		/// <summary>
		/// Starts the given path with Process.Start; any exception it throws is swallowed and
		/// reported as false.
		/// </summary>
		public bool openFile(string s)
		{

			try
			{
				System.Diagnostics.Process.Start(s);
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}
		
		public void appendText(string s)
		{
			msg.appendText(s);
		}
		public void appendLine(string s)
		{
			msg.appendText(s + "\n");
		}
		public void setText(string s)
		{
			msg.setText(s);
		}
		/// <summary>
		/// Replaces both the box text and MessageWindow's accumulated message buffer, rather than
		/// appending.
		/// </summary>
		public void setLine(string s)
		{
			msg.setText(s + "\n");
		}
		public string getText()
		{
			return msg.GetText();
		}
		
		delegate void setPictureDelegate(Bitmap bTmp, PictureBox pictureBox1);
		delegate void setPictureBoxBackgroundDelegate(Color bTmp, PictureBox pictureBox1);
		delegate void setTextBoxDelegate(string sTmp, TextBox textBox1);
		
		/// <summary>
		/// Off the UI thread, this calls itself again through the control's synchronous Invoke, so
		/// the else branch runs on the owning thread and the caller waits until the image is set.
		/// </summary>
		public void setPicture(Bitmap bTmp, PictureBox pictureBox1)
		{
			
			if (pictureBox1.InvokeRequired)
			{	
				setPictureDelegate d = new setPictureDelegate(setPicture);
				pictureBox1.Invoke(d, new object[] { bTmp, pictureBox1 });
			}
			else
			{
				pictureBox1.Image = bTmp;pictureBox1.Refresh();
			}
		}
		/// <summary>
		/// Same marshalling pattern as setPicture, applied to the background colour.
		/// </summary>
		public void setPictureBoxBackground(Color bTmp, PictureBox pictureBox1)
		{
			
			if (pictureBox1.InvokeRequired)
			{	
				setPictureBoxBackgroundDelegate d = new setPictureBoxBackgroundDelegate(setPictureBoxBackground);
				pictureBox1.Invoke(d, new object[] { bTmp, pictureBox1 });
			}
			else
			{
				pictureBox1.BackColor = bTmp; 
				pictureBox1.Refresh();
			}
		}
		
		/// <summary>
		/// Same marshalling pattern, applied to a TextBox's text.
		/// </summary>
		public void setTextBox(string sTmp, TextBox textBox1)
		{
			
			if (textBox1.InvokeRequired)
			{	
				setTextBoxDelegate d = new setTextBoxDelegate(setTextBox);
				textBox1.Invoke(d, new object[] { sTmp, textBox1 });
			}
			else
			{
				textBox1.Text = sTmp; textBox1.Refresh();
			}
		}
	}
            
    public class BasicFunction
    {
        
        public BasicFunction() 
        {
        }

        internal  string getIDFromFileName(string fn)
        {
            // LastIndexOf strips only the final extension: "a.b.png" gives "a.b", "name" stays
            // "name", and ".cfg" stays whole because j is 0.
            int j = fn.LastIndexOf('.');
            string id;
            if ( j > 0)
            id = fn.Substring(0, j);
            else
                id = fn;
            return id;
        }
        internal string getDirectory(string s)
        {
            // File.Exists is false for directories and missing files, so both give "".
            if (!System.IO.File.Exists(s))
                return "";
            System.IO.FileInfo fi = new System.IO.FileInfo(s);
            // The trailing separator lets callers append a file name directly.
            return fi.DirectoryName + System.IO.Path.DirectorySeparatorChar;
        }
        internal  string getFileName(string s)
        {
            if (!System.IO.File.Exists(s))
                return "";
            System.IO.FileInfo fi = new System.IO.FileInfo(s);
            return fi.Name;
        }
        
    }
}
