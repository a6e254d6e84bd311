/*
 * Learns two NeuralFilter tables from a signature file and a file of matching pairs. For every
 * attribute, each pair adds its absolute and its relative difference, filed at the pair's mean
 * attribute 0. Signatures are found by image name through the sliding-window name match, and a
 * pair missing either signature is reported and skipped. setTables can install tables directly
 * instead of training.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;

namespace Peldador.TransApplet80.MatchingEngineTraining80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    // The NeuralFilter training of the matching engine: how far each attribute of two
    // images of one object may differ, absolutely (getAbmtga) and relatively
    // (getAbmtga1, |a-b|*200/(a+b)), learnt from a signature file and a pair file
    public class MatchingEngineTraining80
    {
        private RichTextBox display;
        private MessageWindow msg;
        /// <summary>
        /// Null until a training succeeds or setTables runs; isTrained checks only this table.
        /// </summary>
        private DataStructureNF abmtga;
        private DataStructureNF abmtga1;

        public MatchingEngineTraining80(RichTextBox display1)
        {
            display = display1;
            msg = new MessageWindow(display1);
        }

        public bool isTrained()
        {
            return abmtga != null;
        }

        // below 0 when not trained
        public int check()
        {
            return isTrained() ? 0 : -1;
        }

        public DataStructureNF getAbmtga()
        {
            return abmtga;
        }

        public DataStructureNF getAbmtga1()
        {
            return abmtga1;
        }

        // the tables of a filter that brings its own bounds
        internal void setTables(DataStructureNF a, DataStructureNF a1)
        {
            abmtga = a;
            abmtga1 = a1;
        }

        public bool train(string sigFile, string matchFile)
        {
            SignatureFile.SignatureFile signatures = new SignatureFile.SignatureFile(display);
            MatchingFile.MatchingFile pairs = new MatchingFile.MatchingFile(display);
            if (!signatures.getSWStart(sigFile))
            {
                msg.appendText("Cannot read the signature file, " + sigFile + "!\n");
                return false;
            }
            if (!pairs.getSWStart(matchFile))
                return false;
            ImageSignatureList y = signatures.getArray();
            abmBioLayerBioMatchRecordArray y1 = pairs.getArray();
            int M = y.getM();
            DataStructureNF d = new DataStructureNF(M), d1 = new DataStructureNF(M);
            int n = 0;
            for (int i = 0; i < y1.getN(); i++)
            {
                // Fields 1 and 2 of a pair record are the image names; each lookup rescans the
                // whole signature list.
                ImageSignature80 a = find(y, y1.get(i).get(1)), b = find(y, y1.get(i).get(2));
                if (a == null || b == null)
                {
                    msg.appendText("No signature for the pair " + y1.get(i).get(0) + "\n");
                    continue;
                }
                // For example, a0 = 400 and b0 = 500 give level 450; attribute values 30 and 50
                // give absolute 20 and relative 20·200/80 = 50. When both values are zero, the
                // relative difference is 0, which avoids dividing by zero.
                int level = (a.getSignatureAttributes(0) + b.getSignatureAttributes(0)) / 2;
                for (int k = 0; k < M; k++)
                {
                    int i1 = a.getSignatureAttributes(k), i2 = b.getSignatureAttributes(k);
                    d.add(k, level, Math.Abs(i1 - i2));
                    d1.add(k, level, i1 + i2 > 0 ? Math.Abs(i1 - i2) * 200 / (i1 + i2) : 0);
                }
                n++;
            }
            msg.appendText("NeuralFilter: " + n + " pairs learnt.\n");
            // With no pair learnt, the previous tables stay as they were.
            if (n == 0)
                return false;
            abmtga = d;
            abmtga1 = d1;
            return true;
        }

        private static ImageSignature80 find(ImageSignatureList y, string name)
        {
            // The first signature whose name matches wins; the scan moves the list's cursor.
            for (y.Reset(); !y.EndOfList(); y.Advance())
                if (abmBioLayerBioGetSliddingWindow.match(name, y.CurrentItem().getImageName()))
                    return y.CurrentItem();
            return null;
        }
    }
}
