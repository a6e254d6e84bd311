/*
 * Holds the settings of the bundled example problems. Each preset method overwrites the four line
 * starts, the symmetry block start, end and dimensions, symmetryIndex and the training and
 * recognition file names, while outputFileName keeps its initial value. -1 marks an unused
 * setting, and the presets without a block use symmetryIndex 0. A caller picks one preset and then
 * reads the public fields; no method depends on another having run.
 */
namespace Peldador.PolyApplet63
{
	public class abmExample
	{
		/// <summary>
		/// Ends in a backslash, so preset file names are appended directly; it is fixed at
		/// construction, so later presets still use that directory.
		/// </summary>
		string startDir = System.IO.Directory.GetCurrentDirectory() + "\\";

		public int line2Start = -1;
		public int line3Start = -1;
		public int line4Start = -1;
		public int line5Start = -1;
		/// <summary>
		/// In every preset that sets a block, symmtryEnd - symmtryStart + 1 equals symmtrXDim times
		/// symmtryYDim, or symmtrXDim alone when symmtryYDim is -1.
		/// </summary>
		public int symmtryStart = -1;
		public int symmtryEnd = -1;
		public int symmtrXDim = -1;
		public int symmtryYDim = -1;

		public int symmetryIndex;
		public string trainFileName = System.IO.Directory.GetCurrentDirectory() + "\\example1a.txt";
		public string recognitionFileName = System.IO.Directory.GetCurrentDirectory() + "\\example1b.txt";
		public string outputFileName = System.IO.Directory.GetCurrentDirectory() + "\\example1c.txt";

		/// <summary>
		/// The shifter presets space the line starts 15 apart and grow the block by 15 per step:
		/// shifter1 covers 3..32 (30 neurons), shifter4 covers 12..86 (75).
		/// </summary>
		public void shifter1()
		{
			line2Start = 3;
			line3Start = 18;
			line4Start = -1;
			line5Start = -1;
			symmtryStart = 3;
			symmtryEnd = 32;
			symmtrXDim = 30;
			symmtryYDim = -1;
			symmetryIndex = 1;
			trainFileName = this.startDir + "shifter1a.txt";
			recognitionFileName = this.startDir + "shifter1b.txt";
		}

		public void shifter2()
		{
			line2Start = 6;
			line3Start = 21;
			line4Start = 36;
			line5Start = -1;
			symmtryStart = 6;
			symmtryEnd = 50;
			symmtrXDim = 45;
			symmtryYDim = -1;
			symmetryIndex = 1;
			trainFileName = this.startDir + "shifter2a.txt";
			recognitionFileName = this.startDir + "shifter2b.txt";
		}
		public void shifter3()
		{
			line2Start = 9;
			line3Start = 24;
			line4Start = 39;
			line5Start = 54;
			symmtryStart = 9;
			symmtryEnd = 68;
			symmtrXDim = 60;
			symmtryYDim = -1;
			symmetryIndex = 1;
			trainFileName = this.startDir + "shifter3a.txt";
			recognitionFileName = this.startDir + "shifter3b.txt";
		}

		public void shifter4()
		{
			line2Start = 12;
			line3Start = 27;
			line4Start = 42;
			line5Start = 57;
			symmtryStart = 12;
			symmtryEnd = 86;
			symmtrXDim = 75;
			symmtryYDim = -1;
			symmetryIndex = 1;
			trainFileName = this.startDir + "shifter4a.txt";
			recognitionFileName = this.startDir + "shifter4b.txt";
		}

		/// <summary>
		/// The block runs from line2Start up to line5Start - 1, so 40..159 holds 120 neurons.
		/// </summary>
		public void segmentCounter()
		{
			line2Start = 40;
			line3Start = 80;
			line4Start = 120;
			line5Start = 160;
			symmtryStart = 40;
			symmtryEnd = 159;
			symmtrXDim = 120;
			symmtryYDim = -1;
			symmetryIndex = 2;
			trainFileName = this.startDir + "segment1a.txt";
			recognitionFileName = this.startDir + "segment1b.txt";
		}

		/// <summary>
		/// In the OCR presets the line starts step by symmtrXDim (5, 8, 19 or 32), and the block
		/// holds X times Y neurons, here 11..45, which is 35 = 5 x 7.
		/// </summary>
		public void ocr5x7()
		{
			line2Start = 11;
			line3Start = 16;
			line4Start = 21;
			line5Start = 26;
			symmtryStart = 11;
			symmtryEnd = 45;
			symmtrXDim = 5;
			symmtryYDim = 7;
			symmetryIndex = 3;
			trainFileName = this.startDir + "ocr5x7a.txt";
			recognitionFileName = this.startDir + "ocr5x7b.txt";
		}

		public void ocr8x8()
		{
			line2Start = 8;
			line3Start = 16;
			line4Start = 24;
			line5Start = 32;
			symmtryStart = 0;
			symmtryEnd = 63;
			symmtrXDim = 8;
			symmtryYDim = 8;
			symmetryIndex = 3;
			trainFileName = this.startDir + "ocr8x8a.txt";
			recognitionFileName = this.startDir + "ocr8x8b.txt";
		}

		/// <summary>
		/// Here the block begins at 1026, past all line starts, and spans 361 = 19 x 19 neurons up
		/// to 1386.
		/// </summary>
		public void ocr19x19()
		{
			line2Start = 19;
			line3Start = 38;
			line4Start = 57;
			line5Start = 76;
			symmtryStart = 1026;
			symmtryEnd = 1386;
			symmtrXDim = 19;
			symmtryYDim = 19;
			symmetryIndex = 3;
			trainFileName = this.startDir + "ocr19x19a.txt";
			recognitionFileName = this.startDir + "ocr19x19b.txt";
		}

		public void ocr32x32()
		{
			line2Start = 32;
			line3Start = 64;
			line4Start = 96;
			line5Start = 128;
			symmtryStart = 128;
			symmtryEnd = 1151;
			symmtrXDim = 32;
			symmtryYDim = 32;
			symmetryIndex = 3;
			trainFileName = this.startDir + "ocr32x32a.txt";
			recognitionFileName = this.startDir + "ocr32x32b.txt";
		}

		/// <summary>
		/// The three 2D presets share a 40 x 40 block from 40 to 1639 (1600 neurons) and differ
		/// only in symmetryIndex (4, 5 or 6) and file names.
		/// </summary>
		public void scaling2D()
		{
			line2Start = 40;
			line3Start = 80;
			line4Start = 120;
			line5Start = 160;
			symmtryStart = 40;
			symmtryEnd = 1639;
			symmtrXDim = 40;
			symmtryYDim = 40;
			symmetryIndex = 4;
			trainFileName = this.startDir + "scaling2Da.txt";
			recognitionFileName = this.startDir + "scaling2Db.txt";
		}

		public void rotation2D()
		{
			line2Start = 40;
			line3Start = 80;
			line4Start = 120;
			line5Start = 160;
			symmtryStart = 40;
			symmtryEnd = 1639;
			symmtrXDim = 40;
			symmtryYDim = 40;
			symmetryIndex = 5;
			trainFileName = this.startDir + "rotation2Da.txt";
			recognitionFileName = this.startDir + "rotation2Db.txt";
		}

		public void rotationScaling2D()
		{
			line2Start = 40;
			line3Start = 80;
			line4Start = 120;
			line5Start = 160;
			symmtryStart = 40;
			symmtryEnd = 1639;
			symmtrXDim = 40;
			symmtryYDim = 40;
			symmetryIndex = 6;
			trainFileName = this.startDir + "rs2Da.txt";
			recognitionFileName = this.startDir + "rs2Db.txt";
		}

		/// <summary>
		/// This and the last three presets set no block or line starts.
		/// </summary>
		public void nursery()
		{
			line2Start = -1;
			line3Start = -1;
			line4Start = -1;
			line5Start = -1;
			symmtryStart = -1;
			symmtryEnd = -1;
			symmtrXDim = -1;
			symmtryYDim = -1;
			symmetryIndex = 0;
			trainFileName = this.startDir + "nursery1a.txt";
			recognitionFileName = this.startDir + "nursery1b.txt";
		}

		public void cancer()
		{
			line2Start = -1;
			line3Start = -1;
			line4Start = -1;
			line5Start = -1;
			symmtryStart = -1;
			symmtryEnd = -1;
			symmtrXDim = -1;
			symmtryYDim = -1;
			symmetryIndex = 0;
			trainFileName = this.startDir + "cancer1a.txt";
			recognitionFileName = this.startDir + "cancer1b.txt";
		}

		public void math1()
		{
			line2Start = -1;
			line3Start = -1;
			line4Start = -1;
			line5Start = -1;
			symmtryStart = -1;
			symmtryEnd = -1;
			symmtrXDim = -1;
			symmtryYDim = -1;
			symmetryIndex = 0;
			trainFileName = this.startDir + "mathex1a.txt";
			recognitionFileName = this.startDir + "mathex1b.txt";
		}

		public void math2()
		{
			line2Start = -1;
			line3Start = -1;
			line4Start = -1;
			line5Start = -1;
			symmtryStart = -1;
			symmtryEnd = -1;
			symmtrXDim = -1;
			symmtryYDim = -1;
			symmetryIndex = 0;
			trainFileName = this.startDir + "mathex2a.txt";
			recognitionFileName = this.startDir + "mathex2b.txt";
		}


	}
}
