/*
 * Scores an input grid, given as a char array of cells where '1' or higher counts as set, against
 * a stored pattern table walked through three cursors on `a.gd`. `bm_order` yields each entry's
 * element count and ends with 65000, `bm_aux` yields five cell values per entry, and `bm_index`
 * yields a (position, code) pair per element; every path through an entry consumes exactly its
 * share of each cursor, which keeps them in step. For each entry, `match11` fills `A` with the
 * pattern codes and `B` with the input chars, rejects the entry after too many misses, takes a
 * weight from `wt`, and folds it into running totals, a best signature from `sw` and advisor
 * minima. The result is the best signature when `useNNUSFilter` is set, otherwise the total chosen
 * by `imagetype`; `match11` starts with `init`, which rewinds the cursors and clears the totals.
 */
using System.Windows.Forms;
using Engine_Help;

namespace Peldador.PolyApplet80
{
    class PolyAppletMatchingEngineTwoLayerLayer:PolyAppletMatchingEngineLayerTwoLayerLow     
    {
        /// <summary>
        /// Highest signature contribution seen during the current `match11` call; `init` resets it.
        /// </summary>
        private long signatureSum;
        /// <summary>
        /// `sum` is the running score selected by `imagetype`, and is returned when `useNNUSFilter`
        /// is off.
        /// </summary>
        private long signatureSum1, sum;
        /// <summary>
        /// `temp_low` is the current entry's element count, `temp_high` the last grid position
        /// read, and `temp_loop` the number of elements consumed so far.
        /// </summary>
        private int temp_low, temp_high, temp_loop;
        /// <summary>
        /// `prod` stays 1 while the current entry is still acceptable and drops to 0 once the entry
        /// is rejected.
        /// </summary>
        private int prod=1, test_go=1;

        //advisors for deployment testing stage
        private int advisorBlurringMin=10000;
        /// <summary>
        /// These minima start at the sentinels 10000 and 100 and are only ever lowered. `init` does
        /// not reset them, so they carry over between `match11` calls on the same instance.
        /// `postAdvisor` reports each one only if it has moved below its sentinel.
        /// </summary>
        private int advisorIntWeightMin=10000;
        private int advisorSensitivityMin=100;

        /// <summary>
        /// Running total, maximum and blend of the positive entry weights; the `_poly` set does the
        /// same for the `PolyContribution` results.
        /// </summary>
        private long sum_max, sum_sum, sum_avg;
        private long sum_max_poly, sum_sum_poly, sum_avg_poly;
        /// <summary>
        /// `temp_low1` is the entry length after the blurring deductions, clamped at 0. `sign` is
        /// overwritten with the sensitivity in `init`.
        /// </summary>
        private int temp_low1, sign = 4;

        //tie break
        private long sum2_old;
        /// <summary>
        /// Smallest grid position matched in the current entry; 65000 means nothing has matched
        /// yet.
        /// </summary>
        private int UpLeft = 65000;
        //individual cell match
        private int xSegStart, ySegStart, xSegLength, ySegLength, segAngle;
        /// <summary>
        /// Element buffers indexed 0 to `temp_low`-1; `A` holds pattern codes and `B` holds input
        /// chars, both as digit characters.
        /// </summary>
        private char[] A, B;
        private int ABi=0;

        /// <summary>
        /// Miss allowances derived from `ones` in `init`; `errori` counts the misses in the current
        /// entry.
        /// </summary>
        private int blurring_limit, blurring2_limit, errori;
        /// <summary>
        /// Cell count of the segment box, used only when `segmentSize` is non-zero.
        /// </summary>
        private int effective_N;

        public PolyAppletMatchingEngineTwoLayerLayer(PolyAppletMatchingEngineTwoLayer80 a1) :base(a1)
        {
            
        }

        //____________________________________________________________
        private void init(int ones)
        {
            // Runs once per `match11` call, before the entry loop.
            signatureSum=0;

            sign = a.gd.sensitivity;

            /* This new method of calcuation was created to adjust
            * blurring limit when the number of  feled changes.
            */

            blurring_limit = (ones * a.gd.blurring) / 100;
            // Both limits are percentages of `ones`. For example, 200 ones with `blurring` 10
            // allows 20 misses, and with `blurring2` 5 lets entries up to 10 elements longer than
            // `ones` use `findAGoodPattern2`.
            blurring2_limit = ((ones) * a.gd.blurring2) / 100;
            // Fresh 65000-slot buffers are allocated each call, so an entry longer than that would
            // index past them.
            A = new char[65000];
            B = new char[65000];

            // Rewinds all three cursors so the walk starts at the first entry.
            a.gd.bm_order.Reset();
            a.gd.bm_index.Reset();
            a.gd.bm_aux.Reset();
            sum = 0;
            sum2_old = 0;
            sum_max = sum_sum = sum_avg = 0;
            sum_max_poly = sum_sum_poly = sum_avg_poly = 0;
        }
        //_________________________________________________________
        /// <summary>
        /// Load the current length and the weight
        /// </summary>
        private void loopInit_getCurrentItem()
        {
            prod = 1;              // init "good pattern"

            // Reads the entry length and moves past it, so the next check in `match11` sees the
            // following entry or the 65000 end marker.
            temp_low = a.gd.bm_order.CurrentItem();    // length
            a.gd.bm_order.Advance();

            sum2_old = 0;

            // The five aux values are read in this fixed order; they are copied into `a.gd` when
            // this entry becomes the best by weight.
            xSegStart = a.gd.bm_aux.CurrentItem(); a.gd.bm_aux.Advance();
            ySegStart = a.gd.bm_aux.CurrentItem(); a.gd.bm_aux.Advance();
            xSegLength = a.gd.bm_aux.CurrentItem(); a.gd.bm_aux.Advance();
            ySegLength = a.gd.bm_aux.CurrentItem(); a.gd.bm_aux.Advance();
            segAngle = a.gd.bm_aux.CurrentItem(); a.gd.bm_aux.Advance();            
        }
        //___________________________________________________________
        private void looInit_Array()
        {
            // Clears only the first `temp_low` slots; slots beyond that may hold data from a
            // longer earlier entry, but they are not read for this one.
            for (ABi = 0; ABi < temp_low; ABi++) A[ABi] = B[ABi] = '0';
            // Resets the write position so filling starts at slot 0.
            ABi = 0; 
        }
        //___________________________________________________________
        private int findAGoodPattern(char[] possibility)
        {
            // Reads one (position, code) pair per element. If the input char at that position is
            // '1' or higher, the code goes into `A` as a digit char, the input char goes into `B`,
            // and `UpLeft` is updated. Otherwise a miss is counted, and the slot keeps '0' while
            // `ABi` still advances. With `blurring_limit` 2, the third miss sets `prod` to 0 and
            // stops the walk.
            prod = 1;
            temp_loop = 0;
            errori = 0;
            UpLeft = 65000;
            while (temp_loop < temp_low && prod ==1)
                {
                    temp_high = a.gd.bm_index.CurrentItem();
                    a.gd.bm_index.Advance();
                    //load the char into memory, as A and B
                    if (possibility[temp_high] >= '1')
                    {
                        // Adding 48 turns a code of 0 to 9 into the characters '0' to '9'.
                        A[ABi] = (char)(a.gd.bm_index.CurrentItem() + 48);
                        B[ABi] = possibility[temp_high];
                        prod = 1;
                        if (UpLeft > temp_high) UpLeft = temp_high;
                    }
                    else
                    {
                        if (errori < blurring_limit) errori++;
                        else prod = 0; //blurring, these are hard-limted errors.
                        //if error, go to the next letter point and loop again
                    }
                    // The second advance steps past the code, so each element consumes two items.
                    a.gd.bm_index.Advance();
                    temp_loop++;
                    ABi++;
                }

            // Skips the pairs left unread after an early stop, two items per element, so
            // `bm_index` lands on the next entry; after a full walk this advances by zero.
            a.gd.bm_index.AdvanceN((temp_low - temp_loop) * 2);//240
            return prod;
        }

        //___________________________________________________________
        private int findAGoodPattern2(char[] possibility)
        {
            // Same walk as `findAGoodPattern`, but an element is accepted when its stored code is
            // 1 or more, whatever the input char. This lets an entry longer than `ones` pass, and
            // `B` may then receive input chars below '1'.
            prod = 1;
            temp_loop = 0;
            errori = 0;
            UpLeft = 65000;
            while (temp_loop < temp_low && prod == 1)
            {
                temp_high = a.gd.bm_index.CurrentItem();
                a.gd.bm_index.Advance();

                char code = (char)(a.gd.bm_index.CurrentItem() + 48);
                //load the char into memory, as A and B
                if (code >= '1')
                {
                    A[ABi] = (char)(a.gd.bm_index.CurrentItem() + 48);
                    B[ABi] = possibility[temp_high];
                    prod = 1;
                    if (UpLeft > temp_high) UpLeft = temp_high;
                }
                else
                {
                    if (errori < blurring_limit) errori++;
                    else prod = 0; //blurring, these are hard-limted errors.
                    //if error, go to the next letter point and loop again
                }
                a.gd.bm_index.Advance();
                temp_loop++;
                ABi++;
            }
            a.gd.bm_index.AdvanceN((temp_low - temp_loop) * 2);//240
            return prod;
        }
        
        //_____________________________________________________________
        private void printArray_A_B()
        {
            // Debug output only; prints both buffers as numbers by subtracting 48 from each char.
            if (!canPrint) return;
            appendText("\n************* "+ temp_low+ " ***********\n");
            for (int ii = 0; ii < temp_low; ii++)
            {
                appendText("" + (A[ii] - 48) +" ");
                
            }
            appendText("\n\n");
            for (int ii = 0; ii < temp_low; ii++)
            {
                appendText("" + (B[ii] - 48)+" ");
            }
            appendText("\n\n");
        }
        //_____________________________________________________________
        private void advisor_Blurring()
        {
            // Keeps the fewest misses among accepted entries, and that miss count scaled by 800
            // over the grid area. For example, 5 misses on a 40x40 grid gives 4000/1600 = 2.
            if (advisorBlurringMin > errori) advisorBlurringMin = errori;

            int tempor2 = (errori * 800) / (a.gd.neuralW * a.gd.neuralH);
            if (advisorIntWeightMin > tempor2) advisorIntWeightMin = tempor2;
        }
        private void blurringEffectType()
        {
            // Deducts misses from the entry length with a factor equal to `blurringType` (0 for
            // none, 1 to 4, and 5 for any other value), clamped at 0. For example, length 30 with
            // 4 misses and type 2 gives 22.
            if (a.gd.blurringType == 0) temp_low1 = temp_low;
            else if (a.gd.blurringType == 1) temp_low1 = temp_low - errori;
            else if (a.gd.blurringType == 2) temp_low1 = temp_low - (errori * 2);
            else if (a.gd.blurringType == 3) temp_low1 = temp_low - (errori * 3);
            else if (a.gd.blurringType == 4) temp_low1 = temp_low - (errori * 4);
            else temp_low1 = temp_low - (errori * 5);
            if (temp_low1 < 0) temp_low1 = 0;
        }

        private void blurring2EffectType(int weight_above_image)
        {
            // Same deduction using `weight_above_image`, which `match11` passes as 1. The result
            // replaces the value from `blurringEffectType` instead of adding to it.
            if (a.gd.blurring2Type == 0) temp_low1 = temp_low;
            else if (a.gd.blurring2Type == 1) temp_low1 = temp_low - weight_above_image;
            else if (a.gd.blurring2Type == 2) temp_low1 = temp_low - (weight_above_image * 2);
            else if (a.gd.blurring2Type == 3) temp_low1 = temp_low - (weight_above_image * 3);
            else if (a.gd.blurring2Type == 4) temp_low1 = temp_low - (weight_above_image * 4);
            else temp_low1 = temp_low - (weight_above_image * 5);
            if (temp_low1 < 0) temp_low1 = 0;
        }
        private void internalCut()
        {
            // The miss ceiling is `internalweightCut` percent of the grid cells, halved. For
            // example, 50 on a 40x40 grid gives 50*1600/400/2 = 100. Above that ceiling, and only
            // when `internalweightCut` is under 100, the entry's effective length becomes 0.
            int blurringLimit2 = a.gd.internalweightCut * a.gd.neuralH * a.gd.neuralW / 400/2;
            if (a.gd.internalweightCut < 100 && errori > blurringLimit2) temp_low1 = 0;
            if (temp_low1 < 0) temp_low1 = 0;        
        }

        private long getCurrentSum(int ones, char[] possibility)
        {
            long sum1 = 0;
            // A `segmentSize` of 0 scores against the whole grid using `ones` and `N`. Any
            // positive weight may also lower the sensitivity minimum.
            if (a.gd.segmentSize == 0)//100% signature
            {
                sum1 = wt.weight(ones, temp_low1, sign, a.gd.N);
                if (sum1 > 0)
                {
                    int tempor1 = wt.getSensitivity(ones, temp_low1, sign, a.gd.N);
                    if (advisorSensitivityMin > tempor1) advisorSensitivityMin = tempor1;
                }
            }
            else//compute N, XY in a segment to make it N/4 sections.
            {
                // Splits `UpLeft` into column and row using the grid width `neuralW`; this gives
                // the box's top-left corner.
                int tempor = UpLeft % a.gd.neuralW;
                int tempor0 = UpLeft / a.gd.neuralW;

                tempor -= a.gd.smallTranSegmentXstart;

                // The bottom-right corner is the top-left plus the segment extents, clamped to 99
                // on each axis.
                int RightBottomX = tempor + a.gd.smallTranSegmentx1 - a.gd.smallTranSegmentx0;
                int RightBottomY = tempor0 + a.gd.smallTranSegmenty1 - a.gd.smallTranSegmenty0;
                if (RightBottomX > 99) RightBottomX = 99;
                if (RightBottomY > 99) RightBottomY = 99;

                // Box area. For example, columns 10 to 29 and rows 5 to 14 give 20*10 = 200 cells.
                effective_N = (RightBottomX - tempor + 1) * (RightBottomY - tempor0 + 1);

                int effective_ones = 0;
                int topRightIndex = a.gd.neuralW * RightBottomY + RightBottomX;
                // Counts set input cells inside the box; the scan stops at the box's last index,
                // because no later cell can lie inside it.
                for (int i = 0; i <= topRightIndex; i++)
                {
                    if (possibility[i] >= '1')
                    {
                        int x = i % a.gd.neuralW;
                        int y = i / a.gd.neuralW;
                        if (x >= tempor && x <= RightBottomX && y >= tempor0 && y <= RightBottomY)
                        {
                            effective_ones++;
                        }
                    }
                }

                // In segment mode the weight uses the in-box ones and three times the box area,
                // and the result is doubled.
                sum1 = 2 * wt.weight(effective_ones, temp_low1, sign, effective_N * 3);
                if (sum1 > 0)
                {
                    int tempor1 = wt.getSensitivity(effective_ones, temp_low1, sign, effective_N * 3);
                    if (advisorSensitivityMin > tempor1) advisorSensitivityMin = tempor1;
                }
            }

            return sum1;
        }

        private void processingCurrentSignatutre()
        {
            if(canPrint) {appendText(" signature computing\n"); appendText(" signatureSum , signatureSum1 = "+signatureSum+" "+signatureSum1+"\n");}
            // Keeps the running maximum of the signature contributions. It is computed only for
            // entries that are the best by weight at the time, and before `PolyContribution`
            // shifts `A` or `B`.
            signatureSum1 = sw.signatureContribution(A, B, temp_low);
            if (signatureSum1 > signatureSum) signatureSum = signatureSum1;
            if(canPrint) appendText(" signatureSum , signatureSum1 = "+signatureSum+" "+signatureSum1+"\n");
        }
        private void processingCurrentSignatutre(int mCode)
        {
            if(canPrint) {appendText(" signature computing\n"); appendText(" signatureSum , signatureSum1 = "+signatureSum+" "+signatureSum1+"\n");}
            // Same as the overload above, with `mCode` passed through to `sw`.
            signatureSum1 = sw.signatureContribution(A, B, temp_low, mCode);
            if (signatureSum1 > signatureSum) signatureSum = signatureSum1;
            if(canPrint) appendText(" signatureSum , signatureSum1 = "+signatureSum+" "+signatureSum1+"\n");
        }

        private void processingCurrentSum(long sum1)
        {
            // Weights of zero or below leave every total unchanged.
            if (sum1 <= 0) return;
            sum_sum += sum1;
            // A new best weight records this entry's cell values on `a.gd` and refreshes the
            // signature from the current `A` and `B`.
            if (sum1 > sum_max)
            {

                //record down the current cell size
                sum_max = sum1;
                if(canPrint) appendText(" sum, sum1 = "+sum+" "+sum1+"\n");
                //record down the current cell stats
                a.gd.xSegStart = xSegStart;
                a.gd.ySegStart = ySegStart;
                a.gd.xSegLength = xSegLength;
                a.gd.ySegLength = ySegLength;
                a.gd.segAngle = segAngle;

                printArray_A_B();
                processingCurrentSignatutre();
            }

            // This is the maximum plus the running total, halved, not a mean. For example, weights
            // 10 then 30 give a total of 40, a maximum of 30 and a blend of 35.
            sum_avg = (sum_max + sum_sum) / 2;

            long aaa = 0;
            // May shift `A` or `B` in place; nothing later in this entry reads them.
            aaa = PolyContribution(A, B, temp_low, sum1);
            sum_sum_poly += aaa;
            if (aaa > sum_max_poly)
            {
                sum_max_poly = aaa;
            }
            sum_avg_poly = (sum_sum_poly + sum_max_poly) / 2;

            // `imagetype` picks the reported score: 0 total, 1 maximum, 2 blend, 3 to 5 the same
            // three over the poly values, and the maximum for any other value.
            if (a.gd.imagetype == 0)
                sum = sum_sum;
            else if (a.gd.imagetype == 1)
                sum = sum_max;
            else if (a.gd.imagetype == 2)
                sum = sum_avg;
            else if (a.gd.imagetype == 3)
                sum = sum_sum_poly;
            else if (a.gd.imagetype == 4)
                sum = sum_max_poly;
            else if (a.gd.imagetype == 5)
                sum = sum_avg_poly;
            else sum = sum_max;
            // A score above 2100000000 is set back to 1500000000.
            if (sum > 2100000000) sum = 1500000000;
        }
        private void processingCurrentSum(long sum1, int mCode)
        {
            // Same as the overload above, except that a new best computes its signature with
            // `mCode`.
            if (sum1 <= 0) return;
            sum_sum += sum1;
            if (sum1 > sum_max)
            {

                //record down the current cell size
                sum_max = sum1;
                if(canPrint) appendText(" sum, sum1 = "+sum+" "+sum1+"\n");
                //record down the current cell stats
                a.gd.xSegStart = xSegStart;
                a.gd.ySegStart = ySegStart;
                a.gd.xSegLength = xSegLength;
                a.gd.ySegLength = ySegLength;
                a.gd.segAngle = segAngle;

                printArray_A_B();
                processingCurrentSignatutre(mCode);
            }

            sum_avg = (sum_max + sum_sum) / 2;

            long aaa = 0;
            aaa = PolyContribution(A, B, temp_low, sum1);
            sum_sum_poly += aaa;
            if (aaa > sum_max_poly)
            {
                sum_max_poly = aaa;
            }
            sum_avg_poly = (sum_sum_poly + sum_max_poly) / 2;

            if (a.gd.imagetype == 0)
                sum = sum_sum;
            else if (a.gd.imagetype == 1)
                sum = sum_max;
            else if (a.gd.imagetype == 2)
                sum = sum_avg;
            else if (a.gd.imagetype == 3)
                sum = sum_sum_poly;
            else if (a.gd.imagetype == 4)
                sum = sum_max_poly;
            else if (a.gd.imagetype == 5)
                sum = sum_avg_poly;
            else sum = sum_max;
            if (sum > 2100000000) sum = 1500000000;
        }

        private void postAdvisor(int ones)
        {
            int tempor1 = -1;
            // The blurring minimum is reported as a percent of `ones` when it is below `ones`. For
            // example, 6 misses with 120 ones gives 5.
            if (advisorBlurringMin < ones)
            {
                tempor1 = (int)(advisorBlurringMin * 100L / ones);
                a.gd.advisorBlurringCount++;
                a.gd.advisorBlurringSum += tempor1;
            }

            if (advisorIntWeightMin < 10000)
            {
                // Divides the stored minimum by the grid area over 800, in place. For example, on
                // a 40x40 grid it divides by 2.
                int tempor2 = a.gd.neuralH * a.gd.neuralW / 800;
                advisorIntWeightMin /= tempor2;
                a.gd.advisorIntWeightCount++;
                a.gd.advisorIntWeightSum += advisorIntWeightMin;
            }

            // Reported only once some positive weight has lowered the minimum below 100.
            if (advisorSensitivityMin < 100)
            {
                a.gd.advisorSensitivityCount++;
                a.gd.advisorSensitivitySum += advisorSensitivityMin;
            }

        }
        
        public long match11(int ones, char[] possibility)
        {
            init(ones);
            // Each pass handles one table entry; the walk ends at the 65000 marker from
            // `bm_order`.
            while (a.gd.bm_order.CurrentItem() != 65000)
            {
                loopInit_getCurrentItem();

                looInit_Array();    // initialize A and B
                temp_loop = 0;

                int blurring2Flag=0;

                // Entries no longer than `ones` use the input-based walk, entries within
                // `blurring2_limit` of `ones` use the code-based walk, and longer entries are
                // rejected. A rejected entry's `2*temp_low` index items are skipped so `bm_index`
                // stays aligned.
                if (ones >= temp_low)
                {
                    prod = findAGoodPattern(possibility);
                }
                else if ((ones + blurring2_limit) >= temp_low)
                {
                    prod = findAGoodPattern2(possibility);
                    blurring2Flag=1;
                }
                else
                {
                    prod = 0;
                    a.gd.bm_index.AdvanceN(temp_low * 2);//240
                }

                long sum1 = 0; 

                if (prod != 0)// "good pattern" is line is found
                {
                    if (sum > 2100000000) sum = 1500000000;

                    //advisorBlurringMin advisorIntWeightMin advisorSensitivityMin
                    advisor_Blurring();


                    // Builds the effective length in order: the miss deduction, then the
                    // `blurring2` replacement, then the internal cut. The weight read by
                    // `getCurrentSum` depends on this order.
                    blurringEffectType();
                    if (blurring2Flag > 0)
                    {
                        blurring2EffectType(blurring2Flag);
                    }

                    //internalcut
                    internalCut();

                    sum1 = getCurrentSum(ones, possibility);

                    processingCurrentSum(sum1);
                    if (sum > 2100000000) sum = 2100000000;

                }
            }
            postAdvisor(ones);
            // `useNNUSFilter` is true by default, so this returns the best signature multiplied by
            // 1000; otherwise it returns the score selected by `imagetype`.
            if(useNNUSFilter) return signatureSum*1000;
            else return sum;
        }

        /// <summary>
        /// Same walk as the overload above, except that `mCode` is passed to the signature
        /// computation, and the signature result is returned without the factor of 1000.
        /// </summary>
        public long match11(int ones, char[] possibility, int mCode)
        {
            init(ones);
            while (a.gd.bm_order.CurrentItem() != 65000)
            {
                loopInit_getCurrentItem();

                looInit_Array();    // initialize A and B
                temp_loop = 0;

                int blurring2Flag = 0;

                if (ones >= temp_low)
                {
                    prod = findAGoodPattern(possibility);
                }
                else if ((ones + blurring2_limit) >= temp_low)
                {
                    prod = findAGoodPattern2(possibility);
                    blurring2Flag = 1;
                }
                else
                {
                    prod = 0;
                    a.gd.bm_index.AdvanceN(temp_low * 2);//240
                }

                long sum1 = 0;

                if (prod != 0)// "good pattern" is line is found
                {
                    if (sum > 2100000000) sum = 1500000000;

                    //advisorBlurringMin advisorIntWeightMin advisorSensitivityMin
                    advisor_Blurring();


                    blurringEffectType();
                    if (blurring2Flag > 0)
                    {
                        blurring2EffectType(blurring2Flag);
                    }

                    //internalcut
                    internalCut();

                    sum1 = getCurrentSum(ones, possibility);

                    processingCurrentSum(sum1, mCode);
                    if (sum > 2100000000) sum = 2100000000;

                }
            }
            postAdvisor(ones);

            if (useNNUSFilter) return signatureSum;
            else return sum;
        }
    }
}
