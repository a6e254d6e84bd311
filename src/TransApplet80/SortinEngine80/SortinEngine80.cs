/*
 * Declares the contract for an engine that takes file paths through setters, then runs indexing,
 * sorting, sortedness checks and merging, each reporting its outcome as a bool.
 */
using System;
using System.Windows.Forms;

using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.SortinEngine80
{
    public interface I_SorintEngine
        {
        bool getStatus();
        bool setInputFile(String inputFile);
        bool setOutputIndexFile(String indexFile);
        bool setOutputLibraryFile(String outputFile);
        bool setOutputMergeFile(String outputFile);

        bool indexing();
        bool sorting();

        /// <summary>
        /// The two overloads test either a file named by path or an ImageLibrary already in memory.
        /// </summary>
        bool isSorted(String filename);
        bool isSorted(ImageLibrary testLib);
        /// <summary>
        /// Takes both input files and the output name as arguments rather than from the setters.
        /// </summary>
        bool merging(String file1, String file2, String outputMergeFileName1);
        }
}
