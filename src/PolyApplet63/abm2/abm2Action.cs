/*
 * Exposes a flat set of entry points, each of which forwards one call to the object held in a and
 * fixes a mode argument where the name calls for one. Methods named Encode call a.abm2e and
 * methods named Decode call a.abm2d. The Plus, Minus and Zero variants differ only in passing
 * ABM2Finals.ABM_PLUS, ABM_MINUS or ABM_ZERO. Results come back unchanged, with three exceptions:
 * the two list methods return a list read from a after the call, and the set-current-record method
 * writes straight into a. The only state kept here is the reference a.
 */
using System;
using System.Collections.Generic;

namespace Peldador.PolyApplet63.abm2 {
    class abm2Action {
        /// <summary>
        /// Set once by the constructor and read by every method to reach abm2e, abm2d and other
        /// members, so it must not be null when any method runs.
        /// </summary>
        abm2Main a;

        public abm2Action(abm2Main a1) {
            a = a1;
        }

        //----------------------------------------------------------------
        // 1. Decision Maker
        //----------------------------------------------------------------

        public bool decisionMakerEncodeBinaryLinearPlus() {
            // The mode constant is the only thing that picks the variant inside
            // decisionMakerAbmLinear. The Minus and Zero wrappers below are identical apart from
            // this argument, so another mode needs only another wrapper of this shape.
            bool b = a.abm2e.decisionMakerAbmLinear(ABM2Finals.ABM_PLUS);
            return b;
        }

        public bool decisionMakerEncodeBinaryLinearMinus() {
            bool b = a.abm2e.decisionMakerAbmLinear(ABM2Finals.ABM_MINUS);
            return b;
        }

        public bool decisionMakerEncodeBinaryLinearZero() {
            bool b = a.abm2e.decisionMakerAbmLinear(ABM2Finals.ABM_ZERO);
            return b;
        }

        public bool decisionMakerEncodePolyLinear() {
            // The poly variant takes no mode argument, unlike the three binary wrappers above it.
            bool b = a.abm2e.decisionMakerPolyLinear();
            return b;
        }

        //----------------------------------------------------------------
        // 2. Predictor
        //----------------------------------------------------------------

        //--------------------------------- (1)  --------------------------------
        public bool predictorEncodeBinaryLinearPlus() {
            // Same forwarding pattern as the decision maker wrappers, but into predictorAbmLinear;
            // the returned bool is passed back untouched.
            bool b = a.abm2e.predictorAbmLinear(ABM2Finals.ABM_PLUS);
            return b;
        }

        public bool predictorEncodeBinaryLinearMinus() {
            bool b = a.abm2e.predictorAbmLinear(ABM2Finals.ABM_MINUS);
            return b;
        }

        public bool predictorEncodeBinaryLinearZero() {
            bool b = a.abm2e.predictorAbmLinear(ABM2Finals.ABM_ZERO);
            return b;
        }

        public string predictorEncodeBinaryLinearString_Neural(double[] recoData, int mode, int trend, int Ncolumn) {
            // All four arguments pass straight through, and the string from a.abm2e is handed back
            // as is, with no check for null or empty.
            string s = a.abm2e.predictorEncodeBinaryLinearString_Neural(recoData, mode, trend, Ncolumn);
            return s;
        }

        public bool predictorEncodePolyLinear() {
            bool b = a.abm2e.predictorPolyLinear();
            return b;
        }

        //--------------------------------- (2)  --------------------------------
        public bool predictorEncodeBinaryExpPlus() {
            // The Exp family mirrors the linear family above, calling predictorAbmExp with the
            // same three mode constants.
            bool b = a.abm2e.predictorAbmExp(ABM2Finals.ABM_PLUS);
            return b;
        }

        public bool predictorEncodeBinaryExpMinus() {
            bool b = a.abm2e.predictorAbmExp(ABM2Finals.ABM_MINUS);
            return b;
        }

        public bool predictorEncodeBinaryExpZero() {
            bool b = a.abm2e.predictorAbmExp(ABM2Finals.ABM_ZERO);
            return b;
        }

        public string predictorEncodeBinaryExpString_Neural(double[] recoData, int mode, int trend, int Ncolumn) {
            string s = a.abm2e.predictorEncodeBinaryExpString_Neural(recoData, mode, trend, Ncolumn);
            return s;
        }

        // ==================================================================================================
        //----------------------------------------------------------------
        // 1. Decision Maker
        //----------------------------------------------------------------

        public bool decisionMakerDecodeBinaryLinearPlusInt(int pos) {
            // Decode-side wrappers add pos, which reaches a.abm2d unchanged; the Int and Real
            // variants call separate methods there.
            bool b = a.abm2d.decisionMakerAbmLinearInt(ABM2Finals.ABM_PLUS, pos);
            return b;
        }

        public bool decisionMakerDecodeBinaryLinearPlusInt_Keywords(int pos, string[] imageNames, Dictionary<string, int> d) {
            // ABM_PLUS, pos, imageNames and d go straight through. The array and dictionary are
            // references, so any change the callee makes to them is visible to the caller.
            bool b = a.abm2d.decisionMakerAbmLinearInt_Keywords(ABM2Finals.ABM_PLUS, pos, imageNames, d);
            return b;
        }

        public bool decisionMakerDecodeBinaryLinearPlusReal(int pos) {
            bool b = a.abm2d.decisionMakerAbmLinearReal(ABM2Finals.ABM_PLUS, pos);
            return b;
        }

        public bool decisionMakerDecodeBinaryLinearMinusInt(int pos) {
            bool b = a.abm2d.decisionMakerAbmLinearInt(ABM2Finals.ABM_MINUS, pos);
            return b;
        }

        public bool decisionMakerDecodeBinaryLinearMinusReal(int pos) {
            bool b = a.abm2d.decisionMakerAbmLinearReal(ABM2Finals.ABM_MINUS, pos);
            return b;
        }

        public bool decisionMakerDecodeBinaryLinearZeroInt(int pos) {
            bool b = a.abm2d.decisionMakerAbmLinearInt(ABM2Finals.ABM_ZERO, pos);
            return b;
        }

        public bool decisionMakerDecodeBinaryLinearZeroReal(int pos) {
            bool b = a.abm2d.decisionMakerAbmLinearReal(ABM2Finals.ABM_ZERO, pos);
            return b;
        }

        public bool decisionMakerDecodePolyLinearInt() {
            bool b = a.abm2d.decisionMakerPolyLinearInt();
            return b;
        }

        public bool decisionMakerDecodePolyLinearReal() {
            bool b = a.abm2d.decisionMakerPolyLinearReal();
            return b;
        }

        //----------------------------------------------------------------
        // 2. Predictor
        //----------------------------------------------------------------

        //--------------------------------- (1)  --------------------------------
        public bool predictorDecodeBinaryLinearPlusInt(int pos) {
            // Predictor decode wrappers follow the same shape as the decision maker ones, choosing
            // between predictorAbmLinearInt and predictorAbmLinearReal by name.
            bool b = a.abm2d.predictorAbmLinearInt(ABM2Finals.ABM_PLUS, pos);
            return b;
        }

        public bool predictorDecodeBinaryLinearMinusInt(int pos) {
            bool b = a.abm2d.predictorAbmLinearInt(ABM2Finals.ABM_MINUS, pos);
            return b;
        }

        public bool predictorDecodeBinaryLinearZeroInt(int pos) {
            bool b = a.abm2d.predictorAbmLinearInt(ABM2Finals.ABM_ZERO, pos);
            return b;
        }

        public double[] predictorDecodeBinaryLinearPlusIntMaxAvg(int pos, int max0_avg1) {
            double[] arrayOut;
            // max0_avg1 goes through unchanged, and the array comes back by reference, not copied;
            // a null result is passed on as is.
            arrayOut = a.abm2d.predictorAbmLinearIntMaxAvg(ABM2Finals.ABM_PLUS, pos, max0_avg1);
            return arrayOut;
        }

        public double[] predictorDecodeBinaryLinearMinusIntMaxAvg(int pos, int max0_avg1) {
            double[] arrayOut;
            arrayOut = a.abm2d.predictorAbmLinearIntMaxAvg(ABM2Finals.ABM_MINUS, pos, max0_avg1);
            return arrayOut;
        }

        public bool predictorDecodeBinaryLinearPlusReal(int pos) {
            bool b = a.abm2d.predictorAbmLinearReal(ABM2Finals.ABM_PLUS, pos);
            return b;
        }

        public bool predictorDecodeBinaryLinearMinusReal(int pos) {
            bool b = a.abm2d.predictorAbmLinearReal(ABM2Finals.ABM_MINUS, pos);
            return b;
        }

        public bool predictorDecodeBinaryLinearZeroReal(int pos) {
            bool b = a.abm2d.predictorAbmLinearReal(ABM2Finals.ABM_ZERO, pos);
            return b;
        }

        public double[] predictorDecodeBinaryLinearPlusRealMaxAvg(int pos, int max0_avg1) {
            double[] arrayOut;
            arrayOut = a.abm2d.predictorAbmLinearRealMaxAvg(ABM2Finals.ABM_PLUS, pos, max0_avg1);
            return arrayOut;
        }

        public double[] predictorDecodeBinaryLinearMinusRealMaxAvg(int pos, int max0_avg1) {
            double[] arrayOut;
            arrayOut = a.abm2d.predictorAbmLinearRealMaxAvg(ABM2Finals.ABM_MINUS, pos, max0_avg1);
            return arrayOut;
        }

        public bool predictorDecodePolyLinearReal() {
            bool b = a.abm2d.predictorPolyLinearReal();
            return b;
        }

        public bool predictorDecodePolyLinearInt() {
            bool b = a.abm2d.predictorPolyLinearInt();
            return b;
        }

        //--------------------------------- (2)  --------------------------------
        public bool predictorDecodeBinaryExpPlus(int pos) {
            // The Exp decode wrappers take pos like the linear ones but have no Int or Real split.
            bool b = a.abm2d.predictorAbmExp(ABM2Finals.ABM_PLUS, pos);
            return b;
        }

        public bool predictorDecodeBinaryExpMinus(int pos) {
            bool b = a.abm2d.predictorAbmExp(ABM2Finals.ABM_MINUS, pos);
            return b;
        }

        public bool predictorDecodeBinaryExpZero(int pos) {
            bool b = a.abm2d.predictorAbmExp(ABM2Finals.ABM_ZERO, pos);
            return b;
        }

        public double[] predictorDecodeBinaryExpPlusMaxAvg(int pos, int max0_avg1) {
            double[] arrayOut;
            arrayOut = a.abm2d.predictorAbmExpMaxAvg(ABM2Finals.ABM_PLUS, pos, max0_avg1);
            return arrayOut;
        }

        public double[] predictorDecodeBinaryExpMinusMaxAvg(int pos, int max0_avg1) {
            double[] arrayOut;
            arrayOut = a.abm2d.predictorAbmExpMaxAvg(ABM2Finals.ABM_MINUS, pos, max0_avg1);
            return arrayOut;
        }

        public bool predictorDecodeBinaryExpSetCurrentRecord(double[] currentRecord) {

            // Stores the caller's array reference, not a copy, so later changes the caller makes
            // to currentRecord are seen through a.bm_arrayLastExp. The method cannot fail and
            // always returns true.
            a.bm_arrayLastExp = currentRecord;
            return true;
        }


        // =============================================================================
        public List<String> predictorEncodeBinaryLinearList_Neural(double[] max, double[] min, int bm_mode) {
            // The bool from the a.abm2e call is ignored. What comes back is
            // a.abmRecognitionTextList_neural as it stands after the call, so the caller shares
            // that list object with a rather than getting a copy.
            bool b = a.abm2e.predictorEncodeBinaryLinearList_Neural(max, min, bm_mode);
            return a.abmRecognitionTextList_neural;
        }

        public List<String> predictorEncodeBinaryExpList_Neural(double[] max, double[] min, int bm_mode) {
            // Same as the linear list method: the result of predictorEncodeBinaryExpList_Neural is
            // discarded and the shared list in a is returned.
            bool b = a.abm2e.predictorEncodeBinaryExpList_Neural(max, min, bm_mode);
            return a.abmRecognitionTextList_neural;
        }
    }
}
