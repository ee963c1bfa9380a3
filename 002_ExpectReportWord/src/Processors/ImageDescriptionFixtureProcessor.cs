/*
 * Takes the text of an image description fixture's first row as a resource path, finds a matching
 * manifest resource in TargetAssembly and embeds it through the stream overload of AddImage. The
 * resource names are read once per processor and then reused. A path matching nothing is reported
 * on the console and adds nothing to the document.
 */
using System;
using System.Linq;

using Expect.Core;
using Expect.Core.Fixtures;
using System.Drawing;

using DocumentFormat.OpenXml.Packaging;
using WD = DocumentFormat.OpenXml.Wordprocessing;
using D = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml;
using DP = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Expect.Report.Word.Processors
{
    /// <summary>
    /// Process a description of images to be included.
    /// 
    /// Each resource description need to be store into "rows"
    /// 
    /// </summary>
    public class ImageDescriptionFixtureProcessor : DefaultProcessor, IProcessor<Expect.Core.Fixtures.ImageDescriptionFixture>
    {
        /// <summary>
        /// Resource names of TargetAssembly, loaded on the first Apply.
        /// </summary>
        string[] _assemblyRessources;
        public Func<string, string> ResolveStyle { get; set; }

        public override void Apply()
        {
            if (_assemblyRessources == null)
            {
                _assemblyRessources = TargetAssembly.GetManifestResourceNames();
            }

            // Only the first row is read, so the fixture needs at least one row.
            AddImage(this.Fixture.Rows[0].AsText());
        }

        void AddImage(string imageResourceName)
        {
            // sanitize
            string targetName = imageResourceName.Replace("\\", ".");
            targetName = targetName.Replace("/", ".");

            // An exact case-insensitive match wins, then the first name ending with the path. For
            // example, "images/logo.png" becomes "images.logo.png" and matches a resource ending
            // in ".images.logo.png".
            string ressourceName = _assemblyRessources.FirstOrDefault(r => string.Compare(r, targetName, true) == 0)
                        ??
                        _assemblyRessources.FirstOrDefault(r => r.EndsWith(targetName, StringComparison.OrdinalIgnoreCase));


            if (ressourceName != null)
            {
                using (var imageStream = TargetAssembly.GetManifestResourceStream(ressourceName))
                {
                    // The image is added with a null name, and the stream is closed after
                    // embedding.
                    Document.MainDocumentPart.AddImage(null, imageStream);
                }
            }
            else
            {
                Console.WriteLine("Image not found : " + imageResourceName);
            }
        }
    }
}
