namespace Engine_Help
{
    // The weight rule of the two-layer matcher: the net's (WeightRule)
    internal class WeightClassTwolayer : Peldador.PolyApplet63.WeightRule
    {
    }
}
