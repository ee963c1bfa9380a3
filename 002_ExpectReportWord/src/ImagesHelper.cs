/*
 * Embeds images into a Word main document part. Each image gets its own image part plus a centred
 * paragraph holding an inline drawing that points at that part. The three public entry points take
 * a file path, a Bitmap or a stream. Each one detects the format with GetImageType, creates an
 * image part of that type and fills it with the image bytes. It then calls the four-argument
 * AddImage, which builds the drawing markup and appends it to the body. The part must exist first,
 * because the drawing refers to it by relationship id.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using WD = DocumentFormat.OpenXml.Wordprocessing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DP = DocumentFormat.OpenXml.Drawing.Pictures;
using D = DocumentFormat.OpenXml.Drawing;
using A = DocumentFormat.OpenXml.Drawing;
using System.IO;

namespace Expect.Report.Word
{
    static class ImagesHelper
    {
        /// <summary>
        /// Compares the Guid of the format the bitmap was decoded from against six known formats
        /// and returns the matching Open XML part type. Any other format throws
        /// InvalidOperationException before any part is added.
        /// </summary>
        public static ImagePartType GetImageType(this Bitmap bmp)
        {
            if (bmp.RawFormat.Guid == ImageFormat.Bmp.Guid) return ImagePartType.Bmp;
            if (bmp.RawFormat.Guid == ImageFormat.Gif.Guid) return ImagePartType.Gif;
            if (bmp.RawFormat.Guid == ImageFormat.Icon.Guid) return ImagePartType.Icon;
            if (bmp.RawFormat.Guid == ImageFormat.Jpeg.Guid) return ImagePartType.Jpeg;
            if (bmp.RawFormat.Guid == ImageFormat.Png.Guid) return ImagePartType.Png;
            if (bmp.RawFormat.Guid == ImageFormat.Tiff.Guid) return ImagePartType.Tiff;

            throw new InvalidOperationException("Unknown image format");
        }

        /// <summary>
        /// Decodes the file as a Bitmap only to learn its format and size. The part receives the
        /// file's own bytes, not a re-encoding.
        /// </summary>
        public static void AddImage(this MainDocumentPart mainpart, string filename)
        {
            byte[] bytes;
            Bitmap image = null;

            using (var strm = File.OpenRead(filename))
            {
                bytes = new byte[strm.Length];
                strm.Read(bytes, 0, bytes.Length);
                // Rewinds after the read so the Bitmap decoder starts at the first byte.
                strm.Position = 0;
                image = new Bitmap(strm);

                // The part is declared in the format that the file holds.
                ImagePart imagePart = mainpart.AddImagePart(image.GetImageType());
                // Rewinds again because decoding moved the position, and FeedData copies from the
                // current position.
                strm.Position = 0;
                imagePart.FeedData(strm);

                AddImage(mainpart, filename, image, imagePart);
                // The bitmap is only needed for its format and size, so it is released once the
                // drawing is built.
                image.Dispose();
            }
        }

        /// <summary>
        /// Re-encodes the bitmap in its own RawFormat into a memory stream and feeds that to the
        /// part. The caller keeps the bitmap, which is not disposed here.
        /// </summary>
        public static void AddImage(this MainDocumentPart mainpart, string name, Bitmap image)
        {
            ImagePart imagePart = mainpart.AddImagePart(image.GetImageType());
            using (var strm = new MemoryStream())
            {
                image.Save(strm, image.RawFormat);
                // Save leaves the position at the end, so it is reset before copying into the
                // part.
                strm.Position = 0;
                imagePart.FeedData(strm);
            }

            AddImage(mainpart, name, image, imagePart);
        }

        /// <summary>
        /// Decodes the stream for format and size, then rewinds it to copy the original bytes into
        /// the part. The stream must be seekable and start at the image's first byte. The caller
        /// keeps ownership of the stream.
        /// </summary>
        public static void AddImage(this MainDocumentPart mainpart, string name, Stream strm)
        {
            Bitmap image = new Bitmap(strm);
            ImagePart imagePart = mainpart.AddImagePart(image.GetImageType());
            strm.Position = 0;
            imagePart.FeedData(strm);

            AddImage(mainpart, name, image, imagePart);
            image.Dispose();
        }

        public static string GraphicDataUri = "http://schemas.openxmlformats.org/drawingml/2006/picture";

        /// <summary>
        /// The same width and height go into both the inline extent and the picture transform. The
        /// blip's Embed holds the relationship id of imagePart, so the part must already belong to
        /// mainpart.
        /// </summary>
        public static void AddImage(this MainDocumentPart mainpart, string name, Bitmap image, ImagePart imagePart)
        {
            // Pixels divided by dots per inch give inches, and 914400 EMU make an inch. For
            // example, 192 px at 96 dpi gives 2.0 in, which is 1828800 EMU after the cast
            // truncates.
            long width = (long)((image.Width / image.HorizontalResolution) * 914400);
            long height = (long)((image.Height / image.VerticalResolution) * 914400);

            Paragraph paragraph = new Paragraph(
                  new ParagraphProperties(
                    new Justification() { Val = JustificationValues.Center }),
              new Run(
               new WD.Drawing(
                new DW.Inline(
                  new DW.Extent() { Cx = width, Cy = height },
                  new DW.EffectExtent()
                  {
                      LeftEdge = 19050L,
                      TopEdge = 0L,
                      RightEdge = 9525L,
                      BottomEdge = 0L
                  },
                  new DW.DocProperties()
                  {
                      // Each image has its own part, so the count of parts gives each drawing its own id.
                      Id = (UInt32Value)(uint)mainpart.ImageParts.Count(),
                      Name = "Inline Text Wrapping Picture",
                      Description = GraphicDataUri
                  },
                  new DW.NonVisualGraphicFrameDrawingProperties(
                      new A.GraphicFrameLocks() { NoChangeAspect = true }),
                  new A.Graphic(
                    new A.GraphicData(
                      new DP.Picture(
                        new DP.NonVisualPictureProperties(
                          new DP.NonVisualDrawingProperties()
                          {
                              Id = (UInt32Value)0U,
                              Name = name
                          },
                          new DP.NonVisualPictureDrawingProperties()),
                        new DP.BlipFill(
                          new A.Blip()
                          {
                              Embed = mainpart.GetIdOfPart(imagePart)
                          },
                          new A.Stretch(
                            new A.FillRectangle())),
                        new DP.ShapeProperties(
                          new A.Transform2D(
                            new A.Offset() { X = 0L, Y = 0L },
                            new A.Extents() { Cx = width, Cy = height }),
                          new A.PresetGeometry(
                            new A.AdjustValueList()
                          )
                          { Preset = A.ShapeTypeValues.Rectangle }))
                    )
                    { Uri = GraphicDataUri
                    })
                )
                {
                    // Zero distances leave no extra gap between the inline picture and the text
                    // around it.
                    DistanceFromTop = (UInt32Value)0U,
                    DistanceFromBottom = (UInt32Value)0U,
                    DistanceFromLeft = (UInt32Value)0U,
                    DistanceFromRight = (UInt32Value)0U
                }))
             );
            // The paragraph is added at the end of the body, so images appear in call order after
            // whatever was already written.
            mainpart.Document.Body.Append(paragraph);
        }
    }
}
