/*
 * Fills a prepared PowerPoint package by using its first slide as a template. AddSlides clones
 * that template once per input slide, swaps in each slide's image and placeholder values, and can
 * fill a legend table with icon and description rows. It then deletes the template and saves.
 * AddTags instead writes a query name and a column of tag text boxes onto the first slide, and
 * GetQueryname reads that query name back. The fields hold the open document, the template slide
 * and a counter that names new parts, and they are set again by whichever public method opens the
 * file, so each public method must finish before another starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using A = DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Packaging;

namespace PrintReady
{
    public class PowerPointPrintReady
    {
        /// <summary>
        /// The open package; each public method opens it and closes it again before returning.
        /// </summary>
        private PresentationDocument m_document;
        /// <summary>
        /// First slide part of the package, used as the source that every new slide is copied from.
        /// </summary>
        private SlidePart m_slideTemplate;
        /// <summary>
        /// Counter appended to new slide and image part ids, e.g. "newSlide0"/"imgId0", then
        /// "newSlide1"/"imgId1"; reset to zero whenever a package is opened.
        /// </summary>
        private int m_slideId;

        /// <summary>
        /// The template stays at slide-list position 0 until SaveAndClosePresentation, so the slide
        /// built from slides[i] sits at position i+1 while legends are added.
        /// </summary>
        public void AddSlides(string exportFilePath, Slide[] slides, bool portrait)
        {
            // Put templates in xml format into the package.
            Initialize(exportFilePath);

            // Add the new slide into the slide list after the slide that you want to copy.

            for (int i = 0; i < slides.Length; ++i)
            {
                Image image = slides[i].Image;
                Image[] legends = slides[i].Legends;

                // Insert the slide image.
                AddNewSlide(m_document.PresentationPart, image.ImagePath, slides[i].Placeholders, portrait);

                // Slides without legends leave the table in their copy of the template untouched.
                if(legends != null)
                {
                    SlidePart slidePart = GetSlide(i+1);
                    AddLegends(slidePart, legends); // Add legends one below another
                }
            }

            // Removes the template slide, then saves and closes, so the output holds only the
            // generated slides.
            SaveAndClosePresentation();
        }


        /// <summary>
        /// Opens the package the same way Initialize does, replaces every text that is exactly
        /// "#Query#" with "#Query#" plus the query name, and stacks one text box per tag on the
        /// first slide.
        /// </summary>
        public SlidePart AddTags(string exportFilePath, List<string> tagList, string queryName)
        {
            // Open the prepared package.
            m_document = PresentationDocument.Open(exportFilePath, true);
            m_slideId = 0;

            // Already the template location is predefined where it is to be added, just get the template
            m_slideTemplate = m_document.PresentationPart.SlideParts.First();

            // Keeping the "#Query#" prefix in front of the name is what lets GetQueryname find and
            // strip it later.
            SetPlaceholder(m_slideTemplate, "#Query#", "#Query#" + queryName);

            // Where the shape should be
            Int64Value x = 100000;
            // Positions are in EMU; each tag moves down by 140000, so the third tag's top is at
            // 1000000 + 2 × 140000 = 1280000.
            Int64Value y = 1000000;
            // Shape ids count up for each tag from one past the highest id already on the slide,
            // and the shape name carries the same number.
            UInt32Value shapeId = m_slideTemplate.Slide.Descendants<NonVisualDrawingProperties>().Max(p => p.Id.Value) + 1;

            // Add the tags to the first page
            foreach (string tag in tagList)
            {
                var sp = new Shape();
                var nvSpPr = new NonVisualShapeProperties(new NonVisualDrawingProperties { Id = shapeId, Name = "ZALNEVEXTag" + shapeId }, new NonVisualShapeDrawingProperties() { TextBox = true }, new ApplicationNonVisualDrawingProperties());

                var shapeProp = new ShapeProperties();

                // Every tag box has the same fixed size and left edge; only Y changes per tag.
                var xfrm = new A.Transform2D(new A.Offset { X = x, Y = y }, new A.Extents { Cx = 1447800, Cy = 307777L });

                var prstGeom = new A.PresetGeometry(new A.AdjustValueList { }) { Preset = A.ShapeTypeValues.Rectangle };
                var noFill = new A.NoFill();

                shapeProp.Append(xfrm);
                shapeProp.Append(prstGeom);
                shapeProp.Append(noFill);

                var textBody = new TextBody();
                // Square wrap together with the ShapeAutoFit appended below makes the box resize
                // to its text.
                var bodyProp = new A.BodyProperties() { Wrap = A.TextWrappingValues.Square, RightToLeftColumns = false }; // It appends those extra tag for placeholder
                var autofit = new A.ShapeAutoFit(); // To wrap the shape size based on the text size

                bodyProp.Append(autofit);

                var lstStyle = new A.ListStyle();
                var paragraphTag = new A.Paragraph();
                var runTagName = new A.Run();
                // DrawingML font sizes are in hundredths of a point, so 1400 is 14 pt.
                var runPropTagName = new A.RunProperties() { Language = "en-US", FontSize = 1400, Dirty = false, SmartTagClean = false };


                var solidFillTagName = new A.SolidFill();
                var schemeClrTagName = new A.SchemeColor() { Val = A.SchemeColorValues.Dark1 };
                // Luminance values are in thousandths of a percent, so 50000 darkens the scheme
                // colour to 50%.
                var lumModTagName = new A.LuminanceModulation() { Val = 50000 };

                schemeClrTagName.Append(lumModTagName);
                solidFillTagName.Append(schemeClrTagName);
                runPropTagName.Append(solidFillTagName);

                var textTagName = new A.Text();
                textTagName.Text = tag;

                runTagName.Append(runPropTagName);
                runTagName.Append(textTagName);

                // End-of-paragraph properties use the same size with a background-based colour,
                // which affects only an empty trailing position, not the tag text.
                var endPropBlank = new A.EndParagraphRunProperties() { Language = "en-US", FontSize = 1400, Dirty = false };

                var solidFillBlank = new A.SolidFill();
                var schemeClrBlank = new A.SchemeColor() { Val = A.SchemeColorValues.Background1 };
                var lumModBlank = new A.LuminanceModulation() { Val = 50000 };

                schemeClrBlank.Append(lumModBlank);
                solidFillBlank.Append(schemeClrBlank);
                endPropBlank.Append(solidFillBlank);

                paragraphTag.Append(runTagName);
                paragraphTag.Append(endPropBlank);

                textBody.Append(bodyProp);
                textBody.Append(lstStyle);
                textBody.Append(paragraphTag);

                sp.Append(nvSpPr);
                sp.Append(shapeProp);
                sp.Append(textBody);

                m_slideTemplate.Slide.CommonSlideData.ShapeTree.Append(sp);

                y += 140000;
                // Keeps shape ids and names unique within the slide for the next tag.
                shapeId++;
            }

            // Save the package.
            m_document.PresentationPart.Presentation.Save();
            // The slide part is still returned after the package is closed.
            m_document.Close();

            return this.m_slideTemplate;
        }


        /// <summary>
        /// Returns the name stored by AddTags, or an empty string when no text on the first slide
        /// starts with "#Query#".
        /// </summary>
        public string GetQueryname(string filePath)
        {
            string queryName = String.Empty;

            // Open the prepared package.
            Initialize(filePath);

           
            var texts = m_slideTemplate.Slide.Descendants<A.Text>();
            foreach(A.Text text in texts)
            {
                // Only texts that begin with the marker count; a marker later in a text is
                // ignored.
                if(text.Text.IndexOf("#Query#") == 0) // starts with query due to the 7 chars inserted at the start
                {
                    // Skips the seven marker characters, e.g. "#Query#Sales" gives "Sales"; the
                    // first match wins.
                    queryName = text.Text.Substring(7);
                    break;
                }
            }

            // Closed without saving, since nothing was changed.
            m_document.Close();

            return queryName;
        }




        // Initialize the powerpoint metadata values
        private void Initialize(string exportFilePath)
        {   
            // Opens the file for writing and resets the part counter; AddNewSlide and GetSlide
            // depend on the fields set here.
            m_document = PresentationDocument.Open(exportFilePath, true);
            m_slideId = 0;

            // Already the template location is predefined where it is to be added, just get the template
            m_slideTemplate = m_document.PresentationPart.SlideParts.First();
        }

       
        // Add the legends to each slide
        private void AddLegends(SlidePart slidePart, Image[] legends)
        {
            // Get the table from the slide
            A.Table table = GetTable(slidePart, 1);

            // Image part ids are this base plus a random starting number, incremented per legend
            // so ids within one call differ.
            var idBase = "imageRelId";

            Random rnd = new Random();
            int suffix = rnd.Next();

            // Height is read from the last row before any row is removed, so new rows match the
            // existing row size even when the table has one row.
            Int64Value rowHeight = table.Descendants<A.TableRow>().LastOrDefault().Height;

            // The row content for the legends
            RemoveRowAt(table, 0);

            foreach (Image image in legends)
            {
                // The legend file's bytes are written as-is into a part declared as GIF.
                ImagePart imagePart = slidePart.AddImagePart(ImagePartType.Gif, idBase + suffix);
    
                var tableRow = new A.TableRow() { Height = rowHeight };

                long imageWidthEMU = 0;
                long imageHeightEMU = 0;

                GenerateImagePart(imagePart, image.ImagePath, ref imageWidthEMU, ref imageHeightEMU);

                // Each row pairs an image cell that shows the legend as its fill with a text cell
                // carrying the description at 10 pt.
                tableRow.Append(
                    this.CreateDrawingCell(idBase + suffix, 1000, imageWidthEMU, imageHeightEMU),
                    this.CreateTextCell(image.ImageDesc, 1000));

                table.Append(tableRow);

                suffix++; // To make image unique
            }
        }

        /// <summary>
        /// Looks up a slide by zero-based position in the presentation's slide list and returns
        /// null when the position is past the end.
        /// </summary>
        private SlidePart GetSlide(int slideIndex)
        {
            SlidePart slidePart = null;
            PresentationPart presentationPart = m_document.PresentationPart;
            Presentation presentation = presentationPart.Presentation;
            OpenXmlElementList slideIds = presentation.SlideIdList.ChildElements;

            if (slideIndex < slideIds.Count)
            {
                string relId = (slideIds[slideIndex] as SlideId).RelationshipId;
                slidePart = presentationPart.GetPartById(relId) as SlidePart;
            }

            return slidePart;
        }



        /// <summary>
        /// Detaches the template from the slide list by matching its relationship id, then removes
        /// the part itself.
        /// </summary>
        private void DeleteTemplateSlide()
        {
            var slideIdList = m_document.PresentationPart.Presentation.SlideIdList;
            string templateId = m_document.PresentationPart.GetIdOfPart(m_slideTemplate);

            //Find the slide and delete it.
            foreach (SlideId slide in slideIdList.ChildElements)
            {
                if (slide.RelationshipId.Value.Equals(templateId))
                    slideIdList.RemoveChild<SlideId>(slide);
            }
            m_document.PresentationPart.DeletePart(m_slideTemplate);
            m_document.PresentationPart.Presentation.Save();

        }


        /// <summary>
        /// Must run last in AddSlides, because deleting the template shifts every slide position
        /// that GetSlide relies on.
        /// </summary>
        private void SaveAndClosePresentation()
        {
            // Remove the source slides
            DeleteTemplateSlide();
            m_document.PresentationPart.Presentation.Save();
            m_document.Close();
        }


        /// <summary>
        /// Matches only text elements whose whole text equals the placeholder; the list is built
        /// first so rewriting texts does not disturb the search.
        /// </summary>
        private void SetPlaceholder(SlidePart slidePart, string placeholder, string value)
        {
            // Get the shape to replace from the slide.
            List<A.Text> textList = slidePart.Slide.Descendants<A.Text>().Where(t => t.Text.Equals(placeholder)).ToList();

            // Change the phrase to something else.
            foreach (A.Text text in textList)
                text.Text = value;
        }


        /// <summary>
        /// Does nothing when no template was loaded; otherwise appends one new slide to the end of
        /// the slide list.
        /// </summary>
        private void AddNewSlide(PresentationPart parent, string imagePath, Placeholder[] placeholders, bool portrait)
        {
            if (m_slideTemplate == null) return;

            // Add the new slide into the slide list after the slide that you want to copy.
            SlidePart slidePart = parent.AddNewPart<SlidePart>("newSlide" + m_slideId);

            // Create the slide by copying content and XML parts from the original slide.
            using (Stream templateStream = m_slideTemplate.GetStream(FileMode.Open))
                slidePart.FeedData(templateStream);
            // The layout and image parts are attached under the template's own relationship ids,
            // so references in the copied slide XML still resolve.
            slidePart.AddPart(m_slideTemplate.SlideLayoutPart, m_slideTemplate.GetIdOfPart(m_slideTemplate.SlideLayoutPart));

            foreach (ImagePart i in m_slideTemplate.ImageParts)
            {
                slidePart.AddPart(i, m_slideTemplate.GetIdOfPart(i));
            }

            // Size of the picture taken from its pixel size and resolution
            long width;
            long height;

            using (System.Drawing.Image imgTemp = System.Drawing.Image.FromFile(imagePath))
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(imgTemp))
            {
                // The copy does not always keep the file's resolution, so it is taken over.
                bitmap.SetResolution(imgTemp.HorizontalResolution, imgTemp.VerticalResolution);
                // Pixels divided by dots per inch gives inches, and 914400 EMU make one inch; e.g.
                // 960 px at 96 dpi gives 10 in = 9144000 EMU.
                width = (long)(bitmap.Width / bitmap.HorizontalResolution * 914400f);
                height = (long)(bitmap.Height / bitmap.VerticalResolution * 914400f);
            }

            // Add the actual image into the newly copied page
            ImagePart imgPart = slidePart.AddImagePart(ImagePartType.Jpeg, "imgId" + m_slideId);
            // The file is stored as the new slide's JPEG part under "imgId" plus the counter.
            using (FileStream fileStream = new FileStream(imagePath, FileMode.Open))
            {
                imgPart.FeedData(fileStream);
            }

            A.Blip imageBlip = null;

            foreach (DocumentFormat.OpenXml.Presentation.Picture pic in slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Picture>())
            {
                // Only pictures whose alt-text description contains "#Image#" are retargeted; each
                // is resized to the image's natural size and pointed at the new image part.
                if (pic.NonVisualPictureProperties.NonVisualDrawingProperties.Description != null  && pic.NonVisualPictureProperties.NonVisualDrawingProperties.Description.Value.Contains("#Image#"))
                {
                    // Aspect locking is turned off before the extents are overwritten.
                    pic.NonVisualPictureProperties.NonVisualPictureDrawingProperties.PictureLocks.NoChangeAspect = false;
                    pic.ShapeProperties.Transform2D.Extents.Cx = width;
                    pic.ShapeProperties.Transform2D.Extents.Cy = height;
                    imageBlip = pic.BlipFill.Blip;
                    imageBlip.Embed = "imgId" + m_slideId;
                }
            }

            if (placeholders != null)
            {
                // Clean up placeholders
                foreach (Placeholder placeholder in placeholders)
                {
                    SetPlaceholder(slidePart, placeholder.Name, placeholder.Value);
                }
            }
            slidePart.Slide.Save();

            //Get the slideIdList element
            var slideIdList = parent.Presentation.SlideIdList;

            //Find the highest id in the current list
            uint maxSlideId = 1;
            // Starting from 1, the new id is one above the largest id present, e.g. ids 256 and
            // 257 give 258, and an empty list gives 2.
            foreach (SlideId slideId in slideIdList.ChildElements)
            {
                if (slideId.Id > maxSlideId)
                    maxSlideId = slideId.Id;
            }

            maxSlideId++;

            //Create new slide id element
            SlideId newSlideId = new SlideId();
            newSlideId.Id = maxSlideId;
            newSlideId.RelationshipId = parent.GetIdOfPart(slidePart);

            //Add new slide id to list of slides
            slideIdList.Append(newSlideId);

            // Advances the counter so the next slide's part ids differ from this one's.
            m_slideId++;
        }


        /// <summary>
        /// tableIndex is a zero-based position among the slide's graphic frames, so 1 selects the
        /// second frame and takes the first table inside it.
        /// </summary>
        private A.Table GetTable(SlidePart slidePart, int tableIndex)
        {
            A.Table table = null;

            // Slide -> Shape Tree -> Graphic Frame
            // Slide -> Shape Tree -> Graphic Frame -> Graphic -> Graphic Data -> Table
            // Slide -> Shape Tree -> Graphic Frame -> Table Container -> Table -> Table Rows
            CommonSlideData slideData = slidePart.Slide.Descendants<CommonSlideData>().FirstOrDefault();
            ShapeTree shapeTree = slideData.Descendants<ShapeTree>().FirstOrDefault();
            GraphicFrame frame = shapeTree.Descendants<GraphicFrame>().ElementAt(tableIndex);
            A.Graphic graphic = frame.Descendants<A.Graphic>().FirstOrDefault();
            A.GraphicData graphicData = graphic.Descendants<A.GraphicData>().FirstOrDefault();
            table = graphicData.Descendants<A.Table>().FirstOrDefault();
            return table;
        }

        /// <summary>
        /// Returns the text of the first run in the cell at zero-based row and column.
        /// </summary>
        private string GetContent(A.Table table, int row, int column)
        {
            string content = string.Empty;
            A.TableRow tr = table.Descendants<A.TableRow>().ElementAt(row);
            A.TableCell tc = tr.Descendants<A.TableCell>().ElementAt(column);
            A.TextBody tb = tc.Descendants<A.TextBody>().FirstOrDefault();
            A.Paragraph p = tb.Descendants<A.Paragraph>().FirstOrDefault();
            A.Run r = p.Descendants<A.Run>().FirstOrDefault();
            A.Text text = r.Descendants<A.Text>().FirstOrDefault();
            content = text.Text;
            return content;
        }

        /// <summary>
        /// Detaches the row at the zero-based position from the table.
        /// </summary>
        private void RemoveRowAt(A.Table table, int row)
        {
            A.TableRow tr = table.Descendants<A.TableRow>().ElementAt(row);
            tr.Remove();
        }

        /// <summary>
        /// Builds a borderless cell holding one run of text at the given size.
        /// </summary>
        private A.TableCell CreateTextCell(string text, Int32Value fontSize)
        {
            A.TableCell tc = new A.TableCell(
                new A.TextBody(
                    new A.BodyProperties(),
                    new A.Paragraph(
                        new A.Run(
                            new A.RunProperties()
                            {
                                FontSize = fontSize
                            },
                            new A.Text(text)))),
                new A.TableCellProperties(
                    new A.NoFill()));
            return tc;
        }

        /// <summary>
        /// Builds a cell with an empty paragraph whose fill is the image referenced by relId,
        /// stretched with a 20% inset on each side, since fill rectangle offsets are in thousandths
        /// of a percent.
        /// </summary>
        private A.TableCell CreateDrawingCell(string relId, Int32Value fontSize,  long imageWidthEMU, long imageHeightEMU)
        {
            A.TableCell tc = new A.TableCell(
                new A.TextBody(
                    new A.BodyProperties(),
                    new A.ListStyle(),
                    new A.Paragraph(
                        new A.EndParagraphRunProperties() {  FontSize = fontSize })),
                new A.TableCellProperties(
                    new A.BlipFill(
                        new A.Blip() { Embed = relId },
                        new A.Stretch(
                            new A.FillRectangle() 
                            { 
                            Left = 20000,  
                            Top = 20000,
                            Right = 20000,
                            Bottom = 20000 
                            })) { Dpi = 0, RotateWithShape = true })); 

            return tc;
        }


        // Create the graphics
        private void GenerateImagePart(OpenXmlPart part, string imageFilePath, ref long imageWidthEMU, ref long imageHeightEMU)
        {
            // The file is read fully into memory once: a bitmap built from the bytes supplies the
            // EMU size by the same pixels-per-inch rule as AddNewSlide, and the unchanged bytes
            // are then written into the part.
            byte[] imageData;
            System.Drawing.Bitmap bitmap;

            using (FileStream fileStream = File.OpenRead(imageFilePath))
            {
                imageData = new byte[fileStream.Length];
                fileStream.Read(imageData, 0, imageData.Length);
                bitmap = new System.Drawing.Bitmap(new MemoryStream(imageData));
            }

            imageWidthEMU = (long)(bitmap.Width / bitmap.HorizontalResolution * 914400f);
            imageHeightEMU = (long)(bitmap.Height / bitmap.VerticalResolution * 914400f);
            bitmap.Dispose();

            using (BinaryWriter dataWriter = new BinaryWriter(part.GetStream()))
            {
                dataWriter.Write(imageData);
                dataWriter.Flush();
            }
        }
    }
}
