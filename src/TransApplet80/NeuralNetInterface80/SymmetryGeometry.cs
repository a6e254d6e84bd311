using System;
using Peldador.TransApplet80.NeuralNetInterface80;
using Peldador.PolyApplet63;

namespace Peldador.TransApplet80.NeuralNetInterface80
{
    /// <summary>
    /// Symmetry computations on the neural network pixel arrays.
    /// </summary>
    internal class SymmetryGeometry
    {
        /// <summary>
        /// Peldador neural network instance.
        /// </summary>
        NeuralNetParameters gd;

        /// <summary>
        /// Installs the translated copies.
        /// </summary>
        TrainFileReader trn;

        /// <summary>
        /// Constructor for the Peldador NN instance.
        /// </summary>
        /// <param name="gd">The NN instance.</param>
        public SymmetryGeometry(NeuralNetParameters gd)
        {
            this.gd = gd;
            this.trn = new TrainFileReader(gd);
        }

        /// <summary>
        /// Convert the pixel into coordinate value of x dimension in NN.
        /// </summary>
        /// <param name="p">The pixel value in NN.</param>
        /// <returns>Coordinate x dimension value.</returns>
        protected int ptox(int p)
        {
            int x = (p - gd.bm_SymStart) % gd.bm_SymxDim;
            return x;
        }

        /// <summary>
        /// Convert the pixel into coordinate value of y dimension in NN.
        /// </summary>
        /// <param name="p">The pixel value in NN.</param>
        /// <returns>Coordinate y dimension value.</returns>
        protected int ptoy(int p)
        {
            int y = (p - gd.bm_SymStart) / gd.bm_SymxDim;
            return y;
        }

        /// <summary>
        /// Convert the coordinate (x, y) into pixel value in NN.
        /// </summary>
        /// <param name="x">The coordinate x dimension value.</param>
        /// <param name="y">The coordinate y dimension value.</param>
        /// <returns>The pixel value in NN.</returns>
        protected int xytop(int x, int y)
        {
            int p = gd.bm_SymStart + x + y * gd.bm_SymxDim;
            return p;
        }

        /// <summary>
        /// Calculate the minimum x dimension on 1D.
        /// </summary>
        /// <param name="temp">The pixel array.</param>
        /// <returns>The minimum x dimension.</returns>
        protected int xmin1D(char[] temp)
        {
            if (temp[gd.bm_SymStart] >= '1')     // zero xmin
                return 0;

            int p, k1, sw;
            int ex = 0;
            for (p = gd.bm_SymStart; p <= gd.bm_SymEnd; p++)
                ex = ex + temp[p] - 48;
            if (ex == 0) return 0;      // empty, no sazygi

            int i_1 = gd.bm_SymEnd - gd.bm_SymStart;
            k1 = 0;
            sw = 0;
            for (p = 0; p <= i_1; p++)
            {
                if ((sw == 0) && temp[gd.bm_SymStart + p] == '0')
                {
                    k1 = p;
                }
                else
                {
                    sw = 1;
                }
            }
            return k1 + 1;
        }

        /// <summary>
        /// Calculate the maximum x dimension on 1D.
        /// </summary>
        /// <param name="temp">The pixel array.</param>
        /// <returns>The maximum x dimension.</returns>
        protected int xmax1D(char[] temp)
        {
            int p, k1, sw;
            int i1 = gd.bm_SymEnd - gd.bm_SymStart;
            if (temp[gd.bm_SymEnd] >= '1') return i1;  //zero xmax
            // empty, no sazygi
            int ex = 0;
            for (p = gd.bm_SymStart; p <= gd.bm_SymEnd; p++) ex = ex + temp[p] - 48;
            if (ex == 0) return i1;  // empty, no sazygi

            k1 = i1;
            sw = 0;
            for (p = i1; p >= 0; p--)
            {
                if ((sw == 0) && (temp[gd.bm_SymStart + p] == '0'))
                {
                    k1 = p;
                }
                else
                {
                    sw = 1;
                }
            }
            return k1 - 1;
        }
        
        /// <summary>
        /// Calculate the column summation based on the pixel array.
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        protected int columnsum(char[] temp, int x)
        {
            int sum = 0;
            for (int y = 0; y < gd.bm_SymyDim; y++)
            {
                int p = xytop(x, y);
                sum = sum + temp[p] - 48;
            }
            return sum;
        }

        /// <summary>
        /// Calculate the row summation based on the pixel array.
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected int rowsum(char[] temp, int y)
        {
            int sum = 0;
            for (int x = 0; x < gd.bm_SymxDim; x++)
            {
                int p = xytop(x, y);
                sum = sum + temp[p] - 48;
            }
            return sum;
        }

        /// <summary>
        /// Calculate the minimum x dimension on 2D.
        /// </summary>
        /// <param name="temp">The pixel array.</param>
        /// <returns>The minimum x dimension.</returns>
        public int xmin2D(char[] temp)
        {
            if (columnsum(temp, 0) > 0)
                return 0;

            int p, k1, sw;
            int ex = 0;
            for (p = gd.bm_SymStart; p <= gd.bm_SymEnd; p++)
                ex = ex + temp[p] - 48;
            if (ex == 0) return 0;      // empty, no sazygi

            k1 = 0;
            sw = 0;
            for (p = 0; p < gd.bm_SymxDim; p++)
            {
                if ((sw == 0) && (columnsum(temp, p) == 0))
                {
                    k1 = p;
                }
                else
                {
                    sw = 1;
                }
            }
            return k1 + 1;
        }

        /// <summary>
        /// Calculate the maximum x dimension on 2D.
        /// </summary>
        /// <param name="temp">The pixel array.</param>
        /// <returns>The maximum x dimension.</returns>
        public int xmax2D(char[] temp)
        {
            if (columnsum(temp, gd.bm_SymxDim - 1) > 0)
                return (gd.bm_SymxDim - 1);
            int p, k1, sw;
            int ex = 0;
            for (p = gd.bm_SymStart; p <= gd.bm_SymEnd; p++)
                ex = ex + temp[p] - 48;
            if (ex == 0) return (gd.bm_SymxDim - 1);  //zero xmax. empty, no sazygi

            k1 = gd.bm_SymxDim - 1;
            sw = 0;
            for (p = k1; p >= 0; p--)
            {
                if ((sw == 0) && (columnsum(temp, p) == 0))
                {
                    k1 = p;
                }
                else
                {
                    sw = 1;
                }
            }
            return k1 - 1;
        }

        /// <summary>
        /// Calculate the minimum y dimension on 2D.
        /// </summary>
        /// <param name="temp">The pixel array.</param>
        /// <returns>The minimum y dimension.</returns>
        public int ymin2D(char[] temp)
        {
            if (rowsum(temp, 0) > 0)
                return 0;

            int p, k1, sw;
            int ex = 0;
            for (p = gd.bm_SymStart; p <= gd.bm_SymEnd; p++) ex = ex + temp[p] - 48;
            // empty, no sazygi
            if (ex == 0) return 0;

            k1 = 0;
            sw = 0;
            for (p = 0; p < gd.bm_SymyDim; p++)
            {
                if ((sw == 0) && (rowsum(temp, p) == 0))
                {
                    k1 = p;
                }
                else
                {
                    sw = 1;
                }
            }
            return k1 + 1;
        }

        /// <summary>
        /// Calculate the maximum y dimension on 2D.
        /// </summary>
        /// <param name="temp">The pixel array.</param>
        /// <returns>The maximum y dimension.</returns>
        public int ymax2D(char[] temp)
        {
            if (rowsum(temp, gd.bm_SymyDim - 1) > 0)
                return (gd.bm_SymyDim - 1);
            int p, k1, sw;
            int ex = 0;
            for (p = gd.bm_SymStart; p <= gd.bm_SymEnd; p++)
                ex = ex + temp[p] - 48;
            if (ex == 0) return (gd.bm_SymyDim - 1); // empty, no sazygi
            k1 = gd.bm_SymyDim - 1;
            sw = 0;
            for (p = k1; p >= 0; p--)
            {
                if ((sw == 0) && (rowsum(temp, p) == 0))
                {
                    k1 = p;
                }
                else
                {
                    sw = 1;
                }
            }
            return k1 - 1;
        }

        /// <summary>
        /// Translation in x dimension on 1D.
        /// </summary>
        /// <param name="position">The pixel array</param>
        /// <returns>0 if succeed</returns>
        protected int xtranslation1D(char[] position)
        {
            char[] etemp, temp;
            int SIZE = 65000;
            etemp = new char[SIZE];
            temp = new char[SIZE];

            int smallest = xmin1D(position);
            int largest = xmax1D(position);
            int i, j;
            int repetition = gd.bm_SymxDim - largest + smallest;

            etemp = new char[SIZE];
            temp = new char[SIZE];

            int N = gd.N;
            for (i = 0; i < N; ++i)
            {
                etemp[i] = temp[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }
                if (i > gd.bm_SymEnd)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }

                if (i < gd.bm_SymStart + smallest)
                {
                    continue;
                }
                etemp[i - smallest] = position[i];
            }

            for (j = 0; j < repetition; ++j)
            {
                for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; ++i)
                {
                    temp[i] = '0';
                }
                for (i = gd.bm_SymStart; i <= gd.bm_SymEnd - repetition + 1; ++i)
                {
                    temp[i + j] = etemp[i];
                }
                installCopy(temp);
            }

            return 0;
        }

        /// <summary>
        /// Translation in x dimension on 2D.
        /// </summary>
        /// <param name="position">The pixel array</param>
        /// <returns>0 if succeed</returns>
        protected int xtranslation2D(char[] position)
        {
            char[] etemp, temp;
            int SIZE = 65000;
            etemp = new char[SIZE];
            temp = new char[SIZE];

            int smallest, largest, x, y, id_x, i, j, repetition;
            int N = gd.N;

            smallest = xmin2D(position);
            largest = xmax2D(position);
            repetition = gd.bm_SymxDim - largest + smallest;
            for (i = 0; i < N; ++i)
            {
                etemp[i] = temp[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }
                if (i > gd.bm_SymEnd)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }
                if (i < gd.bm_SymStart + smallest)
                {
                    continue;
                }


                x = ptox(i);
                y = ptoy(i);
                x = x - smallest;
                id_x = xytop(x, y);
                etemp[id_x] = position[i];
            }
            for (j = 0; j < repetition; ++j)
            {
                for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; ++i)
                {
                    temp[i] = '0';
                }
                for (i = 0; i <= gd.bm_SymxDim - repetition; ++i)
                {

                    for (y = 0; y < gd.bm_SymyDim; ++y)
                    {
                        x = i + j;
                        temp[xytop(x, y)] = etemp[xytop(i, y)];
                    }
                }
                installCopy(temp);

            }

            return 0;
        }

        /// <summary>
        /// Translation in y dimension on 2D.
        /// </summary>
        /// <param name="position">The pixel array</param>
        /// <returns>0 if succeed</returns>
        protected int ytranslation2D(char[] position)
        {
            char[] etemp, temp;
            int SIZE = 65000;
            etemp = new char[SIZE];
            temp = new char[SIZE];

            int N = gd.N;
            int smallest, largest, x, y, id_x, i, j, repetition;
            smallest = ymin2D(position);
            largest = ymax2D(position);
            repetition = gd.bm_SymyDim - largest + smallest;
            for (i = 0; i < N; ++i)
            {
                etemp[i] = temp[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }
                if (i > gd.bm_SymEnd)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }
                if (i < gd.bm_SymStart + smallest * gd.bm_SymxDim)
                {
                    continue;
                }
                x = ptox(i);
                y = ptoy(i);
                y = y - smallest;
                id_x = xytop(x, y);
                etemp[id_x] = position[i];
            }
            for (j = 0; j < repetition; ++j)
            {
                for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; ++i)
                {
                    temp[i] = '0';
                }
                for (i = 0; i <= gd.bm_SymyDim - repetition; ++i)
                {

                    for (x = 0; x < gd.bm_SymxDim; ++x)
                    {
                        y = i + j;
                        temp[xytop(x, y)] = etemp[xytop(x, i)];
                    }

                }
                installCopy(temp);

            }

            return 0;
        }

        /// <summary>
        /// Translation in both x and y dimensions on 2D.
        /// </summary>
        /// <param name="position">The pixel array</param>
        /// <returns>0 if succeed</returns>
        protected int xytranslation2D(char[] position)
        {
            char[] etemp, temp;
            int SIZE = 65000;
            etemp = new char[SIZE];
            temp = new char[SIZE];

            int xsmallest = xmin2D(position);
            int xlargest = xmax2D(position);
            int ysmallest, ylargest, x, y, id_x, id_y, i, j, k;
            int xrepetition = gd.bm_SymxDim - xlargest + xsmallest;
            ysmallest = ymin2D(position);
            ylargest = ymax2D(position);
            int yrepetition = gd.bm_SymyDim - ylargest + ysmallest;

            int N = gd.N;
            for (i = 0; i < N; ++i)
            {
                etemp[i] = temp[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }
                if (i > gd.bm_SymEnd)
                {
                    etemp[i] = temp[i] = position[i];
                    continue;
                }
                if (i < gd.bm_SymStart + ysmallest * gd.bm_SymxDim || ptox(i) < xsmallest)
                {
                    continue;
                }


                x = ptox(i);
                y = ptoy(i);
                x = x - xsmallest;
                y = y - ysmallest;
                id_x = xytop(x, y);
                etemp[id_x] = position[i];
            }
            for (j = 0; j < xrepetition; ++j)
            {
                for (k = 0; k < yrepetition; ++k)
                {
                    for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; ++i)
                    {
                        temp[i] = '0';
                    }
                    for (x = 0; x <= gd.bm_SymxDim - xrepetition; ++x)
                    {

                        for (y = 0; y <= gd.bm_SymyDim - yrepetition; ++y)
                        {
                            id_x = x + j;
                            id_y = y + k;
                            temp[xytop(id_x, id_y)] = etemp[xytop(x, y)];
                        }
                    }

                    installCopy(temp);
                    setText("\n");
                }

            }
            setText("\n");

            return 0;
        }

        /// <summary>
        /// Install a translated copy with its count of active neurons.
        /// </summary>
        /// <param name="c">The pixel array of the copy.</param>
        protected void installCopy(char[] c)
        {
            int sum = 0;
            for (int i = 0; i < gd.N; ++i)
            {
                if (c[i] >= '1') ++sum;
            }
            trn.InstallVector(sum, c);
        }

        /// <summary>
        /// Retrieve the Applet infomation.
        /// </summary>
        /// <returns>The Applet infomation.</returns>
        public string getAppletInfo()
        {
            return "http://peldador.com: What are you doing?";
        }

        /// <summary>
        /// Get the string version of this Applet.
        /// </summary>
        /// <returns></returns>
        public string toString()
        {
            return "http://peldador.com: What are you doing?";
        }

        /// <summary>
        /// Append the string into the text displayer in the applet.
        /// </summary>
        /// <param name="s"></param>
        protected void appendText(string s)
        {
            gd.display.AppendText(s);
        }

        /// <summary>
        /// Set the string into the text displayer in the applet.
        /// </summary>
        /// <param name="s"></param>
        protected void setText(string s)
        {
            gd.display.Text = s;
        }
    }
}
