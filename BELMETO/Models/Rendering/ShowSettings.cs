namespace BELMETO.Models.Rendering
{
    /// <summary>
    /// Display options handed along with a background model when it is drawn in a scene. The
    /// code passes it through (IDatasource views, BELMETOScene.RenderBackground) but reads no
    /// option from it; a DTM keeps its own Show* flags.
    /// </summary>
    public class ShowSettings
    {
    }
}
