/*
 * Holds the colour, alpha, line type, line width and pen tables, loaded through a PenTableRead
 * that is given system, user and project paths. Pens are linked to the definition and
 * classification stores by the pen id in Guid "D" form. The four value tables and the pen table
 * must be read before boIsValid passes and a grid can be filled from this object. Pens refer to
 * value entries by id: penConvertedGet resolves those ids against the tables into a GDI+ pen, and
 * the preview methods draw either with that pen or from the tables directly. Adding and deleting
 * pens updates the store together with its definition or classification entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using iddsbsd;
using weldavik.bridge.attr;
using weldavik.bridge.definition;
using weldavik.bridge.classification;
using Pen = weldavik.bridge.attr.Pen;

namespace PenTableAdmin
{
    public class TableAdmin
    {
        /// <summary>
        /// Created with the object and given its paths in the constructor; all table reads, writes,
        /// new entries and pen deletions go through it.
        /// </summary>
        private PenTableRead m_tableRead = new PenTableRead();
        private weldavik.bridge.classification.Admin m_classificationAdmin;
        private weldavik.bridge.definition.Admin m_definitionAdmin;
        /// <summary>
        /// May be null, in which case penAddNew skips creating a definition item.
        /// </summary>
        private IWeldavikInternalIdWeldavik m_weldavikInternalId;

        public List<ColourValue> colourTable { get; private set; }
        public List<ColourValue> alphaTable { get; private set; }
        public List<LineTypeValue> lineTypeTable { get; private set; }
        public List<LineWidthValue> lineWidthTable { get; private set; }
        /// <summary>
        /// Unlike the value tables, this list can be replaced from outside, and grid deletion
        /// removes pens from it directly.
        /// </summary>
        public List<Pen> penTable { get; set; }

        public string sTableName { get; private set; }
        public string sTablePath { get; private set; }

        public TableAdmin(weldavik.bridge.classification.Admin classificationAdmin, weldavik.bridge.definition.Admin definitionAdmin, IWeldavikInternalIdWeldavik weldavikInternalId, string sSysPath, string sUserPath, string sProjectPath)
        {
            m_classificationAdmin = classificationAdmin;
            m_definitionAdmin = definitionAdmin;
            m_weldavikInternalId = weldavikInternalId;
            m_tableRead.vPathSet(sSysPath, sUserPath, sProjectPath);
        }

        public void vColourTableRead(string sTableName)
        {
            colourTable = m_tableRead.colourTableRead(sTableName);
        }

        public void vAlphaTableRead(string sTableName)
        {
            alphaTable = m_tableRead.alphaTableRead(sTableName);
        }

        public void vLineTypeTableRead(string sTableName)
        {
            lineTypeTable = m_tableRead.lineTypeTableRead(sTableName);
        }

        public void vLineWidthTableRead(string sTableName)
        {
            lineWidthTable = m_tableRead.lineWidthTableRead(sTableName);
        }

        /// <summary>
        /// Also records the table name and path, and boPenTableWrite refuses to write until a name
        /// has been set here.
        /// </summary>
        public void vPenTableRead(string sTableName, string sPath)
        {
            sTablePath = sPath;
            this.sTableName = sTableName;
            penTable = m_tableRead.tableRead(sTableName);
        }

        public bool boColourTableWrite()
        {
            if (m_tableRead != null)
                return m_tableRead.boColourTableWrite();
            return false;
        }

        public bool boPenTableWrite()
        {
            if (m_tableRead != null)
            {
                if (sTableName != null)
                    return m_tableRead.boTableWrite(penTable);
            }
            return false;
        }

        public Pen penAddNew()
        {
            // The reader creates the pen, and then a definition item with an empty name is
            // registered under "Pen" at the draw-order level, so the pen has an entry that can be
            // renamed later.
            Pen pen = m_tableRead.penNewGetAndAdd();
            if (pen != null && m_weldavikInternalId != null)
            {
                weldavik.bridge.definition.Item item = new weldavik.bridge.definition.Item(pen.id().ToString("D"), "", "");
                using (weldavik.bridge.definition.WriteAccess access = m_definitionAdmin.writeAccessGet("Pen"))
                {
                    access.vItemSet("Pen", item, weldavik.bridge.definition.Level.dlDrawOrder);
                }
            }
            return pen;
        }

        public void vColourAddNew(System.Drawing.Color color, string sColourName, weldavik.bridge.definition.Node definition)
        {
            // Unlike the other tables, the colour table is created on demand, so a colour can be
            // added before any read.
            if (colourTable == null)
                colourTable = new List<ColourValue>();
            ColourValue value = m_tableRead.colourNewGetAndAdd();
            if (value != null)
            {
                // The new entry takes all four channels from the given Color, alpha included.
                value.vFromArgbSet(color.A, color.R, color.G, color.B);
                colourTable.Add(value);
                // The definition node is keyed by the new value's id in "D" form and carries the
                // given colour name.
                definition.nodeAdd(value.id().ToString("D"), sColourName, "");
            }
        }

        public bool boPenDelete(Guid guid)
        {
            // The store's result is what gets returned, but the definition item and both
            // classification mappings are removed regardless, each only if its lock is obtained.
            bool boDeleted = m_tableRead.boPenDelete(guid);
            using (weldavik.bridge.definition.WriteAccess access = m_definitionAdmin.writeAccessGet("Pen"))
            {
                if(access.boLock(weldavik.bridge.definition.Level.dlDrawOrder))
                    access.vItemRemove(guid.ToString("D"), weldavik.bridge.definition.Level.dlDrawOrder);
            }
            using (weldavik.bridge.classification.WriteAccess writeAccess = m_classificationAdmin.writeAccessGet("Pen"))
            {
                // Under "Pen" the pen's mapping to its classified entry is removed, and under
                // "PenApplication" its mapping to the source.
                if (writeAccess.boLock(weldavik.bridge.cache.Level.dlDrawOrder))
                    writeAccess.vMappedToClassifiedRemove(guid.ToString("D"), weldavik.bridge.cache.Level.dlDrawOrder);
            }
            using (weldavik.bridge.classification.WriteAccess writeAccess = m_classificationAdmin.writeAccessGet("PenApplication"))
            {
                if (writeAccess.boLock(weldavik.bridge.cache.Level.dlDrawOrder))
                    writeAccess.vMappedToSourceRemove(guid.ToString("D"), weldavik.bridge.cache.Level.dlDrawOrder);
            }
            return boDeleted;
        }

        public Pen penGet(int iPenIndex)
        {
            // An index at or past the end gives null; a negative index throws from the list
            // indexer.
            if (iPenIndex < penTable.Count)
                return penTable[iPenIndex];
            return null;
        }

        public string sPenNameGet(Pen pen)
        {
            // Returns an empty string when there is no definition admin or no item for the pen.
            if(m_definitionAdmin != null)
            {
                weldavik.bridge.definition.Item item = m_definitionAdmin.itemGet("Pen", pen.id().ToString("D"));
                if (item != null)
                    return item.Name;
            }
            return "";
        }

        public void vPenNameSet(Pen pen, string sName)
        {
            if (m_definitionAdmin != null)
            {
                weldavik.bridge.definition.Item item = m_definitionAdmin.itemGet("Pen", pen.id().ToString("D"));
                // Creates the definition item if the pen has none yet, then stores it at the
                // draw-order level.
                if (item == null)
                    item = new weldavik.bridge.definition.Item(pen.id().ToString("D"), sName, "");
                else
                    item.Name = sName;

                using (weldavik.bridge.definition.WriteAccess access = m_definitionAdmin.writeAccessGet("Pen"))
                {
                    access.vItemSet("Pen", item, weldavik.bridge.definition.Level.dlDrawOrder);
                }
            }
        }

        public System.Drawing.Pen penConvertedGet(Pen pen)
        {
            if(pen != null)
            {
                // Starts as a yellow pen of width 1, and keeps those values for any property whose
                // id is not found in its table.
                System.Drawing.Pen convertedPen = new System.Drawing.Pen(Color.Yellow);
                ColourValue colourValue;
                if (colourTable != null)
                {
                    // The colour and its alpha come from the colour table; the alpha table is not
                    // consulted here.
                    colourValue = colourTable.Find(element => element.id() == pen.colId());
                    if (colourValue != null)
                        convertedPen.Color = Color.FromArgb(colourValue.iAlpha(), colourValue.iRed(), colourValue.iGreen(), colourValue.iBlue());
                }

                LineTypeValue lineTypeValue;
                List<float> pattern;
                if(lineTypeTable != null)
                {
                    lineTypeValue = lineTypeTable.Find(element => element.id() == pen.ltId());
                    if (lineTypeValue != null)
                    {
                        // A zero-length pattern leaves the pen solid.
                        if(lineTypeValue.iPatternLength() != 0)
                        {
                            pattern = lineTypeValue.pattern();
                            convertedPen.DashPattern = pattern.ToArray();
                        }
                    }
                }

                LineWidthValue lineWidthValue;
                if(lineWidthTable != null)
                {
                    lineWidthValue = lineWidthTable.Find(element => element.id().Equals(pen.lwId()));
                    if (lineWidthValue != null)
                        convertedPen.Width = (float)lineWidthValue.dLineWidth() * 10f;
                }

                // Cap codes 0 and 1 both give round caps, 2 gives a square anchor and 3 a flat
                // cap; any other code keeps the GDI+ default caps.
                switch (pen.iEndCap())
                {
                    case 0:
                        convertedPen.StartCap = convertedPen.EndCap = LineCap.Round;
                        break;
                    case 1:
                        convertedPen.StartCap = convertedPen.EndCap = LineCap.Round;
                        break;
                    case 2:
                        convertedPen.StartCap = convertedPen.EndCap = LineCap.SquareAnchor;
                        break;
                    case 3:
                        convertedPen.StartCap = convertedPen.EndCap = LineCap.Flat;
                        break;
                }

                // Join code 0 and any unlisted code keep the default join.
                switch (pen.iJoin())
                {
                    case 0:
                        break;
                    case 1:
                        convertedPen.LineJoin = LineJoin.Round;
                        break;
                    case 2:
                        convertedPen.LineJoin = LineJoin.Bevel;
                        break;
                    case 3:
                        convertedPen.LineJoin = LineJoin.Miter;
                        break;
                }

                // A new GDI+ pen is made on every call, and the caller owns it.
                return convertedPen;
            }
            return null;
        }

        public bool boIsValid()
        {
            // alphaTable is not part of this check.
            return penTable != null && colourTable != null && lineTypeTable != null && lineWidthTable != null && m_classificationAdmin != null;
        }

        public void vPenPreview(Graphics graphics, Rectangle drawRect, Pen penNet)
        {
            if (penNet != null)
            {
                System.Drawing.Pen convertedPen = penConvertedGet(penNet);
                if (convertedPen != null)
                {
                    SolidBrush color = new SolidBrush(convertedPen.Color);
                    Rectangle rectBounds = drawRect;
                    Rectangle rectColor = drawRect;
                    // For a 200×20 rectangle at the origin, the swatch is (1, 2, 40, 18) and the
                    // line runs from (41, 10) to (200, 10).
                    rectColor.Width = 40;
                    rectColor.X += 1;
                    rectColor.Y += (int)(rectColor.Height * 0.1);
                    rectColor.Height = (int)(rectColor.Height * 0.9);
                    rectBounds.X += 40 + 1;
                    rectBounds.Width -= 40 + 1;
                    Point g_vStart = new Point(rectBounds.X, rectBounds.Y + (rectBounds.Height / 2));
                    Point g_vEnd = new Point(rectBounds.X + rectBounds.Width, rectBounds.Y + (rectBounds.Height / 2));
                    graphics.FillRectangle(color, rectColor);
                    graphics.DrawLine(convertedPen, g_vStart, g_vEnd);
                }
            }
        }

        public void vColourPreview(Graphics graphics, Font font, Rectangle drawRect, Pen penNet)
        {
            // Nothing is drawn when the pen's colour id is not in the table.
            ColourValue colourValue = colourTable.Find(element => element.id() == penNet.colId());
            if (colourValue != null)
            {
                Rectangle bounds = drawRect;
                // Uses the same 10% top inset and 80% height as the list swatches, one pixel
                // narrower than the cell.
                bounds.Y += (int)(bounds.Height * 0.1);
                bounds.Height = (int)(bounds.Height * 0.8);
                bounds.Width = bounds.Width - 1;
                SolidBrush color = new SolidBrush(Color.FromArgb(colourValue.iAlpha(), colourValue.iRed(), colourValue.iGreen(), colourValue.iBlue()));
                graphics.FillRectangle(color, bounds);
            }
        }

        public void vLineWidthPreview(Graphics graphics, Font font, Rectangle drawRect, Pen penNet)
        {
            LineWidthValue lineWidth = lineWidthTable.Find(element => element.id().Equals(penNet.lwId()));
            if(lineWidth != null)
            {
                System.Drawing.Pen linePen = new System.Drawing.Pen(Brushes.Black);
                // The line thickness uses the same ×10 scale as penConvertedGet.
                linePen.Width = (float)(lineWidth.dLineWidth() * 10.0);

                // Three decimals in the current culture's format, so 0.25 becomes "0.250 mm".
                string sLineWidth = lineWidth.dLineWidth().ToString("F3");
                sLineWidth = sLineWidth + " mm";
                graphics.DrawString(sLineWidth, font, Brushes.Black, drawRect);
                // The sample line starts 60 pixels to the right, after the label.
                drawRect.X += 60;
                drawRect.Width -= 60;
                Point g_vStart = new Point(drawRect.X, drawRect.Y + (drawRect.Height / 2));
                Point g_vEnd = new Point(drawRect.X + drawRect.Width, drawRect.Y + (drawRect.Height / 2));
                graphics.DrawLine(linePen, g_vStart, g_vEnd);
            }
        }
    }
}
