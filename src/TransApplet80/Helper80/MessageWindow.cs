using System.Windows.Forms;using System;
using System.Text;using System.Drawing;
using System.Collections.Generic;namespace Peldador.TransApplet80.Helper80
{
	
	/// <summary>
	/// Keeps a copy of every message in consoleMessage. When built with a RichTextBox, it also
	/// writes to that control through its UI thread.
	/// </summary>
	public class MessageWindow
	{ 
		private StringBuilder consoleMessage;
		public RichTextBox display3;
		private bool isWindowsVersion = true;private bool printConsoleMessage = true;
		public MessageWindow() 
		{isWindowsVersion=false;consoleMessage=new StringBuilder();}
		public MessageWindow(RichTextBox dis)
		{display3 = dis;isWindowsVersion = true;consoleMessage=new StringBuilder();}
		
		public bool IsWindowsVersion { get { return isWindowsVersion; } set { isWindowsVersion = value; } }
		public bool PrintConsoleMessage { get { return printConsoleMessage; } set { printConsoleMessage = value; } }
		public string getConsoleMessage(){return consoleMessage.ToString();}
		public void ReFresh()
		{      				
		}
		
		/// <summary>
		/// Text is always buffered, even when PrintConsoleMessage is false. If writing to the
		/// control throws, the text goes to the console regardless of that flag.
		/// </summary>
		public void appendText(string s)
		{consoleMessage.Append(s);
			if(isWindowsVersion)
			{
				try
				{	
					AppendText(s);
				} catch
				{
					Console.Write(s);
				}
				
			}else{
				if(printConsoleMessage)
				{
					Console.Write(s);
				}
			}					
		}
		/// <summary>
		/// Replaces the buffered text rather than appending to it.
		/// </summary>
		public void setText(string s)
		{consoleMessage=new StringBuilder();
			consoleMessage.Append(s);
			if(isWindowsVersion)
			{
				try
				{SetText(s);}catch
				{
					Console.Write("RichtextBox error: "+s);
				}
			}else{
				if(printConsoleMessage)
				{ Console.Write(s); }
			}
		}
					
		#region thread safe UIRelated
		
		delegate void AppendTextCallback(string text);
		private void AppendText(string text)
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.display3.InvokeRequired)
			{	
				AppendTextCallback d = new AppendTextCallback(AppendText);
				// Invoke blocks until the UI thread runs AppendText again, where InvokeRequired is
				// false.
				display3.Invoke(d, new object[] { text });
			}
			else
			{
				// Refresh repaints at once, so the text shows during long work on the UI thread.
				display3.AppendText(text);display3.Refresh();
			}
		}
		delegate void SetTextCallback(string text);
		private void SetText(string text)
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.display3.InvokeRequired)
			{	
				SetTextCallback d = new SetTextCallback(SetText);
				display3.Invoke(d, new object[] { text });
			}
			else
			{
				display3.Text = text;
			}
		}
		
		delegate string GetTextCallback();
		
		public string GetText()
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.display3.InvokeRequired)
			{	
				GetTextCallback d = new GetTextCallback(GetText);
				return (string)display3.Invoke(d, new object[] { });
			}
			else
			{
				return display3.Text;
			}
		}
		#endregion
		
	}
	}
