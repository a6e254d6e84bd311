/*
 * Runs image searches against a trained network and collects each hit in one shared result list. A
 * 1:N search checks that the network and every filter in TRAINED mode are trained. It then
 * computes each library image's signature, passes it through the enabled filters, calls the
 * network and scales the current match box from normalized to original size before recording it. A
 * 1:1 search does the same for one bitmap. N:M matching trains on each key image, runs a 1:N
 * search for it, and writes the hits to one text report and two HTML reports.
 */
using System;
using System.Text;

using Peldador.TransApplet80.ImageSignature80;

using Peldador.TransApplet80.Results_1N80;

using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.NeuralNet80
{
    class abmNeuralLayerSearchData
    {

        public abmNeuralLayerSearchData(NeuralNetLayer a1)
        {
            // All three report writers share the owner's message sink. This class never replaces
            // out63; each search clears it instead.
            this.a = a1;
            this.out63 = new Results_1N80.Results_1N(a.a.display);
            abmf = new abmFile(a.a.msg);
            abmf1 = new abmFile(a.a.msg);
            abmf2 = new abmFile(a.a.msg);

        }

        internal NeuralNetLayer a;

        /// <summary>
        /// Set by getImage and read by step3_singleImage, so a signature must be loaded before the
        /// filters and the network run.
        /// </summary>
        internal ImageSignature80.ImageSignature80 imgSig = null;

        public Results_1N80.Results_1N out63 = null;
        protected StringBuilder sb = null;

        internal abmFile abmf;
        internal abmFile abmf1;
        internal abmFile abmf2;
        internal bool paging = true;

        /// <summary>
        /// Empty input gives a horizontal rule that separates keys. Otherwise s is both the link
        /// target and the link text. s must not be null, because Equals is called on it.
        /// </summary>
        private String getHtmlString1(String s)
        {
            if (s.Equals(""))
            {
                return "<hr>";
            }
            String s1 = "<P><A HREF= \"" + s + "\">" + s + "</A></P>";
            return s1;
        }

        /// <summary>
        /// Same as getHtmlString1, but the file is also embedded as an image after the link.
        /// </summary>
        private String getHtmlString2(String s)
        {
            if (s.Equals(""))
            {
                return "<hr>";
            }
            String s1 = "<P><A HREF= \"" + s + "\">" + s + "</A></P>" + "<img  src=\"" + s +
                        "\"  ><P></P>";
            return s1;
        }

        /// <summary>
        /// Writes one path line three ways: raw to the text report, as a link to the .htm report,
        /// and as a link plus image to the .html report. open must have succeeded first.
        /// </summary>
        internal void appendText1(String s)
        {
            this.abmf.print(s);
            
            this.abmf1.print(this.getHtmlString1(s));

            this.abmf2.print(this.getHtmlString2(s));
        }
        /// <summary>
        /// Writes the same raw text to all three reports, for values such as scores that should not
        /// become links.
        /// </summary>
        internal void appendText2(String s)
        {
            this.abmf.print(s);

            this.abmf1.print(s);

            this.abmf2.print(s);
        }

    }

    class abmNeuralLayerSearchLow : abmNeuralLayerSearchData
    {

        public abmNeuralLayerSearchLow(NeuralNetLayer a1)
            : base(a1)
        {
        }

    
        /// <summary>
        /// Resets the display only when canPrint is off, so with it on the earlier check messages
        /// stay visible. The result list is cleared in both cases.
        /// </summary>
        private void init()
        {
            if (!a.canPrint)
            {
                a.setText("");

                a.setText("Search ...\n");
            }
            out63.clear();
        }
        private void init11()
        {
            a.setText("1:1 matching ...\n");

            out63.clear();
        }
        /// <summary>
        /// With paging on, the display is replaced at every index ending in 9. For example, index 9
        /// clears it and prints "9. …", so entries 9 to 18 share one screen until index 19 clears
        /// it again.
        /// </summary>
        public void searchPaging(int tempi, String[] TempDir)
        {

            if (paging)
                if (tempi % 10 == 9)
                {
                    a.setText("Search ...\n");
                }

            a.appendText("" + tempi + ". " + TempDir[tempi] + "\n");
       
        }
        /// <summary>
        /// Stores the path on the image packet, then computes the signature into imgSig. Only a
        /// status above zero counts as success; zero and negative values both fail.
        /// </summary>
        public bool getImage(String sTrain)
        {
            a.imagePacket.absolutePath = sTrain;

            imgSig = a.signatureFilter.getSignature(sTrain);
 
            return imgSig.getStatus()>0;
        }

        /// <summary>
        /// Bitmap overload: a negative status is logged, and the signature is given fixed "Right"
        /// labels in place of a file path.
        /// </summary>
        public bool getImage(System.Drawing.Bitmap b)
        {
            a.imagePacket.imageOriginal = b;

            imgSig = a.signatureFilter.getSignature(b);

            if (imgSig.getStatus() < 0)
            {
                a.appendText("Error code: " + imgSig.getStatus() + "\n");
            }

            imgSig.setID("Right");

            imgSig.setImagePath("Right PictureBox");

            imgSig.setImageName("Right Image");

            return imgSig.getStatus() > 0;
           
        }

        /// <summary>
        /// Processes every path in order. A failed signature, filter or report only skips that
        /// image. The method returns true unless an exception escapes; that exception is printed
        /// and becomes false. An empty list prints only the start and end messages.
        /// </summary>
        public bool step2_search(String[] localList, int fCode)
        {
            try
            {
                String localPath = "";
                int localDirSize = localList.Length;

                int i = 0;

                bool status = true;

                init();

                for (i = 0; i < localDirSize; i++)
                {
                    searchPaging(i, localList);

                    localPath = localList[i];

                    status = getImage(localPath);

                    if (status)
                    {
                        status = step3_singleImage(fCode);

                        if (status)
                        {
                            status = step5_report(localPath);
                        }
                    }
                }
                a.appendText("Search End!\n");
                return true;
   
            }
            catch (Exception e)
            {
                a.appendText(e.ToString()+"\n");

                return false;
            }

        }
       
        /// <summary>
        /// The single bitmap is recorded with "Right" as its ID, path and name. Any failing step
        /// returns false before the end message is printed.
        /// </summary>
        public bool step2_search11(System.Drawing.Bitmap img, int fCode)
        {
            bool status = true;

            init11();

            status = getImage(img);

            if (status)
            {
                bool status1 = false;

                status1 = this.step3_singleImage(fCode);

                if (!status1) return false;

                status1 = step5_report("Right", "Right", "Right");

                if (!status1) return false;
            }
            else
            {
                a.appendText("1:1 search image problem!\n");

                return false;
            }
            a.appendText("1:1 matching End!\n");

            return true;

        }

        /// <summary>
        /// Each filter acts only when its mode equals TRAINED. It compares the trained signature
        /// with imgSig, and a result with no matches prints "0" and rejects the image before the
        /// network runs. With both filters off, the network runs directly.
        /// </summary>
        public bool step3_singleImage(int fCode)
        {

            Results_1N temp_out70 = new Results_1N();

            if (a.bf70.getBioFilterMode() == a.a.TRAINED)
            {
                    temp_out70 = a.bf70.findMatch11(a.abmnlt.getTrainSignature(), imgSig);

                    if (temp_out70.getN() <= 0)
                    {
                        a.appendText("0\n");

                        return false;
                    }
            }

            temp_out70.clear();


            if (a.nf70.getNeuralFilterMode() == a.a.TRAINED)
            {

                temp_out70 = a.nf70.findMatch11(a.abmnlt.getTrainSignature(), imgSig);

                if (temp_out70.getN() <= 0)
                {
                    a.appendText("0\n");

                    return false;
                }

            }

            step4_NNsearch(true, fCode);

            return true;
 
        }
        /// <summary>
        /// Turns on the bio-filter results flag, then passes the packet's normalized data and size
        /// to the network, with height before width. It returns true whenever the call returns.
        /// </summary>
        private bool step4_NNsearch(bool b, int fCode)
        {
            int [] distortions = a.imagePacket.normalization;
            int width = a.imagePacket.normalizationW;
            int height = a.imagePacket.normalizationH;

            a.abmInterface.myLayer.setBioFilterresults(true);

            a.abmInterface.entryPoint(6, 1, distortions, 
                height,
                width,fCode);

            return true;

        }

        /// <summary>
        /// Reads the layer's current match strings as step4 left them and scales the box from the
        /// normalized size to xw by yh. For example, with xw 640, normalized width 100 and currentX
        /// 25, matchingX is 640*25/100 = 160. Only scores strictly above iT_externalWeightCut are
        /// recorded. A non-numeric string or a zero normalized size throws, which is printed and
        /// returns false.
        /// </summary>
        private bool step5_report(String localPath)
        {
 
            int width = a.imagePacket.normalizationW;
            int height = a.imagePacket.normalizationH;

            try
            {
                long t_score = long.Parse(a.currentScore.Trim());
                
                String finalName = a.f.getFileName(localPath);

                int matchingX = a.abmnlabmdata.xw * int.Parse(a.currentX.Trim()) / width;

                int matchingY = a.abmnlabmdata.yh * int.Parse(a.currentY.Trim()) / height;
  
                int matchingW = a.abmnlabmdata.xw * int.Parse(a.currentW.Trim()) / width;

                int matchingH = a.abmnlabmdata.yh * int.Parse(a.currentH.Trim()) / height;

                if (t_score > a.abmnlabmdata.iT_externalWeightCut)
                {
                    outputRecord(a.f.getDirectory(localPath),
                               a.f.getFileName(localPath),
                               a.f.getIDFromFileName(finalName),
                               t_score,
                               "" + matchingX,
                               "" + matchingY,
                               "" + matchingW,
                               "" + matchingH,
                               a.currentR);
                }
            }
            catch (Exception e)
            {
                a.appendText(e.ToString() + "\n");

                return false;
            }

            return true;
        }

        /// <summary>
        /// 1:1 counterpart with the same scaling. The caller supplies the ID, path and name, and
        /// any score above zero is kept instead of being compared with the external cut.
        /// </summary>
        private bool step5_report(String ID, String path, String name)
        {
            int width = a.imagePacket.normalizationW;
            int height = a.imagePacket.normalizationH;

            try
            {
                long t_score = long.Parse(a.currentScore.Trim());
           
                int matchingX = a.abmnlabmdata.xw * int.Parse(a.currentX.Trim()) / width;

                int matchingY = a.abmnlabmdata.yh * int.Parse(a.currentY.Trim()) / height;

                int matchingW = a.abmnlabmdata.xw * int.Parse(a.currentW.Trim()) / width;

                int matchingH = a.abmnlabmdata.yh * int.Parse(a.currentH.Trim()) / height;

                if (t_score > 0)
                {
                    outputRecord(path,
                               name,
                               ID,
                               t_score,
                               "" + matchingX,
                               "" + matchingY,
                               "" + matchingW,
                               "" + matchingH,
                               a.currentR);
                }
            }
            catch (Exception e)
            {
                a.appendText(e.ToString() + "\n");

                return false;
            }

            return true;
        }


        /// <summary>
        /// Adds one value to each field for an accepted hit, turning the score into text.
        /// </summary>
        private void outputRecord(String matchingDir, String matchingFileName, String matchingID,
                                 long matchingScore,
                                 String x, String y, String w, String h, 
                                 String r)
        {

            out63.addImagePath(matchingDir);
            out63.addImageName(matchingFileName);
            out63.addImageID(matchingID);
 
          
            out63.addScore(""+matchingScore);

            out63.addX("" + x);
            out63.addY("" + y);
            out63.addW("" + w);
            out63.addH("" + h);

            out63.addR("" + r);
      

        }
    }

    class abmNeuralLayerSearch : abmNeuralLayerSearchLow
    {

        public abmNeuralLayerSearch(NeuralNetLayer a1)
            : base(a1)
        {
        }
    
        /////////////////////////////////////////////////////////////////////////////////
        public Results_1N80.Results_1N findMatch1N(String[] sDir, int fCode)
        {
            if(a.canPrint)
                a.appendText("search (  string [] sDir )\n");

            out63.clear();

            if (!step1_check(sDir))
            {
                return out63;
            }

            if (!step2_search(sDir,fCode))
            {
                return out63;
            }

            return out63;
        }
  
        public Results_1N80.Results_1N findMatch1N(String[] sDir)
        {
            return findMatch1N(sDir, 0);

        }
        private void test(String[] sDir)
        {
            for(int i = 0; i<sDir.Length; i++)
            {
                
                a.appendText("" + sDir[i] + "\n");
            }
        }

        /// <summary>
        /// Checks, in order: the network is trained, sDir is not null, and each filter in TRAINED
        /// mode is itself trained. The first failure is printed even with canPrint off, and it ends
        /// the check. An empty array passes.
        /// </summary>
        public bool step1_check(String []sDir)
        {
            if (a.canPrint)
                a.appendText("1. Check Neural Training\n");

            if (!a.isTrained())
            {
                a.appendText(" Please train the neural network first!\n");

                return false;
            }

            if (a.canPrint)
                a.appendText("2. Check Search Dir\n");

            if (sDir == null)
            {
                a.appendText(" Please enter a search cource.\n");

                return false;
            }

            if (a.canPrint)
                a.appendText("3. Check Bio supervised learning\n");

            if (a.bf70.getBioFilterMode() == a.a.TRAINED)
            {
                if (!a.bf70.isTrained())
                {
                    a.appendText("Your setting requires BioFilter to be trained! \n");

                    return false;
                }
       
            }

            if (a.canPrint)
                a.appendText("4. Check neural filter supervised learning\n");

            if (a.nf70.getNeuralFilterMode() == a.a.TRAINED)
            {
                if (!a.nf70.isTrained())
                {
                    a.appendText("Your setting requires NeuralFilter to be trained! \n");

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same flow as findMatch1N for one bitmap; out63 is cleared first and returned whether or
        /// not the search succeeds.
        /// </summary>
        public Results_1N80.Results_1N search11(System.Drawing.Bitmap img, int fCode)
        {
            if (a.canPrint)
                a.appendText("search11(Bitmap img, int fCode)\n");

            out63.clear();

            if (!step1_check11(img))
            {
                return out63;
            }

            if (!step2_search11(img, fCode))
            {
                return out63;
            }

            return out63;
        }

        public Results_1N80.Results_1N search11(System.Drawing.Bitmap img)
        {
            return search11(img, 0);
        }

        public bool step1_check11(System.Drawing.Bitmap img)
        {
            if (a.canPrint)
                a.appendText("1.1 Check Neural Training\n");

            if (!a.isTrained())
            {
                a.appendText(" Please train the neural network first!\n");

                return false;
            }

            if (a.canPrint)
                a.appendText("1.2. Check Search source\n");

            if (img == null)
            {
                a.appendText(" Please enter a search cource.\n");

                return false;
            }

            if (a.canPrint)
                a.appendText("1.3. Check Bio supervised learning\n");

            if (a.bf70.getBioFilterMode() == a.a.TRAINED)
            {
                if (!a.bf70.isTrained())
                {
                    a.appendText("Your setting requires BioFilter to be trained! \n");

                    return false;
                }

            }

            if (a.canPrint)
                a.appendText("1.4. Check neural filter supervised learning\n");

            if (a.nf70.getNeuralFilterMode() == a.a.TRAINED)
            {
                if (!a.nf70.isTrained())
                {
                    a.appendText("Your setting requires NeuralFilter to be trained! \n");

                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Does not test isTrained itself. step2_searchNM trains the network on each key, and the
        /// findMatch1N call that follows runs step1_check, which does test it.
        /// </summary>
        public bool step1_checkNM(String[] keyList, String[] libraryList)
        {
            if (a.canPrint)
                a.appendText("1.1 Check Neural Training\n");
    
            if (a.canPrint)
                a.appendText("1.2. Check Search Dir\n");

            if (keyList == null)
            {
                a.appendText(" Please enter a search cource.\n");

                return false;
            }

            if (libraryList == null)
            {
                a.appendText(" Please enter a search cource.\n");

                return false;
            }

            if (a.canPrint)
                a.appendText("3. Check Bio supervised learning\n");

            if (a.bf70.getBioFilterMode() == a.a.TRAINED)
            {
                if (!a.bf70.isTrained())
                {
                    a.appendText("Your setting requires BioFilter to be trained! \n");

                    return false;
                }

            }

            if (a.canPrint)
                a.appendText("4. Check neural filter supervised learning\n");

            if (a.nf70.getNeuralFilterMode() == a.a.TRAINED)
            {
                if (!a.nf70.isTrained())
                {
                    a.appendText("Your setting requires NeuralFilter to be trained! \n");

                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Writes the key, then for each match its path and name joined with no separator as a link
        /// line and its score as plain text. The final empty write becomes "&lt;hr&gt;" in both
        /// HTML reports.
        /// </summary>
        private bool step5_reportNM(String key, Results_1N80.Results_1N results)
        {
            appendText1("" + key);

            for (int i = 0; i < results.getNumberOfMatches(); i++)
            {
                this.appendText1("" + results.getImagePath(i) + results.getImageName(i));

                appendText2("" + results.getScore(i)); 
            }

            appendText1("");

            return true;
        }

        /// <summary>
        /// Opens the text report at fnb and builds the HTML names by replacing everything from the
        /// last dot. For example, "out/result.txt" gives "out/result.htm" and "out/result.html",
        /// and "report" with no dot simply gets each suffix appended. Returns false at the first
        /// writer that fails to open.
        /// </summary>
        private bool open(String fnb)
        {
            bool status = abmf.open(fnb);

            if (!status)
            {
                return false;
            }

            int i = fnb.LastIndexOf(".");

            if (i < 0)
            {
                i = fnb.Length;
            }

            String fnb1 = fnb.Substring(0, i) + ".htm";

            status = abmf1.open(fnb1);

            if (!status)
            {
                return false;
            }

            abmf1.print("<html>");

            abmf1.print("<body>");

            String fnb2 = fnb.Substring(0, i) + ".html";

            status = abmf2.open(fnb2);

            if (!status)
            {
                return false;
            }

            abmf2.print("<html>");

            abmf2.print("<body>");

            return true;

        }

        /// <summary>
        /// Writes the closing tags and closes all three writers even when an earlier close fails.
        /// Returns true only if all three closes succeed.
        /// </summary>
        private bool close()
        {

            bool b1 = abmf.outputClose();

            abmf1.print("</body>");

            abmf1.print("</html>");

            bool b2 = abmf1.outputClose();

            abmf2.print("</body>");

            abmf2.print("</html>");

            bool b3 = abmf2.outputClose();

            if (b1)
            {
                if (b2)
                {
                    if (b3)
                    {
                        return true;
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// Trains on each key and, if training succeeds, searches the whole library. The results
        /// are the shared out63, so they are reported before the next key clears them. Keys whose
        /// training fails, or whose results report a false status, add nothing. If open fails, the
        /// writers are closed and false is returned.
        /// </summary>
        private bool step2_searchNM(String[] keyList, String[] libraryList, String fnb)
        {
            bool flag = false;

            a.setText("NeuralNet Filter Matching:\n Query Set + Target Set...\n");

            sb = new StringBuilder();

            flag = open(fnb);

            if (!flag)
            {
                flag = close();

                return false;
            }

            try
            {
  
                Results_1N80.Results_1N results = null;

                for (int i = 0; i < keyList.Length; i++)
                {
                    flag = a.train(keyList[i]);

                    if (flag)
                    {

                        // findMatch1N reruns step1_check and, with canPrint off, resets the
                        // display for each key.
                        results = this.findMatch1N(libraryList, 0);

                        if (results.getStatus())
                        {
                            step5_reportNM(keyList[i], results);
                        }

                    }

                }
            }
            catch (Exception e)
            {
                a.appendText(e.ToString() + "\n");

                return false;
            }

            a.appendText(fnb + " generated!\n");

            flag = close();

            if (!flag)
            {
                return false;
            }
            return true;


        }

        /// <summary>
        /// Runs the N:M checks and then the search. c1File names the text report, and the two HTML
        /// reports take its base name.
        /// </summary>
        public bool findMatchNM(String[] keyList, String[] libraryList, String c1File)
        {
            if(a.canPrint)
                a.appendText("findMatchNM (string [] fileList1, string [] fileList2, string c1File)");

            if (!step1_checkNM(keyList, libraryList))
            {
                return false;
            }

            if (!step2_searchNM(keyList, libraryList, c1File))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as the other overload, except that each key is trained only on the x, y, w, h
        /// region.
        /// </summary>
        private bool step2_searchNM(String[] keyList, String[] libraryList, 
            int x, int y, int w, int h,
            String fnb)
        {
            bool flag = false;

            a.setText("NeuralNet Filter Matching:\n Query Set + Target Set...\n");

            sb = new StringBuilder();

            flag = open(fnb);

            if (!flag)
            {
                flag = close();

                return false;
            }

            try
            {

                Results_1N80.Results_1N results = null;

                for (int i = 0; i < keyList.Length; i++)
                {
                    flag = a.train(keyList[i],x,y,w,h);

                    if (flag)
                    {

                        results = this.findMatch1N(libraryList, 0);

                        if (results.getStatus())
                        {
                            step5_reportNM(keyList[i], results);
                        }

                    }

                }
            }
            catch (Exception e)
            {
                a.appendText(e.ToString() + "\n");

                return false;
            }

            a.appendText(fnb + " generated!\n");

            flag = close();

            if (!flag)
            {
                return false;
            }
            return true;


        }

        /// <summary>
        /// The same region applies to every key.
        /// </summary>
        public bool findMatchNM(String[] keyList, String[] libraryList,
            int x, int y, int w, int h, 
            String c1File)
        {
            if (a.canPrint)
                a.appendText("findMatchNM (string [] fileList1, string [] fileList2, string c1File)");

            if (!step1_checkNM(keyList, libraryList))
            {
                return false;
            }

            if (!step2_searchNM(keyList, libraryList, 
                x, y, w, h, 
                c1File))
            {
                return false;
            }

            return true;
        }
 
    }
}
