/*
 * Runs each prediction mode from start to finish on the owning Predictor63: encode through y,
 * compute through x, decode through y, then open the output file. The steps are chained, so each
 * runs only after the previous one reports success. The first failure writes a message to the
 * display and returns false. The methods differ only in which of y's encode and decode routines
 * they call.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using System;

namespace Peldador.PolyApplet63.Predictor63
{
    public class action
    {
        #region fields

        /// <summary>
        /// Owner whose public x and y fields supply every step; set once in the constructor.
        /// </summary>
        Predictor63 m;
        
        #endregion

        #region ctor
        
        public action (Predictor63 a1)
        {
	        m = a1;
        }
        
        #endregion

        #region methods

        /// <summary>
        /// Unlike the other modes, this one runs x's training and then recognition as two steps
        /// instead of the single distribution call. If training returns false, the display gets
        /// "Neural traing fails!", recognition and decoding never run, and false is returned.
        /// </summary>
        public bool predictorBinaryLinearPlusInt()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearPlus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false;}
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false;}

            ok = m.y.predictorDecodeBinaryLinearPlusInt();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }
        
        /// <summary>
        /// Uses the same encoder as the integer plus mode; only the decoder differs.
        /// </summary>
        public bool predictorBinaryLinearPlusReal()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearPlus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearPlusReal();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// Example of a failed encode: predictorEncodeBinaryLinearMinus returns false, the display
        /// receives "Data encoding fails!", distribution is never called, and false is returned.
        /// </summary>
        public bool predictorBinaryLinearMinusInt()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearMinus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearMinusInt();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }
        
        public bool predictorBinaryLinearMinusReal()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearMinus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearMinusReal();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }

        
        /// <summary>
        /// The zero modes pair predictorEncodeBinaryLinearZero with an integer or real decoder, in
        /// the same way as the plus and minus modes.
        /// </summary>
        public bool predictorBinaryLinearZeroInt()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearZero();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearZeroInt();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }
        
        public bool predictorBinaryLinearZeroReal()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearZero();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearZeroReal();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// The exponential modes have no integer and real split; each one has a single encoder and
        /// decoder.
        /// </summary>
        public bool predictorBinaryExpPlus()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryExpPlus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryExpPlus();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }
        
        public bool predictorBinaryExpMinus()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryExpMinus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryExpMinus();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }
        
        public bool predictorBinaryExpZero()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryExpZero();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }
            ok = m.x.distribution();
            if (!ok) { appendText("Neural computing fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryExpZero();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }
            //OpenFile
            m.y.openOutputFile();
            return true;
        }

        #endregion

        #region h80 display functions

        /// <summary>
        /// Relays messages to the owner, which passes them on to its display helper.
        /// </summary>
        internal void appendText(String s)
        {
            m.appendText(s);
        }
        internal void setText(String s)
        {
            m.setText(s);
        }

        #endregion

    }
}
