/*
 * Splits each prediction mode into a training call and a separate prediction call on the owning
 * Predictor63. Train methods encode the data through y, train x and report "Neural traing ends!"
 * on success. Predict methods skip encoding and run x's recognition and then y's decoder. The
 * MaxAvg variants return the decoder's array instead of a flag and return null on failure. Every
 * method stops at the first failing step and writes a message to the display.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using System;

namespace Peldador.PolyApplet63.Predictor63
{
    /// <summary>
    /// Declared without an access modifier, so it is internal: only code in the same assembly, such
    /// as Predictor63, can construct it.
    /// </summary>
    class actionTrainPredict
    {
        #region fields

        /// <summary>
        /// Owner holding the x and y components that every step goes through; set once in the
        /// constructor.
        /// </summary>
        Predictor63 m;

        #endregion

        #region ctor

        public actionTrainPredict(Predictor63 a1)
        {
            m = a1;
        }

        #endregion

        #region methods


        /// <summary>
        /// Runs exactly the same steps as the LinearZeroReal train method; the integer and real
        /// variants differ only in the decoder their predict methods use.
        /// </summary>
        public bool predictorBinaryLinearZeroInt_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearZero();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            // Success is reported on the display as well as by the return value, whereas the
            // predict methods report only failures.
            appendText("Neural traing ends!\n");
            return true;
        }

        /// <summary>
        /// Does no encoding of its own, so recognition and decoding depend on the state of x and y
        /// left by earlier calls rather than on freshly encoded input.
        /// </summary>
        public bool predictorBinaryLinearZeroInt_predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearZeroInt();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// The same steps as the LinearPlusReal train method, since both use the plus encoder and
        /// x's training.
        /// </summary>
        public bool predictorBinaryLinearPlusInt_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearPlus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }

        public bool predictorBinaryLinearPlusInt_predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearPlusInt();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// max0_avg1 goes to the decoder unchanged and the decoder's array is returned as is, while
        /// null marks failure. If recognition fails, the display gets "Neural recognition fails!",
        /// the decoder is never called, and the caller receives null.
        /// </summary>
        public double[] predictorBinaryLinearPlusInt_predictMaxAvg(bool openFile, int max0_avg1)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return null; }

            double[] data = m.y.predictorDecodeBinaryLinearPlusIntMaxAvg(max0_avg1);
            // Null is the only failure the decoder can signal here; an empty array counts as
            // success and is returned to the caller.
            if (data == null) { appendText("Data decoding fails!\n"); return null; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return data;
        }

        public bool predictorBinaryLinearMinusInt_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearMinus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }

        /// <summary>
        /// Pairs with the minus train method only through x's state; nothing here checks that
        /// training ran, or that it used the minus encoder.
        /// </summary>
        public bool predictorBinaryLinearMinusInt_predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearMinusInt();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //OpenFile
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// Same flow as the plus variant but with the minus decoder; callers must check for null
        /// before reading the result.
        /// </summary>
        public double[] predictorBinaryLinearMinusInt_predictMaxAvg(bool openFile, int max0_avg1)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return null; }

            double[] data = m.y.predictorDecodeBinaryLinearMinusIntMaxAvg(max0_avg1);
            if (data == null) { appendText("Data decoding fails!\n"); return null; }

            //OpenFile
            if (openFile)
                m.y.openOutputFile();
            return data;
        }

        /// <summary>
        /// Both zero train methods encode with predictorEncodeBinaryLinearZero, so either one
        /// prepares x for either zero predict method.
        /// </summary>
        public bool predictorBinaryLinearZeroReal_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearZero();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }

        /// <summary>
        /// Chooses the real decoder. Nothing ties it to an earlier zero training, so a prior
        /// training in another mode is decoded here without any check.
        /// </summary>
        public bool predictorBinaryLinearZeroReal_Predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearZeroReal();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        public bool predictorBinaryLinearPlusReal_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearPlus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }

        public bool predictorBinaryLinearPlusReal_Predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearPlusReal();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// Real-valued counterpart of the integer plus MaxAvg method, with the same null-on-failure
        /// contract and pass-through of max0_avg1.
        /// </summary>
        public double[] predictorBinaryLinearPlusReal_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return null; }

            double[] data = m.y.predictorDecodeBinaryLinearPlusRealMaxAvg(max0_avg1);
            if (data == null) { appendText("Data decoding fails!\n"); return null; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return data;
        }

        /// <summary>
        /// The integer and real minus train methods both use the minus encoder and x's training, so
        /// their steps are identical.
        /// </summary>
        public bool predictorBinaryLinearMinusReal_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryLinearMinus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }

        public bool predictorBinaryLinearMinusReal_Predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryLinearMinusReal();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //OpenFile
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// Returns null if either recognition or decoding fails, and the decoder's array otherwise.
        /// </summary>
        public double[] predictorBinaryLinearMinusReal_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return null; }

            double[] data = m.y.predictorDecodeBinaryLinearMinusRealMaxAvg(max0_avg1);
            if (data == null) { appendText("Data decoding fails!\n"); return null; }

            //OpenFile
            if (openFile)
                m.y.openOutputFile();
            return data;
        }


        /// <summary>
        /// The exponential train methods follow the same encode-then-train pattern with the Exp
        /// encoders and have no integer or real split.
        /// </summary>
        public bool predictorBinaryExpZero_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryExpZero();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }
        /// <summary>
        /// Uses the exponential zero decoder; this mode has no MaxAvg variant.
        /// </summary>
        public bool predictorBinaryExpZero_Predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryExpZero();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return true;
        }
        public bool predictorBinaryExpPlus_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryExpPlus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }

        public bool predictorBinaryExpPlus_Predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryExpPlus();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        /// <summary>
        /// MaxAvg variants exist only for the plus and minus modes; the linear and exponential zero
        /// modes have none.
        /// </summary>
        public double[] predictorBinaryExpPlus_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return null; }

            double[] data = m.y.predictorDecodeBinaryExpPlusMaxAvg(max0_avg1);
            if (data == null) { appendText("Data decoding fails!\n"); return null; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return data;
        }

        /// <summary>
        /// Minus counterpart of the ExpPlus MaxAvg method, with the same null-on-failure contract.
        /// </summary>
        public double[] predictorBinaryExpMinus_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return null; }

            double[] data = m.y.predictorDecodeBinaryExpMinusMaxAvg(max0_avg1);
            if (data == null) { appendText("Data decoding fails!\n"); return null; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return data;
        }

        /// <summary>
        /// Encodes with the exponential minus encoder before training; if encoding fails, x's
        /// training is never run.
        /// </summary>
        public bool predictorBinaryExpMinus_train()
        {
            bool ok;
            ok = m.y.predictorEncodeBinaryExpMinus();
            if (!ok) { appendText("Data encoding fails!\n"); return false; }

            ok = m.x.distribution_train();
            if (!ok) { appendText("Neural traing fails!\n"); return false; }
            appendText("Neural traing ends!\n");
            return true;
        }

        /// <summary>
        /// Recognizes and then decodes with the exponential minus decoder. As with every predict
        /// method, the output file is opened only when openFile is true.
        /// </summary>
        public bool predictorBinaryExpMinus_Predict(bool openFile)
        {
            bool ok;
            ok = m.x.distribution_recognition();
            if (!ok) { appendText("Neural recognition fails!\n"); return false; }

            ok = m.y.predictorDecodeBinaryExpMinus();
            if (!ok) { appendText("Data decoding fails!\n"); return false; }

            //show into notepad
            if (openFile)
                m.y.openOutputFile();
            return true;
        }

        #endregion

        #region h80 display functions

        /// <summary>
        /// Relays messages to the owner's display helper; every failure message and the training
        /// success message pass through here.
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
