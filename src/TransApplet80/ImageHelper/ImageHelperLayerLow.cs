namespace Peldador.TransApplet80.ImageHelper
{
    /// <summary>
    /// 
    /// This class is a part of the Image Layer Data "Model."  Each Image 
    /// Layer is a "Presentation." The Layers while sealed and inaccessible
    /// is passed to the controller who can then choose which presentation 
    /// it wants to go with.  
    /// 
    /// Trans Applet 8.0 Engine
    /// 
    /// </summary>
    internal class ImageHelperLayerLow : ImageHelperLayerData
    {
        
    }
}
