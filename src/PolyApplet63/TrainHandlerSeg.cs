using System;
using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.PolyApplet63
{
    class TrainHandlerSeg
    {
        public const int SymxTranslation1D = 1;
        public const int SymxScaling1D = 2;
        public const int SymxyTranslation2D = 3;
        public const int SymxyScaling2D = 4;
        public const int SymzRotate2D = 5;
        public const int SymzRotatexyScaling2D = 6;
        NeuralNetParametersSeg gd;
        TrainFileReaderSeg trn;
        SymmetryTrainerSeg sh;
        UserDataTestSeg tu;

        public  TrainHandlerSeg(NeuralNetParametersSeg gd)
        {
            this.gd = gd;
            this.trn = new TrainFileReaderSeg(gd);
            this.tu = new UserDataTestSeg(gd);
            this.sh = new SymmetryTrainerSeg(gd);
        }

        public void SymmetryTrain(int iSym, int sum, char[] position)
        {
            switch (iSym)
            {
                case SymxTranslation1D:
                    sh.bm_SymxTranslation1D(sum, position);
                    break;
                case SymxyTranslation2D:
                    sh.bm_Symxytranslation2D(sum, position);
                    break;
                case SymxScaling1D:
                    sh.bm_SymxScaling1D(sum, position);
                    break;
                case SymxyScaling2D:
                    sh.bm_SymxyScaling2D(sum, position);
                    break;
                case SymzRotate2D:
                    sh.bm_SymzRotate2D(sum, position);
                    break;
                case SymzRotatexyScaling2D:
                    sh.bm_SymzRotatexyScaling2D(sum, position);
                    break;
                default:
                    break;
            }
        }

        public int bm_trainSym(int iSym)
        {
            int val;
            int sum;
            char[] position = new char[65000];
            // reinitialize train file 

            if (tu.bm_trainDtest() != 0)
            {
                error("Training Class: Please Test Training File");
                return 1;
            }

            trn.OpenTrainFile();
            trn.Clear();

            // Initial seek to skip comments and train file neuron size
            trn.SkipComment();

            trn.ReadN(1);

            if (gd.N > 1000000)
            {
                trn.CloseTrainFile();
                return 2;
            }

            // Loop to read all input vectors
            try
            {
                val = gd.Instream.ReadByte();

                while ((val < '0' || val > '9') && val != -1)
                {
                    val = gd.Instream.ReadByte();
                }

                while (val != -1)
                {
                    // find next input vector , while storing them in vector
                    sum = trn.ReadOneVector((char)val, 0, position);

                    trn.InstallVector(sum, position);

                    // Supposedly in building bitmap, to prepare next input
                    // vector , while ignoring class, but ended store them in
                    // vector

                    val = gd.Instream.ReadByte();
                   
                    while ((val < '0' || val > '9') && val != -1)
                    {
                        val = gd.Instream.ReadByte();
                    } 

                    // Building bitmap
                    SymmetryTrain(iSym, sum, position);
                    // end of installing and building bitmap for training
                    // network
                }
            } // end reading all input vectors
            catch (System.IO.IOException ) {
                error("I/O Exception: Open Training/Retraining File");
            }
            trn.CloseTrainFile();
            
            return 0;
        }

        public int bm_retrain(int iSym)
        {
            int val;
            int sum;
            char[] position = new char[65000];
            int i = 0;
            int N = gd.N; // the trained N: the file test sets gd.N from the new file

            // reinitialize train file
            if (tu.bm_trainDtest() != 0)
            {
                error("Training Class: Please Test Retraining File");
                return 1;
            }

            if (gd.bm_order.IsEmpty())
            {
               
                return 2;
            }

            trn.OpenRetrainFile();
            // Set index for order list to beginning of train array
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            gd.bm_aux.Reset();

            // set bm_order list's index to the end of train array
            i = 0;
            while ((i = gd.bm_order.CurrentItem()) != NeuralNetParametersSeg.EOL)
            {
                gd.bm_order.Advance();
                gd.bm_index.AdvanceN(i * 2);
                gd.bm_aux.AdvanceN(5);
            }
            // move index to before the array delimiter
            gd.bm_order.backN(1);
            gd.bm_index.backN(1);
            gd.bm_aux.backN(1);

            // Initial seek to skip comments and retrain file neuron size
            trn.SkipComment();

            trn.ReadN(1);
            if (gd.N != N)
            {
                gd.N = N;
                trn.CloseRetrainFile();
                return 3;
            }

            // Loop to read all input vectors
            try
            {
                val = gd.Instream.ReadByte();
                
                while ((val < '0' || val > '9') && val != -1)
                {
                    val = gd.Instream.ReadByte();
                }

                while (val != -1)
                {
                    // find next input vector , while storing them in vector
                    sum = trn.ReadOneVector((char)val, 0, position);

                    trn.InstallVector(sum, position);

                    // Supposedly in building bitmap, to prepare next input
                    // vector , while ignoring class, but ended store them in
                    // vector

                    val = gd.Instream.ReadByte();
                   
                    while ((val < '0' || val > '9') && val != -1)
                    {
                        val = gd.Instream.ReadByte();
                    } // try read next integer

                    // Building bitmap
                    SymmetryTrain(iSym, sum, position);
                    // end of installing and building bitmap for training
                    // network
                }
            } // end reading all input vectors
            catch (System.IO.IOException ) {
                error("I/O Exception: Open Training/Retraining File");
            }

            trn.CloseRetrainFile();
            return 0;
        }

        
        public bool htrain33(int iSym, int sum, char[] position)
        {
            trn.Clear();

            trn.InstallVector(sum, position);
            SymmetryTrain(iSym, sum, position);

            gd.bm_order.InsertAfter(NeuralNetParametersSeg.EOL);

            return true;
        }

        public bool hretrain33(int iSym, int sum, char[] position)
        {
            // package add , set index for order list to beginning of train
            // array
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            gd.bm_aux.Reset();

            // set bm_order list's index to the end of train array
            int i;
            while ((i = gd.bm_order.CurrentItem()) != NeuralNetParametersSeg.EOL)
            {
                gd.bm_order.Advance();
                gd.bm_index.AdvanceN(i * 2);
                gd.bm_aux.AdvanceN(5);
            }
            // move index to before the array delimiter
            gd.bm_order.backN(1);
            gd.bm_index.backN(1);
            gd.bm_aux.backN(1);

            trn.InstallVector(sum, position);
            SymmetryTrain(iSym, sum, position);
            gd.bm_order.InsertAfter(NeuralNetParametersSeg.EOL);

            return true;
        }

        void error(string errorMsg)
        {
            appendText(errorMsg);
        }


        public string getAppletInfo()
        {
            return "http://vendor.example: What are you doing?";
        }

        public String toString()
        {
            return "http://vendor.example: What are you doing?";
        }

        // copies the text msg into the status display
        public void appendText(String s)
        {
            gd.appendText(s);
        }


        public void setText(String s)
        {
            gd.display.Text=s;
        }

    }

}
