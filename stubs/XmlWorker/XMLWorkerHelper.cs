// Stand-in for iTextSharp's XMLWorker (iTextSharp.tool.xml.XMLWorkerHelper), which NuGet does not
// serve: only the member the project calls. The served iTextSharp.LGPLv2.Core parses the HTML with
// its own HtmlWorker and adds what it reads to the open document.
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

namespace iTextSharp.tool.xml
{
    public class XMLWorkerHelper
    {
        private static readonly XMLWorkerHelper instancia = new XMLWorkerHelper();

        public static XMLWorkerHelper GetInstance()
        {
            return instancia;
        }

        /// <summary>Reads the HTML in the stream, in the given encoding, into the open document that the writer writes.</summary>
        public void ParseXHtml(PdfWriter writer, Document doc, Stream inp, Encoding charset)
        {
            using (var lector = new StreamReader(inp, charset))
            {
                new HtmlWorker(doc).Parse(lector);
            }
        }
    }
}
