using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.PolyApplet63
{
    /// <summary>
    /// Symmetry training of the Seg stack: the copies of SymmetryTrainer, made on a
    /// NeuralNetParameters that is given the block of the Seg global data before each
    /// vector, and installed by TrainFileReaderSeg, which also writes the place
    /// and the angle of each copy to gd.bm_aux.
    /// </summary>
    internal class SymmetryTrainerSeg : SymmetryTrainer
    {
        private NeuralNetParametersSeg gd;
        private NeuralNetParameters block;
        private TrainFileReaderSeg trn;

        public SymmetryTrainerSeg(NeuralNetParametersSeg gd)
            : this(gd, new NeuralNetParameters(gd.display))
        {
        }

        private SymmetryTrainerSeg(NeuralNetParametersSeg gd, NeuralNetParameters block)
            : base(block)
        {
            this.gd = gd;
            this.block = block;
            this.trn = new TrainFileReaderSeg(gd);
        }

        protected override void begin()
        {
            block.N = gd.N;
            block.bm_SymStart = gd.bm_SymStart;
            block.bm_SymEnd = gd.bm_SymEnd;
            block.bm_SymxDim = gd.bm_SymxDim;
            block.bm_SymyDim = gd.bm_SymyDim;
        }

        protected override void install(int sum, char[] c, int angle)
        {
            trn.InstallVector(sum, c, angle);
        }
    }
}
