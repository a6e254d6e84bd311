/*
 * Enumerates every translated placement of the active pattern inside a rectangular symmetry block
 * of a '0'/'1' pixel array and installs each placement as a training vector. The block covers
 * indices bm_SymStart..bm_SymEnd, stored row by row with width bm_SymxDim and height bm_SymyDim;
 * ptox, ptoy and xytop convert between those indices and block coordinates. The bound methods find
 * the first and last active cell, column or row. Each translation method uses them to slide the
 * pattern to the block origin, then passes one shifted copy per offset through installCopy to the
 * TrainFileReader. Cells outside the block are carried unchanged into every copy.
 */
using Peldador.TransApplet80.NeuralNetInterface80;
namespace Peldador.PolyApplet63
{
// In-page symmetry computation
internal class SymmetryGeometry
{
  /// <summary>
  /// Supplies N, the block start, end and dimensions, and the display that setText writes to.
  /// </summary>
  private NeuralNetParameters gd;
  private TrainFileReader trn;

  public SymmetryGeometry(NeuralNetParameters gd)
  {
    this.gd = gd;
    // Built on the same parameters; every translated copy ends up here.
    this.trn = new TrainFileReader(gd);
  }

  // pixel index to 1D, 2D arrays
  protected int ptox(int p)
  { 
    // Example: with bm_SymStart=10 and bm_SymxDim=4, p=17 gives x=3 and y=1, and xytop(3,1) maps
    // back to 17.
    int x = (p - gd.bm_SymStart) % gd.bm_SymxDim;
    return x;
  }

  protected int ptoy(int p)
  { 
    int y = (p - gd.bm_SymStart) / gd.bm_SymxDim;
    return y;
  }

  protected int xytop(int x, int y)
  { 
    // There is no range check, so an x outside 0..bm_SymxDim-1 lands in a neighbouring row.
    int p = gd.bm_SymStart + x + y * gd.bm_SymxDim;
    return p;
  }

  //*********************************************
  // xmin1D
  // Calculate the translation distance in 1D array
  protected int xmin1D(char[] temp)
  { if (temp[gd.bm_SymStart] >= '1') return 0;
    // Cells are digit chars, so subtracting 48 turns each one into 0 or 1; an empty block yields
    // 0, like a block whose first cell is active.
    int s = 0;
    for (int i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
      s += temp[i] - 48;
    if (s == 0) return 0;
    int max = gd.bm_SymEnd-gd.bm_SymStart, xmin = 0, done = 0;
    // The loop ends with xmin on the last cell of the leading '0' run, so the result is the index
    // of the first active cell. Example: "00110" gives xmin=1 and returns 2.
    for (int i = 0; i <= max; i++)
    { if (done == 0 && temp[gd.bm_SymStart + i] == 48)  xmin = i;
      else done = 1;
    }
    return (xmin + 1);
  }

  // xmax1D
  // Calculate the translation distance in 1D array
  protected int xmax1D(char[] temp)
  { int i, s, max, xmax, done;
    max = gd.bm_SymEnd-gd.bm_SymStart;
    if (temp[gd.bm_SymEnd] >= '1') return max;
    for (i = gd.bm_SymStart, s =0; i <= gd.bm_SymEnd; i++)
      s += temp[i] - 48;
    if (s == 0) return max;
    xmax = max; done = 0;
    // Scanning from the end leaves xmax on the first cell of the trailing '0' run, and the result
    // is the last active index. Example: "01100" with max=4 stops at xmax=3 and returns 2. Any
    // char other than '0' ends the run.
    for (i = max; i >= 0; i--)
    { if (done == 0 && temp[gd.bm_SymStart + i] == 48)  xmax = i;
      else done = 1;
    }
    return (xmax - 1);
  }

  protected int columnsum(char[] temp, int x)
  { int sum = 0, y, p;
    for (y =0; y < gd.bm_SymyDim; y++)
    { p = xytop(x, y);
      sum += temp[p] - 48;
    }
    return sum;
  }

  protected int rowsum(char[] temp, int y)
  { int sum = 0, x, p;
    for (x =0; x < gd.bm_SymxDim; x++)
    { p = xytop(x, y);
      sum += temp[p] - 48;
    }
    return sum;
  }

  //**************************************************
  // xmin2D()
  // Calcualte the translation distance to left bound of the symmetry block.
  public int xmin2D(char[] temp)
  { if (columnsum(temp, 0) > 0) return 0;
    int i, max, xmin, done, sum;
    sum = 0;
    for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
      sum += temp[i] - 48;
    if (sum == 0) return 0;
    max = gd.bm_SymEnd-gd.bm_SymStart; 
    xmin = 0; done = 0;
    // Same scheme as xmin1D, applied to column sums: returns the index of the first column that
    // has an active cell.
    for (i = 0; i < gd.bm_SymxDim; i++)
    { if (done == 0 && columnsum(temp, i) == 0)  xmin = i;
      else done = 1;
    }
    return (xmin + 1);
  }

  //*************************************
  // xmax2D()
  // calculates the right bound by translation.
  public int xmax2D(char[] temp)
  { int i, max, xmax, done, sum;
    if (columnsum(temp, gd.bm_SymxDim-1) > 0) return gd.bm_SymxDim-1;
    sum = 0;
    for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
      sum += temp[i] - 48;
    if (sum == 0) return gd.bm_SymxDim-1;
    max = gd.bm_SymxDim-1; 
    xmax = max; done = 0;
    // Returns the index of the last column with an active cell, or bm_SymxDim-1 when that column
    // is active or the block is empty.
    for (i = max; i >= 0; i--)
    { if (done == 0 && columnsum(temp, i) == 0)  xmax = i;
      else done = 1;
    }
    return (xmax - 1);
  }

  //**************************************************
  // ymin2D()
  // calculates the up bound by translation.
  public int ymin2D(char[] temp)
  { if (rowsum(temp, 0) > 0) return 0;
    int i, max, ymin, done, sum;
    sum = 0;
    for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
      sum += temp[i] - 48;
    if (sum == 0) return 0;
    max = gd.bm_SymEnd-gd.bm_SymStart; 
    ymin = 0; done = 0;
    // Returns the index of the first row that has an active cell.
    for (i = 0; i < gd.bm_SymyDim; i++)
    { if (done == 0 && rowsum(temp, i) == 0)  ymin = i;
      else done = 1;
    }
    return (ymin + 1);
  }

  //*************************************
  // ymax2D()
  // calculates the bottom bound by translation.
  public int ymax2D(char[] temp)
  { int i, max, ymax, done, sum;
    if (rowsum(temp, gd.bm_SymyDim-1) > 0) return gd.bm_SymyDim-1;
    sum = 0;
    for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
      sum += temp[i] - 48;
    if (sum == 0) return gd.bm_SymyDim-1;
    max = gd.bm_SymyDim-1; 
    ymax = max; done = 0;
    // Returns the index of the last row with an active cell.
    for (i = max; i >= 0; i--)
    { if (done == 0 && rowsum(temp, i) == 0)  ymax = i;
      else done = 1;
    }
    return (ymax - 1);
  }

  //*********************************************
  // xtranslation1D()
  // Cycle through the translations of the symmetry block in 1D
  protected int xtranslation1D(char[] position)
  { char[] temp, temp2;
    int maxlength = 65000;
    temp = new char[maxlength];
    temp2 = new char[maxlength];
    int xmin = xmin1D(position);
    int xmax = xmax1D(position);
    // Number of offsets at which the pattern fits. Example: bm_SymxDim=5, xmin=1, xmax=2 gives a
    // width of 2 and xdis=4, i.e. offsets 0..3.
    int xdis = (gd.bm_SymxDim-xmax) + xmin;
    int yvec, y;

    temp = new char[maxlength];
    temp2 = new char[maxlength];

    // Cells outside the block are copied into both buffers. Block cells are shifted left by xmin,
    // so the first active cell sits at bm_SymStart.
    for (y =0; y < gd.N; y++)
      { temp2[y] = temp[y] = '0';
	if (y < (gd.bm_SymStart)) temp[y] = temp2[y] = position[y];
 	else if (y > gd.bm_SymEnd) temp[y] = temp2[y] = position[y];
	else if (y >= (gd.bm_SymStart+xmin))
	  temp[y-xmin] = position[y];	
      }

    for (yvec = 0; yvec < xdis; yvec++)
      { // Cycle through one vector.
        for (y = gd.bm_SymStart; y <= gd.bm_SymEnd; y++) temp2[y] = '0';
        // The copied range holds exactly the pattern width, so the largest offset, xdis-1, still
        // ends at bm_SymEnd.
        for (y = gd.bm_SymStart; y <= (gd.bm_SymEnd-xdis+1); y++)
	  temp2[y+yvec] = temp[y];

        // The same temp2 buffer is cleared and refilled for the next offset.
        installCopy(temp2);
      }
    return 0;
  }

  //*********************************************
  // xtranslation2D()
  // x-axis translation for 2D arrays
  // Cycle through the symmetrical block on x-axis.
  protected int xtranslation2D(char[] position)
  { char[] temp, temp2;
    // The scratch buffers hold 65000 chars, so gd.N and every block index must stay below that.
    int maxlength = 65000;
    temp = new char[maxlength];
    temp2 = new char[maxlength];

    int xmin, xmax, x, y, newx, newp;
    int maxp = gd.N;
    int xdis;
 
    xmin = xmin2D(position);
    xmax = xmax2D(position);
    xdis = (gd.bm_SymxDim-xmax) + xmin;

    for (y =0; y < maxp; y++)
      { temp2[y] = temp[y] = '0';
	if (y < (gd.bm_SymStart)) temp[y] = temp2[y] = position[y];
 	else if (y > gd.bm_SymEnd) temp[y] = temp2[y] = position[y];
	else if (y >= (gd.bm_SymStart+xmin))
	  {
	    // newx holds the row here; only the column is shifted, by xmin.
	    x = ptox(y); newx = ptoy(y); x -= xmin;
	    newp = xytop(x, newx);
	    temp[newp] = position[y];
	  }	
      }

    for (x =0; x < xdis; x++)
      { // Cycle through one vector.
        for (y = gd.bm_SymStart; y <= gd.bm_SymEnd; y++) temp2[y] = '0';
        // Copies columns 0..bm_SymxDim-xdis (the pattern width) into column y+x for offset x.
        for (y =0; y <= gd.bm_SymxDim-xdis; y++)
	  { for (newx = 0; newx < gd.bm_SymyDim; newx++)
	    { newp = y + x;
	      temp2[xytop(newp, newx)] = temp[xytop(y, newx)];
	    }
	  }
        installCopy(temp2);
      }
    return 0;
  }

  //*********************************************
  // ytranslation2D()
  // y-axis translation for 2D arrays
  protected int ytranslation2D(char[] position)
  { char[] temp, temp2;
    int maxlength = 65000;
    temp = new char[maxlength];
    temp2 = new char[maxlength];

    int ymin, ymax, x, y, newy, newp;
    int maxp = gd.N;
    int ydis;
 
    ymin = ymin2D(position);
    ymax = ymax2D(position);
    ydis = (gd.bm_SymyDim-ymax) + ymin;

    for (y =0; y < maxp; y++)
      { temp2[y] = temp[y] = '0';
	if (y < (gd.bm_SymStart)) temp[y] = temp2[y] = position[y];
 	else if (y > gd.bm_SymEnd) temp[y] = temp2[y] = position[y];
	else if (y >= (gd.bm_SymStart+ymin*gd.bm_SymxDim))
	  {
	    // Rows above ymin are skipped by the index test above; each remaining cell moves up by
	    // ymin rows.
	    x = ptox(y); newy = ptoy(y); newy -= ymin;
	    newp = xytop(x, newy);
	    temp[newp] = position[y];
	  }	
      }

    for (y =0; y < ydis; y++)
      { // Cycle through one vector.
        for (newy = gd.bm_SymStart; newy <= gd.bm_SymEnd; newy++) temp2[newy] = '0';
        for (newy =0; newy <= gd.bm_SymyDim-ydis; newy++)
	  { for (x = 0; x < gd.bm_SymxDim; x++)
	    { newp = newy + y;
	      temp2[xytop(x, newp)] = temp[xytop(x, newy)];
	    }
	  }
        installCopy(temp2);
      }
    return 0;
  } // end of ytranslation2D()


  protected int xytranslation2D(char[] position)
  { char[] temp, temp2;
    int maxlength = 65000;
    temp = new char[maxlength];
    temp2 = new char[maxlength];

    int xmin, xmax, x, newx;
    int ymin, ymax, y, newy, newp;
    int maxp = gd.N;
    int xdis, ydis;
 
    xmin = xmin2D(position);
    xmax = xmax2D(position);
    xdis = (gd.bm_SymxDim-xmax) + xmin;
    ymin = ymin2D(position);
    ymax = ymax2D(position);
    ydis = (gd.bm_SymyDim-ymax) + ymin;

    for (y =0; y < maxp; y++)
      { temp2[y] = temp[y] = '0';
	if (y < (gd.bm_SymStart)) temp[y] = temp2[y] = position[y];
 	else if (y > gd.bm_SymEnd) temp[y] = temp2[y] = position[y];
	else if (y >= (gd.bm_SymStart+ymin*gd.bm_SymxDim) && ptox(y) >= xmin)
	  {
	    // Only cells at or beyond both the xmin column and the ymin row are moved, so the
	    // pattern's top-left corner lands at block coordinate (0,0).
	    x = ptox(y); newx = ptoy(y); x -= xmin; newx -= ymin;
	    newp = xytop(x, newx);
	    temp[newp] = position[y];
	  }	
      }

    // Produces xdis*ydis copies; for example, 3 horizontal and 2 vertical offsets give 6 installs.
    for (x =0; x < xdis; x++)
    for (y =0; y < ydis; y++)
      { // Cycle through one vector.
        for (newp = gd.bm_SymStart; newp <= gd.bm_SymEnd; newp++) temp2[newp] = '0';
        for (newx =0; newx <= gd.bm_SymxDim-xdis; newx++)
	for (newy =0; newy <= gd.bm_SymyDim-ydis; newy++)
	  { int xxx, yyy;
	    xxx = newx + x; yyy = newy + y;
	    temp2[xytop(xxx, yyy)] = temp[xytop(newx, newy)];
	  }
	installCopy(temp2);
	// Replaces the display text with a newline after each copy and once more after the last one.
	setText("\n");
      }
    setText("\n");
    return 0;
  } // end of xytranslation2D()

  // installs a translated copy with its count of active neurons
  protected void installCopy(char[] c)
  { int sum = 0;
    // Counts active cells over the whole array of gd.N cells, including those outside the block.
    for (int i = 0; i < gd.N; i++) if (c[i] >= '1') sum++;
    trn.InstallVector(sum, c);
  }

  public string getAppletInfo()
  {
    return "http://peldador.example: What are you doing?";
  }

  public string toString()
  {
    return "http://peldador.example: What are you doing?";
  }

  protected void appendText(string s)
  {
    gd.appendText(s);
  }
 
  /// <summary>
  /// Replaces the display text outright, whereas appendText delegates to gd.appendText.
  /// </summary>
  protected void setText(string s)
  { gd.display.Text = s;
  }

}

}
