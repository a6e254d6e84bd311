/*
 * Scores how well two character vectors match. simpleContribution sums scaled element differences
 * directly. The signatureContribution overloads first turn both vectors into image signatures with
 * sigGen, then ask a second-layer filter for a 1:1 match and parse score 0 of the result as a
 * long. The three-argument overload calls the unsupervised filter directly; the four-argument one
 * picks the unsupervised, bio or neural filter by mCode through the match11_ helpers, which check
 * their inputs and turn exceptions into a logged message and a null result. Nothing in this class
 * assigns sigGen or the filter fields, so other code must set them before scoring.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Peldador.TransApplet80.BioFilter80;

using Peldador.TransApplet80.NeuralFilter80;

namespace Peldador.PolyApplet80
{
    public class SignatureWeightTwoLayer
    {
        internal Helper80 h80;
        /// <summary>
        /// Must be non-null before signatureContribution runs; otherwise both overloads write a
        /// message and return 0.
        /// </summary>
        internal NNSignatureGenerator80 sigGen;
        internal UnsupervisedFilter nnusFilter;

        internal BioFilter nnbioFilter;

        internal NeuralFilter nnneuralFilter;

        Results_1N nnResults;
        ImageSignature80 imgSigA, imgSigB;

        System.Windows.Forms.RichTextBox richTextBox1 = new System.Windows.Forms.RichTextBox();
        bool canPrint;

        public SignatureWeightTwoLayer(Helper80 h80a)
        {
            this.h80 = h80a;
        }
        /// <summary>
        /// Returns the negated sum, over the first NElement positions, of |A[i] - B[i]| / 10 using
        /// integer division on character codes. Equal vectors give 0, and larger differences give
        /// more negative results. Example: '0' against '9' differs by 9 and adds 0, while 'a' (97)
        /// against '0' (48) differs by 49 and adds 4. Both arrays need at least NElement elements.
        /// </summary>
        internal long simpleContribution(char[] A, char[] B, int NElement, long BWeight)
        {
            int n = 0;
            for (int i = 0; i < NElement; ++i)
            {
                n = n + (Math.Abs(A[i] - B[i]) / 10);
            }
            if (canPrint)
            {
                appendText("" + n + "\n");
            }
            return -n;
        }


        /// <summary>
        /// Three-argument form. It always calls nnusFilter without a null check, so a missing
        /// unsupervised filter throws NullReferenceException, and exceptions from findMatch11 or
        /// long.Parse are not caught here. It returns 0 when sigGen, A or B is null, when NElement
        /// exceeds A.Length, or when the result status is false.
        /// </summary>
        public long signatureContribution(char[] A, char[] B, int NElement)
        {
            if (sigGen == null)
            {
                appendText("No Signature Dilter assigned!\n");
                return 0;
            }
            if (A == null)
            {
                appendText("Unspecified Error!\n");
                return 0;
            }
            if (B == null)
            {
                appendText("Unspecified Error!\n");
                return 0;
            }
            // Only A's length is checked. B must also hold at least NElement characters, or the
            // copy loop below throws IndexOutOfRangeException.
            if (NElement > A.Length)
            {
                appendText("Unspecified Error!\n");
                return 0;
            }

            int n, pOnes, i;
            int[] A0 = new int[A.Length];
            int[] B0 = new int[B.Length];
            // Copies each character code into an int array and counts the positions whose
            // character sorts above '0'. For A = "0110" and NElement 4, n is 2. Positions at or
            // beyond NElement stay 0 in A0. The count is handed to getSignature along with the
            // array.
            n = 0;
            for (i = 0; i < NElement; ++i)
            {
                A0[i] = A[i];
                if (A[i] > '0') ++n;
            }
            pOnes = 0;
            for (i = 0; i < NElement; ++i)
            {
                B0[i] = B[i];
                if (B[i] > '0') ++pOnes;
            }
            imgSigA = null;
            imgSigB = null;
            imgSigA = sigGen.getSignature(A0, NElement, n);
            imgSigB = sigGen.getSignature(B0, NElement, pOnes);
            if (canPrint)
                appendText("" + imgSigA.toString() + "\n");
            if (canPrint)
                appendText("" + imgSigB.toString() + "\n");
            {
                nnResults = nnusFilter.findMatch11(imgSigA,
                        imgSigB);

                if (canPrint && nnResults.getStatus())
                    appendText("" + long.Parse(nnResults.getScore(0)) + "\n\n");
                if (nnResults.getStatus())
                {
                    return long.Parse(nnResults.getScore(0));

                }
                else
                {
                    return 0;
                }
            }

        }

        public long signatureContribution(char[] A, char[] B, int NElement, int mCode)
        {
            if (sigGen == null)
            {
                appendText("No Signature Filter assigned!\n");
                return 0;
            }
            if (A == null)
            {
                appendText("Unspecified Error!\n");
                return 0;
            }
            if (B == null)
            {
                appendText("Unspecified Error!\n");
                return 0;
            }
            if (NElement > A.Length)
            {
                appendText("Unspecified Error!\n");
                return 0;
            }

            int n, pOnes, i;
            int[] A0 = new int[A.Length];
            int[] B0 = new int[B.Length];
            n = 0;
            for (i = 0; i < NElement; ++i)
            {
                A0[i] = A[i];
                if (A[i] > '0') ++n;
            }
            pOnes = 0;
            for (i = 0; i < NElement; ++i)
            {
                B0[i] = B[i];
                if (B[i] > '0') ++pOnes;
            }
            imgSigA = null;
            imgSigB = null;
            imgSigA = sigGen.getSignature(A0, NElement, n);
            imgSigB = sigGen.getSignature(B0, NElement, pOnes);
            if (canPrint)
                appendText("" + imgSigA.toString() + "\n");
            if (canPrint)
                appendText("" + imgSigB.toString() + "\n");

            // mCode 1 selects the unsupervised filter, 2 the bio filter and 3 the neural filter.
            // Any other value, including 0, falls back to the unsupervised filter.
            if (mCode == 1) nnResults = match11_US(imgSigA, imgSigB);
            else if (mCode == 2) nnResults = match11_Bio(imgSigA, imgSigB);
            else if (mCode == 3) nnResults = match11_NF(imgSigA, imgSigB);
            else nnResults = match11_US(imgSigA, imgSigB);

            // The helpers return null for a missing signature, a missing filter or a thrown
            // exception, and each of these ends here as a 0 score.
            if (nnResults == null)
            {
                appendText("1:1 Matching fails!\n");
                return (0);
            }
            if (canPrint && nnResults.getStatus())
                appendText("" + long.Parse(nnResults.getScore(0)) + "\n\n");
            if (nnResults.getStatus())
            {
                return long.Parse(nnResults.getScore(0));
            }
            else
            {
                return 0;
            }
        }
        private Results_1N match11_US(ImageSignature80 imgSigA, ImageSignature80 imgSigB)
        {
            // A status of zero or below from getSignature counts as no signature. Both signatures
            // are checked before the filter, so the filter is not called with a failed one.
            if (imgSigA.getStatus() <= 0)
            {
                appendText("No First Signature! \n");
                return null;
            }
            if (imgSigB.getStatus() <= 0)
            {
                appendText("No Second Signature! \n");
                return null;
            }
            if (nnusFilter == null)
            {
                appendText("Two layer Archetecture: Layer 2 has No Unsupervised Filter! \n");
                return null;
            }
           
            // Any exception from the filter is written out in full and turned into null, which
            // signatureContribution reports as a failed match with a 0 score.
            try
            {
                
                return nnusFilter.findMatch11(imgSigA, imgSigB);
                
            }
            catch (Exception e1)
            {
                appendText("UnsupervisedFilter2 1:1 Matching fails:\n" + e1.ToString() + "\n");
                return null;
            }
        }


        /// <summary>
        /// Same signature checks and exception handling as match11_US, applied to nnbioFilter.
        /// </summary>
        private Results_1N match11_Bio(ImageSignature80 imgSigA, ImageSignature80 imgSigB)
        {
            if (imgSigA.getStatus() <= 0)
            {
                appendText("No First Signature! \n");
                return null;
            }
            if (imgSigB.getStatus() <= 0)
            {
                appendText("No Second Signature! \n");
                return null;
            }
            if (nnbioFilter == null)
            {
                appendText("Two layer Archetecture: Layer 2 has No BioFilter! \n");
                return null;
            }
           
            try
            {
                
                return nnbioFilter.findMatch11(imgSigA, imgSigB);
            }
            catch (Exception e1)
            {
                appendText("BioFilter2 1:1 Matching fails:\n" + e1.ToString() + "\n");
                return null;
            }


        }


        /// <summary>
        /// Same signature checks and exception handling as match11_US, applied to nnneuralFilter.
        /// </summary>
        private Results_1N match11_NF(ImageSignature80 imgSigA, ImageSignature80 imgSigB)
        {
            if (imgSigA.getStatus() <= 0)
            {
                appendText("No First Signature! \n");
                return null;
            }
            if (imgSigB.getStatus() <= 0)
            {
                appendText("No Second Signature! \n");
                return null;
            }
            if (nnneuralFilter == null)
            {
                appendText("Two layer Archetecture: Layer 2 has No Neural Filter! \n");
                return null;
            }
            
            try
            {
                
                return nnneuralFilter.findMatch11(imgSigA, imgSigB);
            }
            catch (Exception e1)
            {
                appendText("NeuralFilter2 1:1 Matching fails:\n" + e1.ToString() + "\n");
                return null;
            }


        }

        /// <summary>
        /// Every message from this class goes through here to the Helper80 passed to the
        /// constructor, so a null helper makes any message throw NullReferenceException.
        /// </summary>
        internal void appendText(string s)
        {
            h80.appendText(s);
        }
        internal void setText(string s)
        {
            h80.setText(s);
        }

    }
}
