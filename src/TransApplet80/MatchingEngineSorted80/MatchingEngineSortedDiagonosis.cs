/*
 * Runs one diagnostic 1:1 comparison between two images, given as file paths or bitmaps, and
 * returns a match score or a negative code showing which input step failed. Paths are loaded as
 * bitmaps, and bitmaps are turned into signatures by the signature generator. The signatures are
 * then scored by the layer, whose text output also receives every caught exception and each
 * signature dump.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.SignatureGenerator80;

namespace Peldador.TransApplet80.MatchingEngineSorted80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;
	public class MatchingEngineSortedDiagonosis
	{
		private ImageSignature80 imgSig1,imgSig2;
		private SignatureGenerator sigGen;
		private MatchingEngineSortedLayer mr;

		public MatchingEngineSortedDiagonosis(SignatureGenerator sigGen1, MatchingEngineSortedLayer mr1)
		{
			mr = mr1;
			sigGen = sigGen1;
		}

		/// <summary>
		/// Codes: -1 or -2 when the first or second signature throws, -3 or -4 when that
		/// signature's status is zero or below. Both signatures are printed before the status
		/// checks run.
		/// </summary>
		public int runDiagonosis(Bitmap b1, Bitmap b2)
		{
			try
			{
				imgSig1 = sigGen.getSignature(b1);
				appendLine(imgSig1.toString());
			}
			catch(Exception e)
			{
				appendLine(e.ToString());
				return -1;
			}
			try
			{
				imgSig2 = sigGen.getSignature(b2);
				appendLine(imgSig2.toString());
			}
			catch(Exception e)
			{
				appendLine(e.ToString());
				return -2;
			}
			if(imgSig1.getStatus() <= 0)
				return -3;
			if(imgSig2.getStatus() <= 0)
				return -4;

			return runDiagonosis(imgSig1,imgSig2);
		}

		public int runDiagonosis(string s1, string s2)
		{
			Bitmap b1, b2;
			try
			{
				b1 = new Bitmap(s1);
			}
			catch(Exception e)
			{
				appendLine(e.ToString());
				return -1;
			}
			try
			{
				b2 = new Bitmap(s2);
			}
			catch(Exception e)
			{
				appendLine(e.ToString());
				return -2;
			}
			return runDiagonosis(b1,b2);
		}

		/// <summary>
		/// Any non-positive result from the layer collapses to 0, including its -1 failure code, so
		/// a failed diagnosis reads the same as a zero score. Positive scores are narrowed from
		/// long to int.
		/// </summary>
		private int runDiagonosis(ImageSignature80 i1, ImageSignature80 i2)
		{
			long score=0;
			score = mr.findMatch11_Diagnosis(imgSig1,imgSig2,1);
			if(score > 0) return (int)score;
			return 0;
		}

		private void appendText(string s)
		{
			mr.appendText(s);
		}
		private void appendLine(string s)
		{
			mr.appendText(s+"\n");
		}
	}
}
