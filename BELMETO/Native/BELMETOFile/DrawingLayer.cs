using System.Drawing;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// A drawing layer of a model: whether its contents are drawn, their colour and line weight.
    /// </summary>
    public class DrawingLayer
    {
        public string Name { get; set; } = "Default";

        public bool Draw { get; set; } = true;

        public Color Colour { get; set; } = Color.Black;

        public int Lineweight { get; set; } = 1;

        public DrawingLayer()
        {
        }

        public DrawingLayer(string name)
        {
            Name = name;
        }
    }
}
