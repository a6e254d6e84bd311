/*
 * Declares a contract for comparing images given as signatures, file paths or bitmaps, either as
 * one pair or as one key against data named by files. Eight members return a Results_1N, and
 * training, findMatchNN and findMatchNM return a Boolean.
 */
using System;
using Peldador.TransApplet80.ImageSignature80;
using System.Drawing;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.NeuralFilter80
{
    public interface I_NeuralFilter
    {
        Boolean training(String a1_txt, String match_txt);

        /// <summary>
        /// Each of these three overloads takes the same two inputs, given in a different form.
        /// </summary>
        Results_1N findMatch11(ImageSignature80.ImageSignature80 sig1, ImageSignature80.ImageSignature80 sig2);
        Results_1N findMatch11(String path1, String path2);
        Results_1N findMatch11(Bitmap left, Bitmap right);
        
        /// <summary>
        /// Each findMatch1N overload takes one key and two file names.
        /// </summary>
        Results_1N findMatch1N(ImageSignature80.ImageSignature80 sig, String a1File, String b1File);
        Results_1N findMatch1N(String keyuPath, String a1File, String b1File);
        Results_1N findMatch1N(Bitmap keyImage, String a1File, String b1File);

        Results_1N findMatch1NSort(String b1File);
        
        Boolean findMatchNN(String a1File, String b1File);
        Boolean findMatchNM(String a1File, String a2File, String b1File);

        /// <summary>
        /// This overload takes the same inputs as the signature overload above, plus an int limit.
        /// </summary>
        Results_1N findMatch1N(ImageSignature80.ImageSignature80 sig, String a1File, string b1File, int searchLimit);

    }

}
