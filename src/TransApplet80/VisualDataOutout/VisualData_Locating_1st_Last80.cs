/*
 * Locates where a first and a last key frame sit, given cluster ranges and per-position weights
 * that the caller fills in. The key numbers are parsed from file names, and their inclusive
 * difference is the expected distance. process() then pairs every first cluster with every last
 * cluster in pass1, keeps the pairs BasicRecords accepts in pass2, and in pass3 uses
 * DecisionModule peaks to find a first-key location whose gap to a last-key peak comes within
 * threshold of that distance. Results accumulate in four parallel lists, and Helper80 receives a
 * text trace of each decision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Peldador.TransApplet80.VisualDataOutout
{
    using Peldador.TransApplet80.Helper80;

    public class VisualData_Locating_1st_Last : I_VisualData_Locating_1st_Last
    {
        /// <summary>
        /// arrayWeight_1st is indexed by position minus int_1st_Min, and arrayWeight_last by
        /// position minus int_last_Min, as buildPass3_Decision passes them to DecisionModule.
        /// </summary>
        public int[] arrayWeight_1st;
        public int[] arrayWeight_last;
        private DecisionModule decisionModule = new DecisionModule();
        /// <summary>
        /// A measured gap is accepted only when |gap - distance| &lt; 10. Example: with distance
        /// 100, a gap of 91 passes and a gap of 90 fails.
        /// </summary>
        private int threshold = 10;

        /// <summary>
        /// These four lists stay parallel: entry k of each describes the same result.
        /// addToFinalResults appends to all four together.
        /// </summary>
        public List<int> finalResults = new List<int>();// for each cluster
        public List<int> finalResultScores = new List<int>();// for each cluster
        public List<int> finalDuration = new List<int>();// for each cluster
        public List<string> finalReelNumber = new List<string>();// for each cluster

        /// <summary>
        /// Cluster i of the first key spans List_1st_Min[i]..List_1st_Max[i] inclusive, and the
        /// last-key lists work the same way. checkList requires each Min/Max pair of lists to be
        /// non-empty and of equal count.
        /// </summary>
        public List<int> List_1st_Min = null;
        public List<int> List_1st_Max = null;
        public List<int> List_last_Min = null;
        public List<int> List_last_Max = null;
        /// <summary>
        /// int_1st_Min is the position that index 0 of arrayWeight_1st and arrayReelNumber_1st
        /// stands for. int_last_Min plays that role for arrayWeight_last.
        /// </summary>
        public int int_1st_Min = -1;
        public int int_1st_Max = 1;
        public int int_last_Min = -1;
        public int int_last_Max = -1;
        /// <summary>
        /// These values are reported as the single result when pass2 holds no accepted pairs.
        /// </summary>
        public int int_bestMatch_1st = -1;
        public int int_bestMatchScore_1st = -1;
        public string[] arrayReelNumber_1st = null;


        /// <summary>
        /// A value of -1 means the key is unset or its file name could not be parsed.
        /// </summary>
        public int key_1st = -1;
        public int key_last = -1;
        public int distance_1st_To_last = -1;

        internal List<BasicRecords> pass1 = new List<BasicRecords>();
        internal List<BasicRecords> pass2 = new List<BasicRecords>();
        /// <summary>
        /// The back-reference is set here, so every DecisionModule of this object points to its
        /// owner.
        /// </summary>
        public VisualData_Locating_1st_Last()
        {
            decisionModule.owner = this;
        }
        /// <summary>
        /// Results are cleared first, so a run that fails early leaves them empty. If no pair
        /// passes pass2, pass3 still adds one fallback entry and returns false, so process returns
        /// false while finalResults holds that entry. The order matters: keys, then lists, then
        /// pass1, pass2 and pass3, each step depending on the one before.
        /// </summary>
        public bool process(Helper80 h80)
        {
            finalResults.Clear();
            finalResultScores.Clear();
            finalDuration.Clear();
            finalReelNumber.Clear();
            // A negative value means a key is missing or the first key exceeds the last.
            int distance = getDistance_1st_to_last();

            bool success;

            if (distance < 0) return false;



            if (!checkList()) return false;

            // Both passes only append, so they are cleared here before rebuilding.
            pass1.Clear();
            success = buildPass1_AllPossibleMatches(distance);
            if (!success) return false;

            pass2.Clear();
            success = buildPass2_CheckMatches();
            if (!success) return false;

            success = buildPass3_Decision(h80);
            if (!success) return false;
            return true;
        }
        /// <summary>
        /// The reel number is read at location - int_1st_Min, so location must lie inside the range
        /// that arrayReelNumber_1st covers, or indexing throws.
        /// </summary>
        private void addToFinalResults(int location, int score, int duration)
        {
            finalResults.Add(location);
            finalResultScores.Add(score);
            finalDuration.Add(duration);
            string s = arrayReelNumber_1st[location - int_1st_Min];
            finalReelNumber.Add(s);
            
        }
        /// <summary>
        /// For each accepted pair, tries peak combinations in a fixed order, named as (first, last)
        /// with 1 = single, 2 = pair, 3 = triple peak: (1,1), (2,1), (1,2), (2,2), (3,1), (3,2),
        /// (1,3), (2,3), (3,3). The first combination within threshold is recorded. If none passes,
        /// the (3,3) first-key location is recorded as a default, so each pair adds exactly one
        /// result. The stored duration is always the expected distance, not the measured gap.
        /// </summary>
        public bool buildPass3_Decision(Helper80 h80)
        {
            int distance = getDistance_1st_to_last();
            // A missing or empty pass2 yields the best-match fallback and returns false.
            if (pass2 == null)
            {
                addToFinalResults(int_bestMatch_1st, int_bestMatchScore_1st, distance);
                return false;
            }
            if (pass2.Count == 0)
            {
                addToFinalResults(int_bestMatch_1st, int_bestMatchScore_1st, distance);
                return false;
            }

            for (int i = 0; i < pass2.Count; i++)
            {
                // Both sub-arrays must be rebuilt before any getLocation or getScore call, because
                // those read whatever the latest build stored.
                decisionModule.buildSubArray_1st(pass2[i], int_1st_Min, arrayWeight_1st);
                decisionModule.buildSubArray_last(pass2[i], int_last_Min, arrayWeight_last);
                

                int candiate_maxLocation_1st = decisionModule.getLocation_1st_singleMax(pass2[i]);
                int candiate_maxScore_1st = decisionModule.getScore_1st_singleMax(pass2[i]);
                int candiate_maxLocation_last = decisionModule.getLocation_last_singleMax(pass2[i]);

                h80.appendLine("Start , end  " + candiate_maxLocation_1st + "\t" + candiate_maxLocation_last);
                // Example: a first peak at 120 and a last peak at 215 with expected distance 100
                // give a gap of 95 and a diff of -5; since |-5| < 10, the pair is accepted.
                int candidateDistance = candiate_maxLocation_last - candiate_maxLocation_1st;
                int diff = candidateDistance - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance + "\t" +
                        diff);
                if (Math.Abs(diff) < threshold)
                {
                    h80.appendLine("OK");
                    addToFinalResults(candiate_maxLocation_1st, candiate_maxScore_1st, distance);
                    continue;
                }
                h80.appendLine("Reject");


                int candiate_maxLocation_1st_2 = decisionModule.getLocation_1st_DoubleMax(pass2[i]);
                int candiate_maxScore_1st_2 = decisionModule.getScore_1st_DoubleMax(pass2[i]);
                h80.appendLine("Start , end  " + candiate_maxLocation_1st_2 + "\t" + candiate_maxLocation_last);
                int candidateDistance_2 = candiate_maxLocation_last - candiate_maxLocation_1st_2;
                int diff_2 = candidateDistance_2 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_2 + "\t" +
                        diff_2);
                if (Math.Abs(diff_2) < threshold)
                {
                    addToFinalResults(candiate_maxLocation_1st_2, candiate_maxScore_1st_2, distance);
                    h80.appendLine("OK");
                    continue;
                }
                h80.appendLine("Reject");
            
            
                // From here the last-key peak changes to the pair peak; the first-key location and
                // score recorded on success stay those of the first-key peak used in the test.
                int candiate_maxLocation_last_2 = decisionModule.getLocation_last_DoubleMax(pass2[i]);
                h80.appendLine("Start , end  " + candiate_maxLocation_1st + "\t" + candiate_maxLocation_last_2);
                int candidateDistance_4 = candiate_maxLocation_last_2 - candiate_maxLocation_1st;
                int diff_4 = candidateDistance_4 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_4 + "\t" +
                        diff_4);
                if (Math.Abs(diff_4) < threshold)
                {
                    h80.appendLine("OK");
                    addToFinalResults(candiate_maxLocation_1st, candiate_maxScore_1st, distance);
                    continue;
                }
                h80.appendLine("Reject");


                h80.appendLine("Start , end  " + candiate_maxLocation_1st_2 + "\t" + candiate_maxLocation_last_2);
                int candidateDistance_3 = candiate_maxLocation_last_2 - candiate_maxLocation_1st_2;
                int diff_3 = candidateDistance_3 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_3 + "\t" +
                        diff_3);
                if (Math.Abs(diff_3) < threshold)
                {
                    addToFinalResults(candiate_maxLocation_1st_2, candiate_maxScore_1st_2, distance);
                    h80.appendLine("OK");
                    continue;
                }
                h80.appendLine("Reject");


                // Triple-peak locations need slices of four or more elements to differ from the
                // fixed start + 1 choice.
                int candiate_maxLocation_1st_3 = decisionModule.getLocation_1st_TripMax(pass2[i]);
                int candiate_maxScore_1st_3 = decisionModule.getScore_1st_TripMax(pass2[i]);
                h80.appendLine("Start , end  " + candiate_maxLocation_1st_3 + "\t" + candiate_maxLocation_last);
                int candidateDistance_5 = candiate_maxLocation_last - candiate_maxLocation_1st_3;
                int diff_5 = candidateDistance_5 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_5 + "\t" +
                        diff_5);
                if (Math.Abs(diff_5) < threshold)
                {
                    addToFinalResults(candiate_maxLocation_1st_3, candiate_maxScore_1st_3, distance);
                    h80.appendLine("OK");
                    continue;
                }
                h80.appendLine("Reject");

                h80.appendLine("Start , end  " + candiate_maxLocation_1st_3 + "\t" + candiate_maxLocation_last);
                // This test pairs the triple-peak first location with the pair-peak last location.
                int candidateDistance_6 = candiate_maxLocation_last_2 - candiate_maxLocation_1st_3;
                int diff_6 = candidateDistance_6 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_6 + "\t" +
                        diff_6);
                if (Math.Abs(diff_6) < threshold)
                {
                    addToFinalResults(candiate_maxLocation_1st_3, candiate_maxScore_1st_3, distance);
                    h80.appendLine("OK");
                    continue;
                }
                h80.appendLine("Reject");


                // Tests the triple-peak last location against each first-key peak kind, from
                // single to triple.
                int candiate_maxLocation_last_3 = decisionModule.getLocation_last_TripMax(pass2[i]);
                h80.appendLine("Start , end  " + candiate_maxLocation_1st + "\t" + candiate_maxLocation_last_3);
                int candidateDistance_7 = candiate_maxLocation_last_3 - candiate_maxLocation_1st;
                int diff_7 = candidateDistance_7 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_7 + "\t" +
                        diff_7);
                if (Math.Abs(diff_7) < threshold)
                {
                    h80.appendLine("OK");
                    addToFinalResults(candiate_maxLocation_1st, candiate_maxScore_1st, distance);
                    continue;
                }
                h80.appendLine("Reject");


                h80.appendLine("Start , end  " + candiate_maxLocation_1st_2 + "\t" + candiate_maxLocation_last_3);
                int candidateDistance_8 = candiate_maxLocation_last_3 - candiate_maxLocation_1st_2;
                int diff_8 = candidateDistance_8 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_8 + "\t" +
                        diff_8);
                if (Math.Abs(diff_8) < threshold)
                {
                    addToFinalResults(candiate_maxLocation_1st_2, candiate_maxScore_1st_2, distance);
                    h80.appendLine("OK");
                    continue;
                }
                h80.appendLine("Reject");

                h80.appendLine("Start , end  " + candiate_maxLocation_1st_3  + "\t" + candiate_maxLocation_last_3);
                int candidateDistance_9 = candiate_maxLocation_last_3 - candiate_maxLocation_1st_3;
                int diff_9 = candidateDistance_9 - distance;


                h80.appendLine("distance, claculated distance, diff   " + distance + "\t" + candidateDistance_9 + "\t" +
                        diff_9);
                if (Math.Abs(diff_9) < threshold)
                {
                    addToFinalResults(candiate_maxLocation_1st_3, candiate_maxScore_1st_3, distance);
                    h80.appendLine("OK");
                    continue;
                }

                h80.appendLine("Reject");
                // No combination passed, so the (3,3) first-key location is still recorded as the
                // result for this pair.
                addToFinalResults(candiate_maxLocation_1st_3, candiate_maxScore_1st_3, distance);
                h80.appendLine("Default OK");
            }


            return true;
        }
        /// <summary>
        /// process() sets acceptable on each record before it is read. pass2 is not cleared here;
        /// process() clears it before this call.
        /// </summary>
        public bool buildPass2_CheckMatches()
        {
            if (pass1 == null) return false;
            for (int i = 0; i < pass1.Count; i++)
            {
                pass1[i].process();
                if (pass1[i].acceptable) pass2.Add(pass1[i]);
            }
            return true;
        }
        /// <summary>
        /// Builds the full cross product in first-cluster-major order. Example: 2 first clusters
        /// and 3 last clusters give 6 records. It relies on checkList having confirmed that the
        /// lists are non-null and of matching counts.
        /// </summary>
        private bool buildPass1_AllPossibleMatches(int distance)
        {
            for (int i = 0; i < List_1st_Min.Count; i++)
            {
                for (int j = 0; j < List_last_Min.Count; j++)
                {
                    BasicRecords temp = new BasicRecords();
                    temp.i_1st_start = List_1st_Min[i];
                    temp.i_1st_End = List_1st_Max[i];
                    temp.i_last_start = List_last_Min[j];
                    temp.i_last_End = List_last_Max[j];
                    temp.i_distance = distance;
                    temp.acceptable = false;

                    pass1.Add(temp);
                }
            } 
            return true;
        }
        /// <summary>
        /// Rejects null or empty lists and any Min/Max count mismatch, because pass1 indexes Min
        /// and Max lists with the same index.
        /// </summary>
        private bool checkList()
        {
            if (List_1st_Min == null) return false;
            if (List_1st_Max == null) return false;
            if (List_last_Min == null) return false;
            if (List_last_Max == null) return false;
            if (List_1st_Min.Count == 0) return false;
            if (List_1st_Max.Count == 0) return false;
            if (List_last_Min.Count == 0) return false;
            if (List_last_Max.Count == 0) return false;
            if (List_1st_Min.Count != List_1st_Max.Count) return false;
            if (List_last_Min.Count != List_last_Max.Count) return false;
            return true;
        }
        /// <summary>
        /// Counts both end frames. Example: keys 100 and 199 give 100, and equal keys give 1.
        /// </summary>
        public int getDistance_1st_to_last()
        {
            if (key_1st < 0) return -1;
            if (key_last < 0) return -1;
            if (key_1st>key_last) return -1;
            int distance = key_last - key_1st + 1;
            return distance;
        }
        /// <summary>
        /// Drops the text after the last '.', keeps what follows the last backslash, then returns
        /// the final eight characters. A name of eight characters or fewer returns null. Example:
        /// C:\clips\reelA00001234.png becomes reelA00001234, and then 00001234.
        /// </summary>
        public string testString(string inputFile_1st)
        {
            string inputFile = inputFile_1st;
            if (inputFile == null) return null;
            int index1 = inputFile.LastIndexOf('.');
            if (index1 > 0) inputFile = inputFile.Substring(0, index1);

            int index2 = inputFile_1st.LastIndexOf('\\');
            if (index2 > 0) inputFile = inputFile.Substring(index2 + 1);

            int length = inputFile.Length;
            if (length <= 8) return null;

            inputFile = inputFile.Substring(length - 8);

            return inputFile;
        }
        /// <summary>
        /// Example: 00001234 parses to 1234. A parse failure resets the key to -1 and returns
        /// false. A parsed negative value still returns true, but getDistance_1st_to_last then
        /// treats the key as missing.
        /// </summary>
        public bool setKeyFirst(string inputFile_1st)
        {
            string inputFile = testString(inputFile_1st);



            if (inputFile == null)
            {
                key_1st = -1;
                return false;
            }
            try
            {
                key_1st = Int32.Parse(inputFile);


            }
            catch { key_1st = -1; return false; }
            return true;
        }
        /// <summary>
        /// Same parsing as setKeyFirst, applied to key_last.
        /// </summary>
        public bool setKeyLast(string inputFile_last)
        {
            string inputFile = testString(inputFile_last);
            if (inputFile == null)
            {
                key_last = -1;
                return false;
            }
            try
            {
                key_last = Int32.Parse(inputFile);
            }
            catch { key_last = -1; return false; }
            return true;
        }
        /// <summary>
        /// Shows the sub-array left by the most recent build, which after pass3 belongs to the last
        /// pair processed.
        /// </summary>
        public bool printSubArray_last(Helper80 h80)
        {
            if (decisionModule.subArrayWeight_last == null) return false;
            h80.appendLine("----------------- printSubArray_last -------------------");
            printArray(h80, decisionModule.subArrayWeight_last);
            return true;
        }
        public bool printSubArray_1st(Helper80 h80)
        {
            if (decisionModule.subArrayWeight_1st == null) return false;
            h80.appendLine("----------------- printSubArray_1st -------------------");
            printArray(h80, decisionModule.subArrayWeight_1st);
            return true;
        }
        /// <summary>
        /// Each record is printed as the tab-separated fields from BasicRecords.toString.
        /// </summary>
        public bool print_Pass2(Helper80 h80)
        {
            if (pass2 == null) return false;
            h80.appendLine("----------------- Pass 2 -------------------");
            for (int i = 0; i < pass2.Count; i++)
            {
                h80.appendLine(( pass2[i]).toString() );
            }
            return true;
        }
        public bool print_Pass1(Helper80 h80)
        {
            if (pass1 == null) return false;
            h80.appendLine("----------------- Pass 1 -------------------");
            for (int i = 0; i < pass1.Count; i++)
            {
                h80.appendLine((pass1[i]).toString());
            }
            return true;
        }
        /// <summary>
        /// Reads List_1st_Max at the same index, so it depends on the two lists having equal
        /// counts.
        /// </summary>
        public bool print_1st(Helper80 h80)
        {
            if (List_1st_Min == null) return false;
            for (int index = 0; index < (List_1st_Min).Count; index++)
            {
                h80.appendLine("Cluster " + index + ": ");
                h80.appendLine("" + (List_1st_Min)[index]);
                h80.appendLine("" + (List_1st_Max)[index]);
            }
            return true;
        }
        public bool print_last(Helper80 h80)
        {
            if (List_last_Min == null) return false;
            for (int index = 0; index < (List_last_Min).Count; index++)
            {
                h80.appendLine("Cluster " + index + ": ");
                h80.appendLine("" + (List_last_Min)[index]);
                h80.appendLine("" + (List_last_Max)[index]);
            }
            return true;
        }
        /// <summary>
        /// Any exception raised while writing is caught, and its text is appended in place of the
        /// remaining values.
        /// </summary>
        internal bool printArray(Helper80 h80, int[] element)
        {
            try
            {
                if (element == null) return false;
                for (int i = 0; i < element.Length; i++)
                {
                    h80.appendLine("" + element[i]);
                }
            }
            catch (Exception e) { h80.appendText(e.ToString() + "\n"); return false; }

            return true;
        }
        /// <summary>
        /// Full dump of the keys, distance, offsets, clusters and both weight arrays.
        /// </summary>
        public void print_Input(Helper80 h80)
        {
            h80.appendLine("------- Keys ----- ");
            h80.appendText("1st Key frame number: " + key_1st + " \n");
            h80.appendText("last Key frame number: " + key_last + " \n");
            h80.appendText("distance: " + getDistance_1st_to_last() + " \n");

            h80.appendLine("int_1st_Min = " + int_1st_Min);

            h80.appendLine("int_1st_Max = " + int_1st_Max);

            h80.appendLine("int_last_Min = " + int_last_Min);

            h80.appendLine("int_last_Max = " + int_last_Max);

            h80.appendLine("------- first ----- ");
            print_1st(h80);
            h80.appendLine("------- lasst ----- ");
            print_last(h80);
            h80.appendLine("------- first Weight ----- ");
            printArray(h80, arrayWeight_1st);
            h80.appendLine("------- last Weight ----- ");
            printArray(h80, arrayWeight_last);
        }
        /// <summary>
        /// Same as print_Input but without the weight arrays.
        /// </summary>
        public void print_Input_short(Helper80 h80)
        {
            h80.appendLine("------- Keys ----- ");
            h80.appendText("1st Key frame number: " + key_1st + " \n");
            h80.appendText("last Key frame number: " + key_last + " \n");
            h80.appendText("distance: " + getDistance_1st_to_last() + " \n");

            h80.appendLine("int_1st_Min = " + int_1st_Min);

            h80.appendLine("int_1st_Max = " + int_1st_Max);

            h80.appendLine("int_last_Min = " + int_last_Min);

            h80.appendLine("int_last_Max = " + int_last_Max);

            h80.appendLine("------- first ----- ");
            print_1st(h80);
            h80.appendLine("------- last ----- ");
            print_last(h80);
        }
    }
}
