using System;
using System.IO;
using System.Windows.Forms;

namespace Peldador.Example
{
    // The library's example: a form whose box receives Predictor63's messages and
    // the prediction of the next row of the data file named on the command line.
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var form = new Form { Text = "Predictor63", Width = 640, Height = 480 };
            var box = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
            form.Controls.Add(box);

            string data = Path.GetFullPath(args.Length > 0 ? args[0] : "data.txt");
            var p = new Peldador.PolyApplet63.Predictor63.Predictor63(box);
            p.PredictorTrainName = data;
            p.OutputName = Path.Combine(Path.GetDirectoryName(data), "prediction.txt");
            if (p.predictorBinaryLinearPlusReal())
                box.AppendText("\n" + File.ReadAllText(p.OutputName));

            Application.Run(form);
        }
    }
}
