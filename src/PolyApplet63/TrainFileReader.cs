/*
 * Reads training and retraining files of digit vectors from gd.Instream into the shared index
 * lists. A caller opens a file, skips the star-delimited comment, reads N, then reads and installs
 * vectors one at a time, and closes the file so that an end marker is appended to bm_order. I/O
 * errors are shown on the display instead of being thrown.
 */
using System;
using System.IO;
using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.PolyApplet63
{

internal class TrainFileReader
{
  private NeuralNetParameters gd;

  public TrainFileReader(NeuralNetParameters gd)
  {
    this.gd = gd;
  }

  public void OpenTrainFile()
  { try
    { gd.Instream = File.OpenRead(gd.Trainfilename);
    }
    catch (IOException e)
    { error("I/O Exception: Open Training File");
    }
  }

  public void OpenRetrainFile()
  { try
    { gd.Instream = File.OpenRead(gd.Retrainfilename);
    }
    catch (IOException e)
    { error("I/O Exception: Open Retraining File");
    }
  }

  public void SkipComment()
  { try
    { int c1 = gd.Instream.ReadByte();
      while (c1 != '*' && c1 != -1) c1 = gd.Instream.ReadByte();
      // The first '*' has already been consumed, so this reads on through the closing '*'.
      c1 = gd.Instream.ReadByte();
      while (c1 != '*' && c1 != -1) c1 = gd.Instream.ReadByte();
    }
    catch (IOException e)
    {	error("I/O Exception: Read Train/Retraining File");
    }
  }

  public void ReadN(int r)
  { string str="";
    if (r == 1)
    { try
      { char c1 = (char) gd.Instream.ReadByte();
        while (isDigit(c1) == false && c1 != '\uffff') c1 = (char) gd.Instream.ReadByte();
        while (isDigit(c1))   
        { str += c1;
          c1 = (char)gd.Instream.ReadByte();
        }
        // With no digits read, N keeps its previous value; the first non-digit after the number is
        // consumed.
        if (str.Length > 0) gd.N = int.Parse(str);
      }
      catch (IOException e)
      { error("I/O Exception: Open Training/Retraining File");
      }
    }
  }

  /// <summary>
  /// ch is the vector's first character, already read by the caller, and the remaining N-1 digits
  /// come from the stream with non-digits skipped; the method returns how many entries are '1' to
  /// '9'.
  /// </summary>
  public int ReadOneVector(char ch, int sum1, char[] position)
  { int sum = 0;
    try
    { position[0] = '0';
      if (ch >= '1' && ch <= '9')
      { sum++;
        position[0] = ch;
      }
      for(int i = 1; i < gd.N; i++)
	{ int c1 = gd.Instream.ReadByte();
          while ((c1 < '0' || c1 > '9') && c1 != -1) 
            c1 = gd.Instream.ReadByte();
          if (c1 == -1)
	    {
	      // At end of stream this cell of position keeps whatever it held before.
	      gd.appendText("TrainClass: Vector incomplete!\n");
	    }
          else
	    {
              position[i] = (char) c1;
              if (c1 >= '1' && c1 <= '9') sum++;
	    }
        }
      sum1 = sum;
    }
    catch (IOException e)
    {	error("I/O Exception: Open Training/Retraining File");
    }

    return sum;
  }

  public void InstallVector(int sum, char[] position) 
  {
    for(int i = 0; i < gd.N; i++)
      {
	// Each nonzero entry appends an (index, digit value) pair to bm_index; for "0203" the pairs
	// are 1,2 then 3,3, and bm_order then gets the vector's count.
	if (position[i] >= '1')
	  { gd.bm_index.InsertAfter(i);
	    gd.bm_index.InsertAfter(position[i] - '0');
	  }
      }
    gd.bm_order.InsertAfter(sum);
  }

  public void CloseTrainFile()
  { try
    { gd.Instream.Close();
    }
    catch (IOException e)
    { error("I/O Exception: Close Training File");
    }
    // The end marker is appended even if closing the stream failed.
    gd.bm_order.InsertAfter(NeuralNetParameters.EOL);
  }

  public void CloseRetrainFile()
  { try
    { gd.Instream.Close();
    }
    catch (IOException e)
    { error("I/O Exception: Close Retraining File");
    }
    gd.bm_order.InsertAfter(NeuralNetParameters.EOL);
  }

  public void Clear()
  { gd.bm_order.Clear();
    gd.bm_index.Clear();
  }

  private void error(string errorMsg)
  {
    setText(errorMsg);
  }

  public string getAppletInfo()
  {
    return "http://peldador.example: What are you doing?";
  }

  public string toString()
  {
    return "http://peldador.example: What are you doing?";
  }

  private void appendText(string s)
  {
    gd.appendText(s);
  }

  private void setText(string s)
  {
    gd.display.Text = s;
  }

  private bool isDigit(char c)
  {
    return c >= '0' && c <= '9';
  }
}

}
