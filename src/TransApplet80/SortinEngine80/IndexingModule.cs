/*
 * Reads a tab-separated signature file and builds an index of (key, row number) pairs sorted by
 * key, where the key is attribute 0 of each parsed row. The header holds the row count N, then a
 * field count from which seven non-signature fields are removed to get M. Each data row holds M
 * integers followed by path, name, ID, X, Y, W and H. The steps share one open StreamReader and
 * must run in order: open, read header, read all rows into sumArray and indexArray, sort both
 * arrays together, then close the reader and write the index file. Counts, status and messages go
 * to the owning layer.
 */
using System;
using System.IO;
using System.Text;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;


namespace Peldador.TransApplet80.SortinEngine80
{
	internal class IndexingModule
	{
        private IndexEngineLayer layer;
        public IndexingModule(IndexEngineLayer a1)
        {
            layer=a1;

        }
        public bool step1_openFile(string sFileName)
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
		StreamReader input;
		internal bool step2_readHeader(int loadCode)
		{
			if(loadCode==0)
				return step2_readHeader0();
			else
				return step2_readHeader1();
		}
		private  bool step2_readHeader0()
		{
            try{
                // Line one is the row count; line two is the total field count per row. Removing
                // the seven trailing fields means a header of 10 gives M = 3. A missing line makes
                // Trim throw, and the catch below reports it.
                layer.N=Int64.Parse(input.ReadLine().Trim());
                layer.M=Int32.Parse(input.ReadLine().Trim())-7;
                this.x=new Peldador.TransApplet80.ImageSignature80.ImageSignature80(layer.M);
                if(layer.N==0)
                    return true;

            }catch
            {
                layer.appendText("Error during read first two lines from file!\n");
                return false;
            }
			return true;
		}
		private  bool step2_readHeader1()
		{
            try{
                layer.N1=Int64.Parse(input.ReadLine().Trim());
                // Reads a second file's header into N1 and M1. An empty second file (N1 = 0) is
                // accepted before its signature count is compared with M.
                layer.M1=Int32.Parse(input.ReadLine().Trim())-7;
                if(layer.N1==0)
                    return true;
                if(layer.M!=layer.M1)
                {
                    layer.appendText("Second library file has different type of signatures!\n");
                    return false;
                }
            }catch
            {
                layer.appendText("Error during read first two lines from file!\n");
                return false;
            }
			return true;
		}
		private string currentLine="";
		public bool step3_readLine(StreamReader inputReader)
		{
			try{
				// At end of stream ReadLine returns null and Trim throws, and that is how a file
				// that runs short is detected.
				currentLine=inputReader.ReadLine().Trim();
			}catch
			{
                layer.appendText("Reading signature file: File does not have enough records\n");
				return false;
			}
			return true;
		}
		private Peldador.TransApplet80.ImageSignature80.ImageSignature80 x;
		/// <summary>
		/// Builds a fresh signature object in x for each row; step3_readArray reads the key from x
		/// right after this call.
		/// </summary>
		public bool step3_createIndexCell(string s)
		{
			x=null;
			x=new Peldador.TransApplet80.ImageSignature80.ImageSignature80(layer.M);
            try{
                string v;
                int start=0;
                int end;
                // Each pass takes the text up to the next tab and then cuts off that text and the
                // tab, so start stays 0. With M = 2 and a row "5\t9\tp\tn\t…", the loop reads 5
                // and 9, and the lines below read path p and name n. A missing tab makes IndexOf
                // return -1, and Substring throws.
                for(int i=0; i<layer.M; i++)
                {
                    end=s.IndexOf("\t");
                    v=s.Substring(start, end-start);
                    s=s.Substring(end+1);
                    int sig=int.Parse(v.Trim());
                    x.setSignature_Element_Index(sig, i);
                }
                end=s.IndexOf("\t");
                x.setImagePath(s.Substring(start, end-start));

                s=s.Substring(end+1);
                end=s.IndexOf("\t");
                x.setImageName(s.Substring(start, end-start));

                s=s.Substring(end+1);
                end=s.IndexOf("\t");
                x.setID(s.Substring(start, end-start));

                s=s.Substring(end+1);
                end=s.IndexOf("\t");
                x.setImageX(s.Substring(start, end-start));

                s=s.Substring(end+1);
                end=s.IndexOf("\t");
                x.setImageY(s.Substring(start, end-start));

                s=s.Substring(end+1);
                end=s.IndexOf("\t");
                x.setImageW(s.Substring(start, end-start));
                // H is whatever follows the last tab, so the row needs no trailing tab.
                x.setImageH(s.Substring(end+1));

            }catch{
                layer.appendText("Reading signature file: Records do not have enough fields!\n");
                // On a malformed row, attribute 0 is set to -10000 before the failure is returned.
                x.setSignature_Element_Index(-10000,0);
                return false;
            }
			return true;
		}
		private long[] sumArray;
		private long[] indexArray;
        private MergeSort2 m2;
		private bool step3_createArray()
		{
			sumArray=null;
			indexArray=null;

			// Arrays are sized from the header's N, so a file with more rows than N throws inside
			// the read loop and is reported through that loop's catch.
			sumArray=new long[layer.N];
			indexArray=new long[layer.N];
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
            // One "key\trow" line per entry with \n endings, for the message window;
            // toTextFileString builds the same lines with \r\n for the file.
            for(long p=0; p<sumArray.Length; p++)
                target.Append(""+sumArray[p]+"\t"+indexArray[p]+"\n");
            return (target.ToString());
		}
		private bool step3_InsertRow( long i, long theSum, long theIndex)
		{
            sumArray[i]=theSum;
            indexArray[i]=theIndex;
			return true;
		}
		internal bool step3_readArray()
		{
			//convert file to an array
		
			if(layer.N==0)
				return true;
			step3_createArray();
			long row=0;
			bool tmp=true;
			try{
				DateTime startTime = DateTime.Now;

				// Reads until the stream ends rather than for N rows, so the row count is checked
				// against the header after the loop.
				while(input.Peek()!=-1)
				{
					tmp=step3_readLine(input);
					if(!tmp)
						return false;
					tmp=step3_createIndexCell(this.currentLine);
					if(!tmp)
						return false;
					// The key is the row's attribute 0 and the value is its row number. For keys
					// 7, 3 and 5, sorting yields keys 3, 5, 7 with rows 1, 2, 0.
					tmp=step3_InsertRow(row, x.getSignatureAttributes(0), row);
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
			// Catches files with fewer rows than the header states; extra rows already failed
			// inside the loop.
			if(row!=layer.N)
			{
                layer.status=false;
                layer.appendText("Number of row in a file is not consistent with file header!\n");
				return false ;
			}

            layer.status=true;
			return tmp;
		}
		public  bool step4_sorting()
		{
			if(layer.N==0)
				return false;
			m2=null;
			// MergeSort2 keeps the same array references, so sumArray and indexArray are reordered
			// in place.
			m2=new MergeSort2(layer.N, sumArray, indexArray, layer.msg.display3);
			m2.sort();
			return true;

		}
		public bool step5_close()
		{
			try{
				input.Close();
			}catch{
				layer.appendText("File not closed properly\n");
				return false;
			}
			return true;
		}

		internal string toTextFileString()
		{
			if(layer.N==0)
				return "";
			if(this.sumArray==null)
				return "";
			if(this.indexArray==null)
				return "";
            StringBuilder target=new StringBuilder();
            for(long p=0; p<sumArray.Length; p++)
                target.Append(""+sumArray[p]+"\t"+indexArray[p]+"\r\n");
            return (target.ToString());
		}


        public string step5_getString()
        {
            string outputIndexString;

            try{
                // The index file repeats a header of N and then M + 7, which restores the original
                // field count, followed by the sorted pairs.
                outputIndexString=""+layer.N+"\r\n"+(layer.M+7)+"\r\n"+this.toTextFileString();

            }catch{
                layer.appendText("File not closed properly\n");
                outputIndexString="";
            }
            return outputIndexString;
        }

        public bool step5_indexFile()
        {
            try{
                
				if(layer.canPrint)
					layer.appendText("Index file : "+layer.outputIndexFileName+"\n");

				// status takes saveFile's result, but this method still returns true unless an
				// exception is thrown.
				layer.status=layer.h70.saveFile(layer.outputIndexFileName, this.step5_getString());
            }catch{
                layer.appendText("File not closed properly\n");
                return false;
            }

            return true;
        }
        public bool step5()
        {
            // The reader is closed before the index file is written, and the results of both calls
            // are ignored.
            this.step5_close();
            this.step5_indexFile();
            return true;
        }



	}}
