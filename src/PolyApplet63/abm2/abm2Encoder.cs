/*
 * Front end that owns one encoder of each kind, all built on the same abm2Main, and forwards each
 * request to the matching one. Each bool-returning call then runs a.abm2c.init() and raises the
 * flag for the kind just encoded. The two string calls only pass back the encoder's result.
 */
namespace Peldador.PolyApplet63.abm2
{
    class abm2Encoder
    {
		abm2Main a;
		abm2EncoderDMLinear abm2DML;
		abm2EncoderDMLinearPoly abm2DMLP;
		abm2EncoderPreLinear abm2PreL;
        abm2EncoderPreLinearPoly abm2PreLP;
		abm2EncoderPreExp abm2PreE;
        abm2EncoderPreExpPoly abm2PreEP;
		
		public abm2Encoder(abm2Main a1) {
        a = a1;
		abm2DML = new abm2EncoderDMLinear(a);
		abm2DMLP = new abm2EncoderDMLinearPoly(a);
		abm2PreL = new abm2EncoderPreLinear(a);
        abm2PreLP = new abm2EncoderPreLinearPoly(a);
		abm2PreE = new abm2EncoderPreExp(a);
        abm2PreEP = new abm2EncoderPreExpPoly(a);

    }
	
	    /// <summary>
	    /// The flag is raised after a.abm2c.init() has run, whether or not encoding succeeded.
	    /// </summary>
	    internal bool decisionMakerAbmLinear(int bm_mode)
        {
            bool result = abm2DML.decisionMakerAbmLinear(bm_mode);
            a.abm2c.init();
            a.abm2c.decisionMakerAbmLinearFlag = true;
            return result;
        }
		

        internal bool predictorAbmLinear(int bm_mode)
        {
            bool result = abm2PreL.predictorAbmLinear(bm_mode);
            a.abm2c.init();
            a.abm2c.predictorAbmLinearFlag = true;
            return result;
        }
		internal bool predictorAbmExp(int bm_mode)
        {
            bool result = abm2PreE.predictorAbmExp(bm_mode);
            a.abm2c.init();
            a.abm2c.predictorAbmExpFlag = true;
            return result;
        }

        internal bool predictorEncodeBinaryLinearList_Neural(double[] max, double[] min, int bm_mode)
        {
            bool b = abm2PreL.predictorEncodeBinaryLinearList_Neural(max,min, bm_mode);
            a.abm2c.init();
            a.abm2c.predictorAbmLinearFlag = true;
            return b;
        }
public bool predictorEncodeBinaryExpList_Neural(double[] max, double[] min, int bm_mode)
{
 bool b = abm2PreE.predictorEncodeBinaryExpList_Neural(max,min, bm_mode);
 a.abm2c.init();
 a.abm2c.predictorAbmExpFlag = true;
 return b;
}
/// <summary>
/// Returns the encoded text without touching a.abm2c or its flags.
/// </summary>
public string predictorEncodeBinaryLinearString_Neural(double[] recoData, int mode, int trend, int Ncolumn)
{
return abm2PreL.predictorEncodeBinaryLinearString_Neural(recoData,mode, trend, Ncolumn);
}
   
public string predictorEncodeBinaryExpString_Neural(double[] recoData, int mode, int trend, int Ncolumn)
{
return abm2PreE.predictorEncodeBinaryExpString_Neural(recoData,mode, trend, Ncolumn);
}


	
	    /// <summary>
	    /// The poly calls always pass 1 as the mode.
	    /// </summary>
	    internal bool decisionMakerPolyLinear()
        {
            bool result = abm2DMLP.decisionMakerPolyLinear(1);
            a.abm2c.init();
            a.abm2c.decisionMakerPolyLinearFlag = true;
            return result;
        }
        internal bool predictorPolyLinear()
        {
            bool result = abm2PreLP.predictorPolyLinear(1);
            a.abm2c.init();
            a.abm2c.predictorPolyLinearFlag = true;
            return result;
        }
		
		
    }
}
