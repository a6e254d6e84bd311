/*
 * Contract for a predictor that opens its training and output files and runs each linear (plus,
 * minus or zero, integer or real) or exponential prediction mode, returning success.
 */
namespace Peldador.PolyApplet63.Predictor63
{
    public interface I_Predictor63
    {
        bool openPredictorTrainFile();
        bool openOutputFile();

        bool predictorBinaryLinearPlusReal();
        bool predictorBinaryLinearPlusInt();

        bool predictorBinaryLinearMinusReal();
        bool predictorBinaryLinearMinusInt();

        bool predictorBinaryLinearZeroInt();
        bool predictorBinaryLinearZeroReal();

        bool predictorBinaryExpPlus();
        bool predictorBinaryExpMinus();
        bool predictorBinaryExpZero();
    }
}
