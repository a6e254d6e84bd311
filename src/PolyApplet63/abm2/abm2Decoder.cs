/*
 * Routes each decode request to one of six decoder objects that all share the same abm2Main
 * instance. Every entry point first checks a flag on a.abm2c for its kind: the linear
 * decision-maker entries share decisionMakerAbmLinearFlag, the linear predictor entries share
 * predictorAbmLinearFlag, and so on. When the flag is clear, the method writes "Please encode
 * first!" to the display and returns false or null without touching a decoder. Otherwise it
 * forwards bm_mode and pos. The second argument is 2 for the Int variants and 1 for the Real
 * variants and for both exponential ones.
 */
using System;
namespace Peldador.PolyApplet63.abm2
{
	internal class abm2Decoder
    {
        private abm2Main a;
        private abm2DecoderDMLinear abm2DML;
        private abm2DecoderDMLinearPoly abm2DMLP;
        private abm2DecoderPreLinear abm2PreL; 
 		private abm2DecoderPreLinearPoly abm2PreLP; 
 		private abm2DecoderPreExp abm2PreE;
 		private abm2DecoderPreExpPoly abm2PreEP;
 		/// <summary>
 		/// Creates all six decoders up front, each bound to the same a1, so every call below goes
 		/// to an already-built object.
 		/// </summary>
 		public abm2Decoder(abm2Main a1)
		{
			this.a = a1;
            abm2DML = new abm2DecoderDMLinear(a);
            abm2DMLP = new abm2DecoderDMLinearPoly(a);
            abm2PreL = new abm2DecoderPreLinear(a);
            abm2PreLP = new abm2DecoderPreLinearPoly(a);
            abm2PreE = new abm2DecoderPreExp(a);
            abm2PreEP = new abm2DecoderPreExpPoly(a);
		}
		internal bool decisionMakerAbmLinearInt(int bm_mode,int pos)
		{
			if (!a.abm2c.decisionMakerAbmLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}

			return this.abm2DML.DMStart(bm_mode, 2,pos);
		}
		/// <summary>
		/// Uses the same gate as decisionMakerAbmLinearInt, but forwards imageNames and the
		/// dictionary d to DMStart_keywords, again with 2 as the second argument.
		/// </summary>
		internal bool decisionMakerAbmLinearInt_Keywords(int bm_mode,int pos,String [] imageNames,System.Collections.Generic.Dictionary<string,int> d)
		{
			if (!a.abm2c.decisionMakerAbmLinearFlag)
			{
				this.a.appendText("Please encode first   !\n");
				return false;
			}

			return this.abm2DML.DMStart_keywords(bm_mode, 2,pos,imageNames,d);
		}
		internal bool decisionMakerAbmLinearReal(int bm_mode,int pos)
		{
			if (!a.abm2c.decisionMakerAbmLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}
			return this.abm2DML.DMStart(bm_mode, 1,pos);
		}
		internal bool predictorAbmLinearInt(int bm_mode,int pos)
		{
			if (!a.abm2c.predictorAbmLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}

			return this.abm2PreL.start(bm_mode, 2,pos);
		}
		internal bool predictorAbmLinearReal(int bm_mode,int pos)
		{
			if (!a.abm2c.predictorAbmLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}
			return this.abm2PreL.start(bm_mode, 1,pos);
		}
		/// <summary>
		/// Returns null rather than false when encoding has not been done, so callers of the MaxAvg
		/// variants must check for null. max0_avg1 is passed through unchanged.
		/// </summary>
		internal double[] predictorAbmLinearIntMaxAvg(int bm_mode,int pos,int max0_avg1)
		{
			if (!a.abm2c.predictorAbmLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return null;
			}

			return this.abm2PreL.startMaxAvg(bm_mode, 2,pos,max0_avg1);
		}
		internal double[] predictorAbmLinearRealMaxAvg(int bm_mode,int pos,int max0_avg1)
		{
			if (!a.abm2c.predictorAbmLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return null;
			}
			return this.abm2PreL.startMaxAvg(bm_mode, 1,pos,max0_avg1);
		}
		internal bool predictorAbmExp(int bm_mode,int pos)
		{
			if (!a.abm2c.predictorAbmExpFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}
			return this.abm2PreE.start(bm_mode, 1,pos);
		}
		internal double[] predictorAbmExpMaxAvg(int bm_mode,int pos,int max0_avg1)
		{
			if (!a.abm2c.predictorAbmExpFlag)
			{
				this.a.appendText("Please encode first!\n");
				return null;
			}
			return this.abm2PreE.startMaxAvg(bm_mode, 1,pos,max0_avg1);
		}
		/// <summary>
		/// The poly entry points take no arguments and always pass 0 for bm_mode and pos to their
		/// decoder.
		/// </summary>
		internal bool decisionMakerPolyLinearInt()
		{
			if (!a.abm2c.decisionMakerPolyLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}

			return this.abm2DMLP.DMStart(0, 2,0);
		}
		internal bool decisionMakerPolyLinearReal()
		{
			if (!a.abm2c.decisionMakerPolyLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}
			
			return this.abm2DMLP.DMStart(0, 1,0);
		}
 		internal bool predictorPolyLinearInt()
		{
			if (!a.abm2c.predictorPolyLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}

			return this.abm2PreLP.start(0, 2,0);
		}
		internal bool predictorPolyLinearReal()
		{
			if (!a.abm2c.predictorPolyLinearFlag)
			{
				this.a.appendText("Please encode first!\n");
				return false;
			}
			return this.abm2PreLP.start(0, 1,0);
		}
 	}
}
