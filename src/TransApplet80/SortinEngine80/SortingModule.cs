/*
 * Reads an index file of "key\trow" lines made by the indexing side and uses the row column to
 * write library items in that order. The first header line goes into the layer's N1, and the
 * second line is kept verbatim in line2 for the output header. The arrays are sized by the layer's
 * N, the library count, which the caller has already checked equals N1.
 */
using System;
using System.IO;
using System.Text;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;


namespace Peldador.TransApplet80.SortinEngine80
{
	internal class SortingModule
	{
        private SortingEngineLayer layer;
        private StreamReader input;
        private string line2;
        internal long[] sumArray;
        internal long[] indexArray;
        public SortingModule(SortingEngineLayer a1)
        {
            layer=a1;

        }
		internal bool step1_openFile(string sFileName)
		{
			if(!File.Exists(sFileName))
				return false;
			try{
				input=new StreamReader(sFileName);
			}catch{
				layer.appendText("Cannot Open File: "+sFileName+"\n");
				return false;
			}
			return true;
		}
        internal bool step2_readHeader()
        {
            try{
                layer.N1=Int64.Parse(input.ReadLine().Trim());
                // Kept as text and written unchanged as the second header line of the rearranged
                // library.
                line2=input.ReadLine().Trim();
            }catch
            {
                layer.appendText("Error during read first two lines from file!\n");
                return false;
            }
            return true;
        }
		private bool step3_createArray()
		{
			this.sumArray=null;
			this.indexArray=null;

			this.sumArray=new long[layer.N];
			this.indexArray=new long[layer.N];
			return true;
		}
		private string currentLine="";
		public bool step3_readLine(StreamReader inputReader)
		{
			try{
				currentLine=inputReader.ReadLine().Trim();
			}catch
			{
                layer.appendText("Reading signature file: File does not have enough records\n");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Splits a row at its first tab: the key comes before it and the row number after it, so
		/// "3\t1" gives theSum 3 and theIndex 1. With no tab, IndexOf returns -1 and Substring
		/// throws, which the catch below reports.
		/// </summary>
		public bool step3_createIndexCell(string s)
		{
            try{
                string v;
                int start=0;
                int end=s.IndexOf("\t");
                v=s.Substring(start, end-start);
                s=s.Substring(end+1);
                long sig0=long.Parse(v.Trim());
                theSum=sig0;

                sig0=long.Parse(s.Trim());
                theIndex=sig0;

            }catch{
                layer.appendText("Reading signature file: Records do not have enough fields!\n");
                return false;
            }
			return true;
		}
		/// <summary>
		/// Hold the most recently parsed row; step3_InsertRow's parameters share these names and
		/// are passed these values.
		/// </summary>
		long theSum;
		long theIndex;
		private bool step3_InsertRow( long i, long theSum, long theIndex)
		{
            sumArray[i]=theSum;
            indexArray[i]=theIndex;
			return true;
		}
		internal string toString()
		{
			if(layer.N==0)
				return "";
			if(this.sumArray==null)
				return "";
			if(this.indexArray==null)
				return "";
            StringBuilder target=new StringBuilder();
            for(long p=0; p<sumArray.Length; p++)
                target.Append(""+sumArray[p]+"\t"+indexArray[p]+"\n");
            return (target.ToString());
		}
		internal bool step3_readArray()
		{
			// An empty library (N = 0) succeeds here without allocating arrays.
			if(layer.N==0)
				return true;
			step3_createArray();
			long row=0;
			bool tmp=true;
			try{
				DateTime startTime = DateTime.Now;

				// Reads until the stream ends; a row beyond N throws on insert and is reported by
				// the catch below.
				while(input.Peek()!=-1)
				{
					tmp=step3_readLine(input);
					if(!tmp)
						return false;
					tmp=step3_createIndexCell(this.currentLine);
					if(!tmp)
						return false;
					tmp=step3_InsertRow(row, theSum, theIndex);
					if(!tmp)
						return false;
					row++;
				}
				TimeSpan ts = DateTime.Now - startTime;
				layer.appendText("Time span = "+ ts.ToString()+"\n");
			}catch{
                layer.status=false;
                layer.appendText("Reading signature file: File does not have enough records!\n");
				return false;
			}
			// Catches index files with fewer rows than the library has items.
			if(row!=layer.N)
			{
                layer.status=false;
                layer.appendText("Number of row in a file is not consistent with file header!\n");
				return false ;
			}

            layer.status=true;
			return tmp;
		}

        internal bool step4_rearrange()
        {
            //prepare the outputfile

            try{
                StreamWriter writer=new StreamWriter(layer.outputLibraryFileName);

                // The first output header line is the library's item count, N.
                writer.WriteLine(""+layer.N);
 
                writer.WriteLine(line2);

                for(long i=0; i<layer.N; i++)
                {
					// For each position i, the list is rewound and advanced indexArray[i] items,
					// so output row i is the library item at that original row. Row numbers 1, 2,
					// 0 write items 1, 2, 0. Each row walks the list again from its start.
					layer.lib.getList().Reset();
					layer.lib.getList().AdvanceN((int)this.indexArray[i]);
                    writer.WriteLine(layer.lib.getList().CurrentItem().toString());
                }
                writer.Close();

            }catch(Exception e)
            {
                layer.appendText(e.ToString()+"\n");
                return false;
            }
            return true;
        }
		public bool step5_close()
		{
			try{
				// Closes the index reader; the sorting layer calls this after the arrays are read
				// and before the rearrange step.
				input.Close();
			}catch{
				layer.appendText("File not closed properly\n");
				return false;
			}
			return true;
		}
	}
}
