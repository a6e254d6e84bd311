namespace Engine_Help
{
    // The weight rule of the two-layer matcher: the net's (peldador7467)
    internal class WeightClassTwolayer : Peldador.PolyApplet63.peldador7467
    {
    }
}
