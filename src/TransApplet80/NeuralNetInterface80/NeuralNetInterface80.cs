/*
 * Turns a reduced image, an int array of cell values, into the digit vector a PolyApplet80 takes,
 * then routes it by a numeric mode to training, retraining, segment-limited training or matching.
 * The segment for modes 3 and 4 comes from the layer data on a.nnLayer, scaled from that data's
 * coordinate range to the W x H grid. Matching is gated by a one-shot flag that
 * setBioFilterresults must raise before each mode-6 call. The match result is written back into
 * the layer's current fields, and the remaining methods pass settings straight through to the
 * PolyApplet80.
 */
using System;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.NeuralNet80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.UnsupervisedFilter80;

namespace Peldador.TransApplet80.NeuralNetInterface80
{
    /// <summary>
    /// The net of NeuralNet80: a PolyApplet80 fed with the reduced image
    /// (digits 0..9, W x H). entryPoint 1 trains, 2 retrains, 3 and 4 train and
    /// retrain on the set segment only, 6 matches (fCode 0 the net, 1-3 through
    /// the second layer's filters) and hands the score and the segment, on the
    /// neuron grid, to the layer's current* fields.
    /// </summary>
    public class NeuralNetInterface80 : I_NeuralNetInterface80
    {
        private NeuralNet80.NeuralNet80 a;
        private Peldador.PolyApplet80.PolyApplet80 abm;
        public abmNeuralLayerAbmHelperSeg abmHelperSeg;
        internal NeuralNetInterface80 myLayer;
        private bool bioFilterResults;

        public NeuralNetInterface80(NeuralNet80.NeuralNet80 a1)
        {
            a = a1;
            myLayer = this;
            abm = new Peldador.PolyApplet80.PolyApplet80(a.display);
            abmHelperSeg = new abmNeuralLayerAbmHelperSeg(abm);
            // the layer's settings start equal to these, so it never sends them
            abmHelperSeg.setSymmetryT();
            abm.setSensitivity(NeuralNetData.PD_SENSITIVITY_DEFAULT);
            abm.setInternalThreshold(NeuralNetData.PD_INTERNAL_WEIGHT_CUT_DEFAULT);
            abm.setImageType(NeuralNetData.IMG_HUMAN_CONTOUR);
        }

        // the checks of the first layer passed: the next match may run
        internal void setBioFilterresults(bool b)
        {
            bioFilterResults = b;
        }

        public long entryPoint(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w, int fCode)
        {
            // Values below 0 become '0' and values above 9 become '9' before the cells turn into
            // digits.
            char[] c = PolyAppletTrain80.polyAppletTrain80.digits(Imgarray);
            if (whichfile == 1) return abm.train(c) ? 1 : 0;
            if (whichfile == 2) return abm.retrain(c) ? 1 : 0;
            // Modes 3 and 4 clear the cells outside the segment in c itself before training, so
            // the net is given only the segment's cells.
            if (whichfile == 3 || whichfile == 4)
            {
                segment(c, new_h, new_w);
                return (whichfile == 3 ? abm.train(c) : abm.retrain(c)) ? 1 : 0;
            }
            // Any other mode, 5 included, does nothing and returns 0.
            if (whichfile != 6) return 0;

            long score = 0;
            // The flag is read and then cleared: without a fresh setBioFilterresults(true) before
            // it, a match is skipped and scores 0.
            Results_1N r = bioFilterResults ? abm.match11(c, fCode) : null;
            bioFilterResults = false;
            NeuralNetLayer l = a.nnLayer;
            // When there is no result, the position fields keep their earlier values, while
            // currentScore is still reset to "0".
            if (r != null && r.getNumberOfMatches() > 0)
            {
                // long.Parse throws if the first row's score is not an integer string.
                score = long.Parse(r.getScore(0));
                l.currentX = r.getX(0);
                l.currentY = r.getY(0);
                l.currentW = r.getW(0);
                l.currentH = r.getH(0);
                l.currentR = r.getR(0);
            }
            l.currentScore = "" + score;
            return score;
        }

        // the segment of the image scaled to the neurons; the cells outside it are cleared
        private void segment(char[] c, int h, int w)
        {
            abmNeuralLayerAbmData d = a.nnLayer.abmnlabmdata;
            // Integer scaling truncates: with d.xw 200, d.x00 50, d.x11 100 and w 100, x0 =
            // 50*100/200 = 25 and x1 = min(99, 150*100/200) = 75. Only the far edges are clamped
            // to the grid, and a zero d.xw or d.yh throws DivideByZeroException.
            int x0 = d.x00 * w / d.xw, y0 = d.y00 * h / d.yh;
            int x1 = Math.Min(w - 1, (d.x00 + d.x11) * w / d.xw), y1 = Math.Min(h - 1, (d.y00 + d.y11) * h / d.yh);
            int first = -1;
            // Cells are scanned row by row, so first is the column of the first active cell in the
            // topmost active row of the box, not necessarily its leftmost column.
            for (int i = 0; i < w * h; i++)
            {
                int x = i % w, y = i / w;
                if (x < x0 || x > x1 || y < y0 || y > y1) c[i] = '0';
                else if (first < 0 && c[i] >= '1') first = x;
            }
            // The offset is measured from x0, and it is 0 when the box holds no active cell.
            abm.setTranSmallSegment(x0, y0, x1, y1, first < 0 ? 0 : first - x0);
        }

        /// <summary>
        /// From here on, each member forwards to the PolyApplet80 unchanged.
        /// </summary>
        public int getNeuronW() { return abm.getNeuronW(); }
        public int getNeuronH() { return abm.getNeuronH(); }
        public int getRepresentation() { return abm.getRepresentation(); }
        public void setRepresentation(int x) { abm.setRepresentation(x); }
        public bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension) { return abm.setSymDimension(symStart, symEnd, xDimension, yDimension); }
        public int getTranslationType() { return abm.getTranslationType(); }
        public int getScalingType() { return abm.getScalingType(); }
        public int getRotationType() { return abm.getRotationType(); }
        public int getBlurring() { return abm.getBlurring(); }
        public int getSensitivity() { return abm.getSensitivity(); }
        public int getInternalThreshold() { return abm.getInternalThreshold(); }
        public int getSegmentSize() { return abm.getSegmentSize(); }
        public int getImageType() { return abm.getImageType(); }
        public void setBlurringType(int x) { abm.setBlurringType(x); }
        public int getBlurringType() { return abm.getBlurringType(); }
        public void setBlurring2(int x) { abm.setBlurring2(x); }
        public int getBlurring2() { return abm.getBlurring2(); }
        public void setBlurring2Type(int x) { abm.setBlurring2Type(x); }
        public int getBlurring2Type() { return abm.getBlurring2Type(); }
        public bool setSignatureFilter2(Peldador.PolyApplet80.NNSignatureGenerator80 sig80_2) { return abm.setSignatureFilter2(sig80_2); }
        public bool setUnsupervisedFilter2(UnsupervisedFilter uf80_2) { return abm.setUnsupervisedFilter2(uf80_2); }
        public bool setBioFilter2(BioFilter bf80_2) { return abm.setBioFilter2(bf80_2); }
        public bool setNeuralFilter2(NeuralFilter nf80_2) { return abm.setNeuralFilter2(nf80_2); }
    }
}
