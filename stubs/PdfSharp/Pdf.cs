// Stand-in for PDFsharp's GDI+ build (PdfSharp.dll), part 3: PdfDocument and PdfPage, handed on
// to the served PdfSharpCore, which writes the file.
using System;
using PdfSharp.Drawing;
using Core = PdfSharpCore.Pdf;

namespace PdfSharp.Pdf
{
    /// <summary>
    /// A PDF document. Made with a file name, Close writes it there; otherwise Save does.
    /// </summary>
    public class PdfDocument : IDisposable
    {
        private readonly Core.PdfDocument core;
        private readonly string outputPath;

        public PdfDocument()
        {
            core = new Core.PdfDocument();
            Info = new PdfDocumentInformation(core.Info);
        }

        public PdfDocument(string filename) : this()
        {
            outputPath = filename;
        }

        public PdfDocumentInformation Info { get; }

        public int PageCount => core.PageCount;

        public PdfPage AddPage() => new PdfPage(core.AddPage());

        public void Save(string path) => core.Save(path);

        /// <summary>
        /// Writes the document to the file it was made with, and closes it.
        /// </summary>
        public void Close()
        {
            if (outputPath != null) core.Save(outputPath);
            core.Close();
        }

        public void Dispose() => core.Dispose();
    }

    public class PdfDocumentInformation
    {
        private readonly Core.PdfDocumentInformation core;

        internal PdfDocumentInformation(Core.PdfDocumentInformation core)
        {
            this.core = core;
        }

        public string Title
        {
            get => core.Title;
            set => core.Title = value;
        }

        public string Author
        {
            get => core.Author;
            set => core.Author = value;
        }

        public string Creator
        {
            get => core.Creator;
            set => core.Creator = value;
        }
    }

    /// <summary>
    /// A page; Size and Orientation set its width and height (in points).
    /// </summary>
    public class PdfPage
    {
        internal PdfPage(Core.PdfPage core)
        {
            Core = core;
        }

        internal Core.PdfPage Core { get; }

        public PageSize Size
        {
            get => Enum.TryParse(Core.Size.ToString(), out PageSize size) ? size : PageSize.Undefined;
            set => Core.Size = (PdfSharpCore.PageSize)Enum.Parse(typeof(PdfSharpCore.PageSize), value.ToString());
        }

        public PageOrientation Orientation
        {
            get => (PageOrientation)(int)Core.Orientation;
            set => Core.Orientation = value == PageOrientation.Landscape ? PdfSharpCore.PageOrientation.Landscape : PdfSharpCore.PageOrientation.Portrait;
        }

        public XUnit Width
        {
            get => XUnit.FromPoint(Core.Width.Point);
            set => Core.Width = PdfSharpCore.Drawing.XUnit.FromPoint(value.Point);
        }

        public XUnit Height
        {
            get => XUnit.FromPoint(Core.Height.Point);
            set => Core.Height = PdfSharpCore.Drawing.XUnit.FromPoint(value.Point);
        }
    }
}
