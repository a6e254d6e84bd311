using System;
using System.IO;

namespace Peldador.TransApplet80.Helper80
{
	/// <summary>
	/// abmFile: a text output file, written one line at a time;
	/// faults go into the message window.
	/// </summary>
	public class abmFile
	{
		private MessageWindow msg;
		private StreamWriter output;

		public abmFile(MessageWindow msg1)
		{
			msg = msg1;
		}

		/// <summary>creates (or overwrites) the text file</summary>
		public bool open(string path)
		{
			try
			{
				output = new StreamWriter(path);
			}
			catch (Exception e)
			{
				msg.appendText("Cannot open file, " + path + ": " + e.Message + "\n");
				return false;
			}
			return true;
		}

		/// <summary>writes one line</summary>
		public void print(string s)
		{
			// Requires a successful open; output is null before it and after outputClose.
			output.WriteLine(s);
		}

		public bool outputClose()
		{
			// Returns false when nothing is open, so a second close does no harm.
			if (output == null)
				return false;
			output.Close();
			output = null;
			return true;
		}
	}
}
