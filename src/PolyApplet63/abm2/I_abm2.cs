/*
 * Declares an internal interface whose parameterless members each report success as a bool. The
 * members cover opening the train, retrain, recognition and output files and the predictor and
 * decision-maker files. They also cover encoding and decoding for a predictor and a decision maker
 * in the BinaryLinear Plus, Minus and Zero, PolyLinear and BinaryExp variants. Decode members for
 * the linear variants come in Real and Int pairs, while the three BinaryExp decode members have no
 * such pair.
 */
namespace Peldador.PolyApplet63.abm2
{
    interface I_abm2
    {
        bool openAbmTrainFile();

        bool openAbmRetrainFile();

        bool openAbmRecognitionFile();

        bool openOutputFile();

        bool openPredictorTrainFile();

        bool openDecisionMakerTrainFile();

        bool openDecisionMakerRecoFile();

        /// <summary>
        /// Only the predictor has BinaryExp encode and decode members; the decision-maker members
        /// cover the linear variants alone.
        /// </summary>
        bool decisionMakerEncodeBinaryLinearPlus();

        bool decisionMakerEncodeBinaryLinearMinus();

        bool decisionMakerEncodeBinaryLinearZero();

        bool decisionMakerEncodePolyLinear();

        bool predictorEncodeBinaryLinearPlus();

        bool predictorEncodeBinaryLinearMinus();

        bool predictorEncodeBinaryLinearZero();

        bool predictorEncodePolyLinear();

        bool predictorEncodeBinaryExpPlus();

        bool predictorEncodeBinaryExpMinus();

        bool predictorEncodeBinaryExpZero();

        bool decisionMakerDecodeBinaryLinearPlusReal();

        bool decisionMakerDecodeBinaryLinearPlusInt();

        bool decisionMakerDecodeBinaryLinearMinusReal();

        bool decisionMakerDecodeBinaryLinearMinusInt();

        bool decisionMakerDecodeBinaryLinearZeroReal();

        bool decisionMakerDecodeBinaryLinearZeroInt();

        bool decisionMakerDecodePolyLinearReal();

        bool decisionMakerDecodePolyLinearInt();

        bool predictorDecodeBinaryLinearPlusReal();

        bool predictorDecodeBinaryLinearPlusInt();

        bool predictorDecodeBinaryLinearMinusReal();

        bool predictorDecodeBinaryLinearMinusInt();

        bool predictorDecodeBinaryLinearZeroInt();

        bool predictorDecodeBinaryLinearZeroReal();

        bool predictorDecodePolyLinearReal();

        bool predictorDecodePolyLinearInt();

        bool predictorDecodeBinaryExpPlus();

        bool predictorDecodeBinaryExpMinus();

        bool predictorDecodeBinaryExpZero();
    }
}
