/*
 * The contract for a neural-net image matcher. It trains or retrains from a bitmap or a file path,
 * on the whole image or on an x, y, w, h segment. It then matches one image or a list, and the N-N
 * and N-M forms report only success.
 */
using Peldador.TransApplet80.Results_1N80;
using System.Drawing;
namespace Peldador.TransApplet80.NeuralNet80
{
    public interface I_NeuralNetFilter
    {

        bool train(Bitmap img);

        bool train(string sPath);

        bool train( Bitmap img, int x, int y, int w, int h );

        bool train(string sPath, int x, int y, int w, int h);

        bool retrain(Bitmap img);

        bool retrain( string sPath );

        bool retrain(Bitmap img, int x, int y, int w, int h);

        bool retrain( string sPath, int x, int y, int w, int h );


        Results_1N findMatch11(Bitmap img1);

        Results_1N findMatch11( string path1 );

        Results_1N findMatch1N( string[] fileList );

        bool findMatchNN( string[] fileList, string c1File );

        bool findMatchNM( string[] keyList, string[] libraryList,
            string c1File);

        Results_1N findMatch1N( string[] fileList, int fCode );

        Results_1N findMatch11(Bitmap img1, int fCode);




    }
}
