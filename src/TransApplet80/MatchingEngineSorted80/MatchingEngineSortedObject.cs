/*
 * Matches image signatures one-to-one, one-to-many and many-to-many, using state from the base
 * class such as out63, bound, abmtga and the writers abmf, abmf1 and abmf2. The one-to-many
 * methods take the library list from abmbiln.meLayer.imgLib and check the query against its first
 * item. They then prefilter each library item with compareRecord, score it with getScore, and add
 * every item at or above abmbiln's threshold to out63. The percent overload scans only the
 * positions chosen through abmbiln.meLayer.bSearchtable. match_NToM opens three output files, runs
 * a double loop over two libraries and closes the files.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;

namespace Peldador.TransApplet80.MatchingEngineSorted80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    public class MatchingEngineSortedObject : MatchingEngineSortedObjectLow
    {
        public MatchingEngineSortedObject(MatchingEngine abmbiln1)
			: base(abmbiln1)
        {
        }

        /// <summary>
        /// Runs the windowed scan and then forces a garbage collection. Any exception is logged,
        /// and the method returns false.
        /// </summary>
        public bool match_1ToN(ImageSignature80 sig, int percent)
        {
            try
            {
                bool flag;
                flag = neuralFilterMatch_1ToN(sig, percent);
                System.GC.Collect();
                return flag;
            }
            catch (Exception ex1234)
            {
                appendText(ex1234.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Scores the query against every library item. i_MatchError records the stage reached, so
        /// the catch can log that number with the exception. The method returns false on a missing
        /// signature, library or list, on a template mismatch or on an exception, and true
        /// otherwise, even when nothing matched.
        /// </summary>
        public bool neuralFilterMatch_1ToN(ImageSignature80 sig)
        {
            int i, i_Id;
            int i_Id_corr = 0;
            ImageSignature80 imgSigTmp;
            int i_MatchError = 0;
            ImageSignature80 abmsig;
            ImageSignatureList list1;
            bool flag;
            long numberOfMatches, iLib;
            int matchingScore;

            try
            {
                i_MatchError = 1;
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return false;
                }

                abmsig = sig;

                i_MatchError = 2;
                if (abmsig == null)
                {
                    appendText("Signature convertion fails! \n");
                    return false;
                }

                appendText("" + abmsig.getImagePath() + abmsig.getImageName() + "\n");

                i_MatchError = 3;
                if (abmbiln.meLayer.imgLib == null)
                {
                    appendText("No Image Library! \n");
                    return false;
                }

                i_MatchError = 4;
                list1 = abmbiln.meLayer.imgLib.getList();

                if (list1 == null)
                {
                    appendText("Image Library fails! \n");
                    return false;
                }

                if (canPrint)
                    appendText("2. Lib: " + list1.getN() + "\n");

                i_Id = 0;

                i_MatchError = 5;
                list1.Reset();
                // Only the first library item is passed to testTemplateVsLib. On a mismatch the
                // query, library and training lengths are logged.
                flag = testTemplateVsLib(abmsig, list1.CurrentItem());

                if (!flag)
                {
                    setText("Image Template MisMatch in 1: N Matching:\n");
                    appendText("1 Length: " + abmsig.getNumberOfAttributes() + "\n");
                    appendText("N Length: " + list1.getM() + "\n");
                    appendText("Training Length: " + bound_type.Length + "\n");
                    return false;
                }

                i_MatchError = 6;
                // Clears earlier results so that out63 holds only this query's matches.
                out63.clear();

                numberOfMatches = list1.getN();

                i_MatchError = 7;
                iLib = 0;
                list1.Reset();
                // In a do-while the body runs before the first EndOfList test.
                do
                {
                    imgSigTmp = list1.CurrentItem();
                    {
                        // getScore runs only for pairs that compareRecord accepts, and a score
                        // equal to the threshold counts as a match.
                        if (compareRecord(abmsig, imgSigTmp))
                        {
                            {
                                matchingScore = abmbiln.meLayer.abmbilnsc.getScore(abmsig, imgSigTmp, bound, abmtga);
                                if (matchingScore >= abmbiln.getThreshold())
                                {
                                    i_Id_corr++;

                                    // Signature type 1 also copies the ten keyword slots into the
                                    // result.
                                    if (abmbiln.getSignatureType() == 1)
                                        outputRecordWithKey(imgSigTmp, matchingScore);
                                    else
                                        outputRecordWithoutKey(imgSigTmp, matchingScore);

                                    appendText(imgSigTmp.getID() + " " + imgSigTmp.getImageName() + "\n" + matchingScore + "\n");
                                }
                            }
                        }
                    }
                    list1.Advance();
                    iLib++;
                } while (!list1.EndOfList());

                i_Id += i_Id_corr;

                appendText("Total Number of Matches = " + i_Id + "\n");
            }
            catch (Exception ex)
            {
                appendText("Error Position: " + i_MatchError + "\n" + ex.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same steps as the full scan but visits only the positions from
        /// xBinerySearchStart to xBinerySearchEnd.
        /// </summary>
        public bool neuralFilterMatch_1ToN(ImageSignature80 sig, int percent)
        {
            int i, i_Id;
            int i_Id_corr = 0;
            ImageSignature80 imgSigTmp;
            int i_MatchError = 0;
            ImageSignature80 abmsig;
            ImageSignatureList list1;
            bool flag;
            int matchingScore;
            long iLib;

            int xSum, xSumDeltaBioFilter, xSumDeltaNeuralFilter, xSumDelta;
            long xBinerySearchStartSum, xBinerySearchStartPercent, xBinerySearchStart, xBinerySearchEndSum, xBinerySearchEndPercent, xBinerySearchEnd;

            try
            {
                i_MatchError = 1;
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return false;
                }

                abmsig = sig;

                i_MatchError = 2;
                if (abmsig == null)
                {
                    appendText("Signature convertion fails! \n");
                    return false;
                }

                appendText("" + abmsig.getImagePath() + abmsig.getImageName() + "\n");

                i_MatchError = 3;
                if (abmbiln.meLayer.imgLib == null)
                {
                    appendText("No Image Library! \n");
                    return false;
                }

                i_MatchError = 4;
                list1 = abmbiln.meLayer.imgLib.getList();

                if (list1 == null)
                {
                    appendText("Image Library fails! \n");
                    return false;
                }

                if (canPrint)
                    appendText("2. Lib: " + list1.getN() + "\n");

                i_Id = 0;

                i_MatchError = 5;
                list1.Reset();
                flag = testTemplateVsLib(abmsig, list1.CurrentItem());

                if (!flag)
                {
                    setText("Image Template MisMatch in 1: N Matching:\n");
                    appendText("1 Length: " + abmsig.getNumberOfAttributes() + "\n");
                    appendText("N Length: " + list1.getM() + "\n");
                    appendText("Training Length: " + bound_type.Length + "\n");
                    return false;
                }

                i_MatchError = 6;
                out63.clear();

                list1.Reset();


                // The sum window is xSum ± xSumDelta, where xSumDelta is the larger of bound[0]
                // and abmtga.getYMax(0, xSum).
                xSum = abmsig.getSignatureAttributes(0);
                xSumDeltaBioFilter = bound[0];
                xSumDeltaNeuralFilter = abmtga.getYMax(0, xSum);

                xSumDelta = Math.Max(xSumDeltaBioFilter, xSumDeltaNeuralFilter);

                if (abmbiln.canPrint)
                {
                    appendText("xSum = " + xSum + "\n");
                    appendText("xSumDeltaBioFilter = " + xSumDeltaBioFilter + "\n");
                    appendText("xSumDeltaNeuralFilter = " + xSumDeltaNeuralFilter + "\n");
                    appendText("xSumDelta = " + xSumDelta + "\n");
                }

                // Taking the later start and the earlier end keeps the narrower limit on each
                // side. A sum window of 300..520 and a percent window of 350..459 give 350..459.
                // If the start ends up past the end, no item is scanned. The positions index
                // imgLib's list directly, so bSearchtable must describe that list in the same
                // order.
                xBinerySearchStartSum = abmbiln.meLayer.bSearchtable.getTheStart(xSum - xSumDelta); //Without Percentage
                xBinerySearchStartPercent = abmbiln.meLayer.bSearchtable.getTheStartXPercent(xSum, percent); //With Percentage
                xBinerySearchStart = Math.Max(xBinerySearchStartSum, xBinerySearchStartPercent);

                xBinerySearchEndSum = abmbiln.meLayer.bSearchtable.getTheEnd(xSum + xSumDelta); //Without Percentage
                xBinerySearchEndPercent = abmbiln.meLayer.bSearchtable.getTheEndXPercent(xSum, percent); //With Percentage
                xBinerySearchEnd = Math.Min(xBinerySearchEndSum, xBinerySearchEndPercent);

                if (abmbiln.canPrint)
                {
                    appendText("xBinerySearchStartSum = " + xBinerySearchStartSum + "\n");
                    appendText("xBinerySearchStartPercent = " + xBinerySearchStartPercent + "\n");
                    appendText("xBinerySearchStart = " + xBinerySearchStart + "\n");

                    appendText("xBinerySearchEndSum = " + xBinerySearchEndSum + "\n");
                    appendText("xBinerySearchEndPercent = " + xBinerySearchEndPercent + "\n");
                    appendText("xBinerySearchEnd = " + xBinerySearchEnd + "\n");
                }

                // Reset left the list at its first item, and AdvanceN moves it to the window
                // start. iLib is raised before the item is read, so the loop stops right after the
                // item at xBinerySearchEnd.
                iLib = xBinerySearchStart;
                list1.AdvanceN((int)xBinerySearchStart);

                while (!list1.EndOfList() && iLib <= xBinerySearchEnd)
                {
                    if (abmbiln.canPrint)
                    {
                        appendText("" + iLib + "\n");
                    }

                    iLib++;

                    imgSigTmp = list1.CurrentItem();
                    if (compareRecord(abmsig, imgSigTmp))
                    {
                        matchingScore = abmbiln.meLayer.abmbilnsc.getScore(abmsig, imgSigTmp, bound, abmtga);
                        if (matchingScore >= abmbiln.getThreshold())
                        {
                            i_Id_corr++;

                            if (abmbiln.getSignatureType() == 1)
                                outputRecordWithKey(imgSigTmp, matchingScore);
                            else
                                outputRecordWithoutKey(imgSigTmp, matchingScore);

                            appendText(imgSigTmp.getID() + " " + imgSigTmp.getImageName() + "\n" + matchingScore + "\n");
                        }
                    }
                    list1.Advance();
                }

                i_Id += i_Id_corr;

                appendText("Total Number of Matches = " + i_Id + "\n");
            }
            catch (Exception ex)
            {
                appendText("Error Position: " + i_MatchError + "\n" + ex.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The returned out63 holds one row if compareRecord accepted the pair, and none otherwise.
        /// </summary>
        public Results_1N match_1To1(ImageSignature80 sig, ImageSignature80 sig1)
        {
            match_1To1_long(sig, sig1);

            return out63;
        }

        /// <summary>
        /// Returns -1 for a null input or an exception. It returns 0 when compareRecord rejects the
        /// pair or the score is below the threshold, and the score otherwise.
        /// </summary>
        internal long match_1To1_long(ImageSignature80 sig, ImageSignature80 sig1)
        {
            ImageSignature80 abmsig1;
            long abmscore1 = 0;

            out63.clear();

            try
            {
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return -1L;
                }

                if (sig1 == null)
                {
                    appendText("No Signature! \n");
                    return -1L;
                }

                ImageSignature80 abmsig = sig;

                if (abmsig == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1L;
                }

                appendText("" + abmsig.getImagePath() + abmsig.getImageName() + "\n");

                //get ready to matching
                ImageSignature80 abmsig11 = abmsig;

                abmsig1 = sig1;

                if (compareRecord(abmsig11, abmsig1))
                {
                    abmscore1 = abmbiln.meLayer.abmbilnsc.getScore(abmsig11, abmsig1, bound, abmtga);

                    // A score below the threshold is set to 0, but the row is still added with
                    // that 0.
                    if (abmscore1 >= abmbiln.getThreshold())
                        appendText(abmsig1.getID() + " " + abmsig1.getImageName() + "\n" + abmscore1 + "\n");
                    else
                        abmscore1 = 0;

                    if (abmbiln.getSignatureType() == 1)
                        outputRecordWithKey(abmsig1, abmscore1);
                    else
                        outputRecordWithoutKey(abmsig1, abmscore1);
                }
            }
            catch (Exception ex)
            {
                appendText(ex.ToString() + "\n");
                return -1L;
            }
            return abmscore1;
        }

        /// <summary>
        /// Returns the compareRecord_Diagnosis result at iLevel, or -1 for a null input or an
        /// exception. It neither clears nor fills out63.
        /// </summary>
        public long match_1To1_Diagnosis(ImageSignature80 sig, ImageSignature80 sig1, int iLevel)
        {
            ImageSignature80 abmsig;

            long abmscore1 = 0;

            try
            {
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return -1L;
                }

                if (sig1 == null)
                {
                    appendText("No Signature! \n");
                    return -1L;
                }

                ImageSignature80 abmsig11 = sig;

                if (abmsig11 == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1L;
                }

                abmsig = sig1;

                if (abmsig == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1L;
                }

                //get ready to matching
                abmscore1 = compareRecord_Diagnosis(abmsig11, abmsig, iLevel);
            }
            catch (Exception ex)
            {
                appendText(ex.ToString() + "\n");
                return -1L;
            }
            return abmscore1;
        }

        /// <summary>
        /// Adds the path, name, ID, score and X, Y, W, H to out63, then keyword slots 0 to 9, each
        /// converted to a string.
        /// </summary>
        private void outputRecordWithKey(ImageSignature80 imgSigTmp, long matchingScore)
        {
            out63.addImagePath(imgSigTmp.getImagePath());
            out63.addImageName(imgSigTmp.getImageName());
            out63.addImageID(imgSigTmp.getID());
            out63.addScore("" + matchingScore);
            out63.addX("" + imgSigTmp.getImageX());
            out63.addY("" + imgSigTmp.getImageY());
            out63.addW("" + imgSigTmp.getImageW());
            out63.addH("" + imgSigTmp.getImageH());
            out63.addKey0("" + imgSigTmp.getKeyWords(0));
            out63.addKey1("" + imgSigTmp.getKeyWords(1));
            out63.addKey2("" + imgSigTmp.getKeyWords(2));
            out63.addKey3("" + imgSigTmp.getKeyWords(3));
            out63.addKey4("" + imgSigTmp.getKeyWords(4));
            out63.addKey5("" + imgSigTmp.getKeyWords(5));
            out63.addKey6("" + imgSigTmp.getKeyWords(6));
            out63.addKey7("" + imgSigTmp.getKeyWords(7));
            out63.addKey8("" + imgSigTmp.getKeyWords(8));
            out63.addKey9("" + imgSigTmp.getKeyWords(9));
        }

        /// <summary>
        /// Same as outputRecordWithKey but without the keyword slots.
        /// </summary>
        private void outputRecordWithoutKey(ImageSignature80 imgSigTmp, long matchingScore)
        {
            out63.addImagePath(imgSigTmp.getImagePath());
            out63.addImageName(imgSigTmp.getImageName());
            out63.addImageID(imgSigTmp.getID());
            out63.addScore("" + matchingScore);
            out63.addX("" + imgSigTmp.getImageX());
            out63.addY("" + imgSigTmp.getImageY());
            out63.addW("" + imgSigTmp.getImageW());
            out63.addH("" + imgSigTmp.getImageH());
        }

        /// <summary>
        /// Takes each field as a given value rather than reading it from a signature, and adds them
        /// in the same order as outputRecordWithKey.
        /// </summary>
        private void outputRecord(string matchingDir, string matchingFileName, string matchingID, long matchingScore,
                            string x, string y, string w, string h,
                                string k0, string k1, string k2, string k3, string k4,
                                string k5, string k6, string k7, string k8, string k9)
        {
            out63.addImagePath(matchingDir);
            out63.addImageName(matchingFileName);
            out63.addImageID(matchingID);
            out63.addScore("" + matchingScore);
            out63.addX("" + x);
            out63.addY("" + y);
            out63.addW("" + w);
            out63.addH("" + h);
            out63.addKey0("" + k0);
            out63.addKey1("" + k1);
            out63.addKey2("" + k2);
            out63.addKey3("" + k3);
            out63.addKey4("" + k4);
            out63.addKey5("" + k5);
            out63.addKey6("" + k6);
            out63.addKey7("" + k7);
            out63.addKey8("" + k8);
            out63.addKey9("" + k9);
        }

        /// <summary>
        /// Keyword-free form of the overload above.
        /// </summary>
        private void outputRecord(string matchingDir, string matchingFileName, string matchingID, long matchingScore,
                            string x, string y, string w, string h)
        {
            out63.addImagePath(matchingDir);
            out63.addImageName(matchingFileName);
            out63.addImageID(matchingID);
            out63.addScore("" + matchingScore);
            out63.addX("" + x);
            out63.addY("" + y);
            out63.addW("" + w);
            out63.addH("" + h);
        }

        public Results_1N getOutput()
        {
            return out63;
        }

        /// <summary>
        /// Writes the query-library against target-library results to fnb and two HTML siblings,
        /// and isVersion2007 picks the loop. close runs on every path once open has been tried,
        /// even after a partial open. The result is true only if open, the loop and close all
        /// succeed.
        /// </summary>
        public bool match_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string fnb)
        {
            setText("Neural Filter Matching:\n Query Set + Target Set...\n");

            sb = new StringBuilder();

            bool flag = open(fnb);
            if (!flag)
            {
                flag = close();
                return false;
            }

            if (isVersion2007)
                flag = Compare_doubleLoop_2007(a1_lib, a2_lib);
            else
                flag = Compare_doubleLoop(a1_lib, a2_lib);

            if (!flag)
            {
                flag = close();
                return false;
            }
            else
            {
                appendText(fnb + " generated!\n");
                flag = close();

                if (!flag)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Opens fnb through abmf, then cuts fnb at its last '.', or keeps it whole if there is
        /// none. It opens the .htm file with abmf1 and the .html file with abmf2 and writes opening
        /// tags to each. For example, results.txt gives results.htm and results.html. A failure
        /// returns false at once and leaves the earlier files open for close.
        /// </summary>
        private bool open(string fnb)
        {
            bool flag = abmf.open(fnb);
            if (!flag)
                return false;

            int i = fnb.LastIndexOf(".");
            if (i < 0)
                i = fnb.Length;
            string fnb1 = fnb.Substring(0, i) + ".htm";
            flag = abmf1.open(fnb1);

            if (!flag)
                return false;

            abmf1.print("<html>");
            abmf1.print("<body>");

            string fnb2 = fnb.Substring(0, i) + ".html";
            flag = abmf2.open(fnb2);

            if (!flag)
                return false;

            abmf2.print("<html>");
            abmf2.print("<body>");

            return true;
        }

        /// <summary>
        /// Single-file form: opens only abmf and adds HTML tags only when getNeuralOutputType() is
        /// 1.
        /// </summary>
        private bool open_old(string fnb)
        {
            bool flag = abmf.open(fnb);
            if (!flag)
                return false;

            if (abmbiln.getNeuralOutputType() == 1)
            {
                abmf.print("<html>");
                abmf.print("<body>");
            }

            return true;
        }

        /// <summary>
        /// Keeps each writer's close result in its own flag, so a failure on one writer does not
        /// skip the others. It returns true only if all three succeed.
        /// </summary>
        private bool close()
        {
            bool flag = abmf.outputClose();

            abmf1.print("</body>");
            abmf1.print("</html>");
            bool flag1 = abmf1.outputClose();

            abmf2.print("</body>");
            abmf2.print("</html>");
            bool flag2 = abmf2.outputClose();

            return flag && flag1 && flag2;
        }

        /// <summary>
        /// Closing partner of open_old, using the same getNeuralOutputType() test.
        /// </summary>
        private bool close_old()
        {
            if (abmbiln.getNeuralOutputType() == 1)
            {
                abmf.print("</body>");
                abmf.print("</html>");
            }
            return abmf.outputClose();
        }
    }
}
