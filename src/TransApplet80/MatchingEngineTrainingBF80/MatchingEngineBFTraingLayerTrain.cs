/*
 * Wraps a training object and a quick loader around shared training data, loads any saved
 * structure at construction, and records whether training succeeded in the inherited trained flag.
 * The train, retrain, reverse and multiple-train calls pass their work to the training object and
 * overwrite that flag with its result. setScale needs trained to be true; it copies the raw
 * radius, relative radius and type arrays into the scaled copy, scaling the radii by (100 + scale)
 * percent. check reports which scaled array is still missing, and text output is forwarded to the
 * object passed to the constructor.
 */
using System;
namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    public class MatchingEngineBFTraingLayer : MatchingEngineBFTraingLayerData
    {
        internal MatchingEngineTrainingBF80 a;

        internal MatchEngineTrainingBFObject trainingObject;
        internal QuickLoadBF quickLoad;

        /// <summary>
        /// Both helpers are built with a reference to this layer before loading, since the loader
        /// is handed this instance; trained starts as whatever loadDataStructure returns, using the
        /// loader's own default filename.
        /// </summary>
        public MatchingEngineBFTraingLayer(MatchingEngineTrainingBF80 a1)
        {
            a = a1;
            trainingObject = new MatchEngineTrainingBFObject(this);
            quickLoad = new QuickLoadBF(this);
            trained = quickLoad.loadDataStructure();
        }

        public MatchingEngineBFTraingLayer(MatchingEngineTrainingBF80 a1, string newDataFolder)
        {
            a = a1;
            trainingObject = new MatchEngineTrainingBFObject(this);
            quickLoad = new QuickLoadBF(this);
            // The filename must be set before loadDataStructure runs, so that the load reads
            // p5.txt from the given folder instead of the default location.
            quickLoad.filename = System.IO.Path.Combine(newDataFolder, "p5.txt");
            trained = quickLoad.loadDataStructure();
        }

        /// <summary>
        /// Returns the code of the first missing scaled array, checked in the order radius,
        /// relativeRadius, type (-3, -4, -5), or 0 when all three exist, as they do after a
        /// successful setScale.
        /// </summary>
        internal int check()
        {
            if (trainData_Scaled.radius == null)
                return (-3);
            if (trainData_Scaled.relativeRadius == null)
                return (-4);
            if (trainData_Scaled.type == null)
                    return (-5);

            return 0;
        }

        /// <summary>
        /// Needs a trained layer and all three raw arrays; a missing one returns false, with a
        /// message only in the not-trained and missing-radius cases. The length comes from radius
        /// alone, so a shorter relativeRadius or type array throws inside the try and is reported
        /// as an index error with false.
        /// </summary>
        internal bool setScale()
        {
            if (!trained)
            {
                appendText("Not Trained!\n");
                return false;
            }
            if (trainData.radius == null)
            {
                appendText("Training Scaling fails!\n");
                return false;
            }
            if (trainData.relativeRadius == null)
            {
                return false;
            }
            if (trainData.type == null)
            {
                return false;
            }
            try
            {
                int radiusM = trainData.radius.Length;
                trainData_Scaled.radius = new int[radiusM];
                trainData_Scaled.relativeRadius = new int[radiusM];
                trainData_Scaled.type = new int[radiusM];
                trainData_Scaled.M = radiusM;
                for (int i = 0; i < radiusM; i++)
                {
                    if (canPrint)
                    {
                        appendText(" " + trainData.radius[i]);
                    }
                    // A scale from 0 to 100 multiplies by (100 + scale) / 100 in integer
                    // arithmetic: radius 50 with scale 20 gives 50 * 120 / 100 = 60, while radius
                    // 7 with scale 10 gives 770 / 100 = 7. Any scale outside that range copies the
                    // value unchanged.
                    if (getBioFilterScale() >= 0 && getBioFilterScale() <= 100)
                    {
                        trainData_Scaled.radius[i] = trainData.radius[i] * (100 + getBioFilterScale()) / 100;
                    }
                    else
                    {
                        trainData_Scaled.radius[i] = trainData.radius[i] ;
                    }
                }
                if (canPrint)
                    appendText("\n");
                if (canPrint)
                { 
                    for (int i = 0; i < radiusM; i++)
                    {
                        appendText(" " + trainData_Scaled.radius[i]);
                    }
                }
                if (canPrint)

                    appendText("\n");

                for (int i = 0; i < radiusM; i++)
                {
                    if (canPrint)
                    {
                        appendText(" " + trainData.relativeRadius[i]);
                    }
                    // Same percentage rule as for the radii; the type is copied unscaled in the
                    // same pass.
                    if (getBioFilterScale() >= 0 && getBioFilterScale() <= 100)
                    {
                        trainData_Scaled.relativeRadius[i] = trainData.relativeRadius[i] * (100 + getBioFilterScale()) / 100;
                    }
                    else
                    {
                        trainData_Scaled.relativeRadius[i] = trainData.relativeRadius[i] ;
                    }
                    trainData_Scaled.type[i] = trainData.type[i];
                }
                if (canPrint)
                    appendText("\n");
                if (canPrint)
                { 
                    for (int i = 0; i < radiusM; i++)
                    {
                        appendText(" " + trainData_Scaled.relativeRadius[i]);
                    }
                }
                if (canPrint)
                    appendText("\n");
   
                if (canPrint)
                { 
                    for (int i = 0; i < radiusM; i++)
                    {
                        appendText(" " + trainData_Scaled.type[i]);
                    }
                }
                if (canPrint)
                    appendText("\n");
               if (canPrint)
                { 
                    for (int i = 0; i < radiusM; i++)
                    {
                        appendText(" " + trainData_Scaled.type[i]);
                    }
                }
                if (canPrint)
                    appendText("\n");
            }
            catch
            {
                appendText("BioFilter: Array Index Out Of Bound!\n");
                return false;
            }


            return true;
        }

        /// <summary>
        /// Every training overload overwrites trained with its outcome, so a failed call makes
        /// later setScale calls refuse until a training succeeds.
        /// </summary>
        public bool train(string inputTemplates, string matchFile)
        {
            trained = trainingObject.train(inputTemplates, matchFile);
            return trained;
        }
        
        /// <summary>
        /// With a tCode the call goes to the training object's trainWithoutSaving instead of train.
        /// </summary>
        public bool train(string inputTemplates, string matchFile,int tCode)
        {
            trained = trainingObject.trainWithoutSaving(inputTemplates, matchFile,tCode);
            return trained;
        }

        public bool retrain(string inputTemplates, string matchFile)
        { 
            trained = trainingObject.retrain(inputTemplates, matchFile);
            return trained;
        }
        public bool retrain(string inputTemplates, string matchFile, int tCode)
        {
            trained = trainingObject.retrainWithoutSaving(inputTemplates, matchFile, tCode);
            return trained;
        }
        /// <summary>
        /// Unlike the training calls, this leaves trained untouched and only returns the training
        /// object's result.
        /// </summary>
        public bool DeleteTrainAndSave()
        {
            bool deleted = trainingObject.DeleteTrainAndSave();
            return deleted;
        }

        public bool reverseTrain(string inputTemplates, string matchFile)
        {
            trained = trainingObject.reverseTrain(inputTemplates, matchFile);
            return trained;
        }

        public bool multipleTrain(string inputFolder)
        {
            trained = trainingObject.multipleTrain(inputFolder);
            return trained;
        }

        /// <summary>
        /// Output goes only through the object given to the constructor.
        /// </summary>
        internal void appendText(string s)
        {
            a.appendText(s);
        }

        internal void setText(string s)
        {
            a.setText(s);
        }
    }

    /// <summary>
    /// check and setScale appear here, but in the layer class above they are internal, and that
    /// class does not list this interface.
    /// </summary>
    public interface I_MatchingEngineTrainingBF70
    {
        bool train(string templateFile, string matchFile);
        bool DeleteTrainAndSave();
        int check();
        bool setScale();
        MatchEngineTrainingBFObjectData getAbmbilsw();

        MatchEngineTrainingBFObjectData getAbmbilsw_Scaled();
    }
}
