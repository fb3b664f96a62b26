/*
 * Writes the segment or Delaunay-edge records held by a SNAPLib object into a Z-aware polyline
 * shapefile, then shows that shapefile in ArcMap with a coloured renderer. Create picks one of two
 * record lists through four delegates, parses each comma-separated record into a 3D polyline and
 * sixteen attributes, and inserts them through a buffered cursor. Its finally block releases the
 * COM objects and then runs the file steps on prt_strDir with the temporary and final file names.
 * AddLayer reopens prt_strFileName from disk and attaches a unique-value or quantile class-breaks
 * renderer from the private helpers, and compareByNumber orders the unique values.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.esriSystem;
using SNAPLib;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Polyline shapefile writer built on Shape, which receives the directory, the file name and
    /// esriGeometryPolyline from the constructor.
    /// </summary>
    class shpSegment : Shape
    {
        #region Constructor **********

        /// <summary>
        /// Source of the records; Create reads it only through the delegates chosen from intType.
        /// </summary>
        private SNAPLib.SNAPLib m_snap;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strDir">shapefile directory path</param>
        /// <param name="strFileName">file path</param>
        /// <param name="snap">SNAPLib object</param>
        public shpSegment(string strDir, string strFileName, SNAPLib.SNAPLib snap)
            : base(strDir, strFileName, esriGeometryType.esriGeometryPolyline)
        {
            this.m_snap = snap;
        }

        #endregion

        #region Method

        /// <summary>
        /// Create a shapefile from results of SNAPLib
        /// </summary>
        /// <param name="intType">segment type (0:Location 1:voronoi Delaunay triangle)</param>
        /// <returns></returns>
        public bool Create(int intType)
        {
            // A target flag of 0 means every record is written, with no filtering on the record's
            // last field.
            return Create(intType, 0);
        }

        /// <summary>
        /// Create a shapefile from results of SNAPLib
        /// </summary>
        /// <param name="intType">segment type (0:Location 1:voronoi Delaunay triangle)</param>
        /// <param name="intTargetFlg">Create Data TargetFlg (0:No 1:Yes)</param>
        /// <returns></returns>
        public bool Create(int intType, int intTargetFlg)
        {
            // Declared before the try so the finally block can release whichever of these were
            // created before an exception or an early return.
            IFields flds = null;
            IFeatureBuffer ftrBuffer = null;
            IFeatureCursor ftrCursor = null;
            IPolyline pPolyline = null;
            IPoint pSFromPoint = null;
            IPoint pEToPoint = null;
            IZAware pZAware = null;

            // Delegate
            MoveNode MoveFirstRecord = null;
            MoveNode MoveNextRecord = null;
            MoveNode EOFRecord = null;
            GetRecord GetRecord = null;

            // The finally block runs on every exit, including the early false returns for a
            // missing field or an unknown intType, so the file steps at its end always run.
            try
            {
                // create field
                int iNumField = 16;
                // The order of these names must match iFieldIdx, because each set_Value below
                // reaches its field through a fixed position in that array.
                string[] strFields = { "SgtID", "FromX", "FromY", "FromZ", "ToX", "ToY", "ToZ",
                    "FromPntID", "ToPntID", "Length", "Weight", "AcsPntID", "FromVal", "ToVal", "Average", "Delaunay" };
                // Types and sizes follow the record layout: IDs are 15-character strings,
                // coordinates and measures are doubles with 10 decimals, and AcsPntID is an
                // integer.
                AddField(strFields[0], esriFieldType.esriFieldTypeString, false, 15, 15, 0);
                AddField(strFields[1], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[2], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[3], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[4], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[5], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[6], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[7], esriFieldType.esriFieldTypeString, false, 15, 15, 0);
                AddField(strFields[8], esriFieldType.esriFieldTypeString, false, 15, 15, 0);
                AddField(strFields[9], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[10], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[11], esriFieldType.esriFieldTypeInteger, false, 10, 10, 0);
                AddField(strFields[12], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[13], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[14], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFields[15], esriFieldType.esriFieldTypeString, false, 15, 15, 0);

                // The Id field is removed from the class, so the class is left with only the
                // sixteen fields added above.
                flds = prt_FeatureClass.Fields;
                IField fld = flds.get_Field(prt_FeatureClass.FindField("Id"));
                prt_FeatureClass.DeleteField(fld);

                // Field positions are looked up again after the deletion, because removing Id can
                // shift the positions of the other fields.
                int[] iFieldIdx = new int[iNumField];
                flds = prt_FeatureClass.Fields;
                for (int i = 0; i < iNumField; i++)
                {
                    // FindField returns -1 for a missing name; any missing field makes Create
                    // return false before a feature is written.
                    iFieldIdx[i] = flds.FindField(strFields[i]);
                    if (iFieldIdx[i] == -1)
                    {
                        // check for missing fields
                        return false;
                    }
                }

                // create feature buffer and cursor
                ftrBuffer = prt_FeatureClass.CreateFeatureBuffer();
                // Insert(true) gives a buffered cursor, so inserted features are written when the
                // cursor flushes; the Flush after the loop is needed for that.
                ftrCursor = prt_FeatureClass.Insert(true);

                // create polyline
                pPolyline = new PolylineClass();
                // One polyline and two point objects are reused for every record; each record
                // overwrites their coordinates before the buffer takes the shape.
                pSFromPoint = new PointClass();
                pEToPoint = new PointClass();

                // Without Z awareness the polyline would not keep the Z values set on its end
                // points.
                pZAware = (IZAware)pPolyline;
                pZAware.ZAware = true;

                // Records are comma-separated with no quoting, so a comma inside any value would
                // shift every later index.
                char[] delimiter = new char[] { ',' };

                // Delegate
                switch (intType)
                {
                    // intType 0 reads the segment list through the four segment methods.
                    case 0:
                        EOFRecord = new MoveNode(m_snap.EOLSegment);
                        MoveFirstRecord = new MoveNode(m_snap.MoveFirstSegment);
                        MoveNextRecord = new MoveNode(m_snap.MoveNextSegment);
                        GetRecord = new GetRecord(m_snap.GetRecordSegment);
                        break;
                    // intType 1 reads the Delaunay list through the matching Delaunay methods.
                    case 1:
                        EOFRecord = new MoveNode(m_snap.EOLDelaunay);
                        MoveFirstRecord = new MoveNode(m_snap.MoveFirstDelaunay);
                        MoveNextRecord = new MoveNode(m_snap.MoveNextDelaunay);
                        GetRecord = new GetRecord(m_snap.GetRecordDelaunay);
                        break;
                    // Any other intType writes nothing and returns false, though the finally block
                    // still runs.
                    default:
                        return false;
                }

                // Move First Line
                MoveFirstRecord();

                // The move methods' return values are ignored; only the EOL delegate ends the
                // loop, and an empty list ends it before the first read.
                while (EOFRecord() != true)
                {
                    // A null record is skipped, but the cursor still advances at the bottom of the
                    // loop.
                    string strRec = GetRecord();
                    if (strRec != null)
                    {
                        // Each record is echoed to the console before it is parsed.
                        Console.WriteLine("{0:s}", strRec);

                        // Indices 0 to 17 are used, except 12, which is never read. The target
                        // test short-circuits: with a flag other than 1 every record passes, and
                        // index 17 is parsed only when the flag is 1. Example: flag 1 and field 17
                        // equal to "0" skip the record; "3" keeps it.
                        string[] strArray = strRec.Split(delimiter);
                        
                        // Target check
                        if ((intTargetFlg != 1) || (int.Parse(strArray[17]) != 0))
                        {
                            // From
                            pSFromPoint.X = double.Parse(strArray[1], CultureInfo.InvariantCulture);
                            // Doubles are parsed with InvariantCulture, so the decimal point must
                            // be "." on any system locale.
                            pSFromPoint.Y = double.Parse(strArray[2], CultureInfo.InvariantCulture);

                            // exsit zvalue
                            if (UseValueToZ == 0)
                            {
                                // When UseValueToZ is 0, the geometry's Z comes from the record's
                                // own Z field (index 3 here).
                                pSFromPoint.Z = double.Parse(strArray[3], CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // Otherwise the From Value at index 13 is used as Z, raising the
                                // line by its value instead of its elevation.
                                pSFromPoint.Z = double.Parse(strArray[13], CultureInfo.InvariantCulture);
                            }

                            // The from-point Z must be set before this assignment, because the
                            // shape receives the point as it is at this moment.
                            pPolyline.FromPoint = pSFromPoint;

                            // To
                            pEToPoint.X = double.Parse(strArray[4], CultureInfo.InvariantCulture);
                            // The end point follows the same steps as the start: X and Y at
                            // indices 4 and 5.
                            pEToPoint.Y = double.Parse(strArray[5], CultureInfo.InvariantCulture);

                            // exsit zvalue
                            if (UseValueToZ == 0)
                            {
                                // Record Z for the end point is at index 6.
                                pEToPoint.Z = double.Parse(strArray[6], CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // The To Value at index 14 replaces Z when values are used as
                                // heights.
                                pEToPoint.Z = double.Parse(strArray[14], CultureInfo.InvariantCulture);
                            }

                            // The polyline now holds just these two vertices, so each feature is a
                            // single straight segment.
                            pPolyline.ToPoint = pEToPoint;

                            // The buffer takes the shape before its attributes, and the same
                            // buffer is reused for every insert.
                            ftrBuffer.Shape = pPolyline;

                            // Set Values
                            ftrBuffer.set_Value(iFieldIdx[0], strArray[0].Trim());      // SgtID
                            // The FromZ and ToZ attributes below always store indices 3 and 6,
                            // whatever UseValueToZ chose for the geometry.
                            ftrBuffer.set_Value(iFieldIdx[1], double.Parse(strArray[1], CultureInfo.InvariantCulture));   // From X
                            ftrBuffer.set_Value(iFieldIdx[2], double.Parse(strArray[2], CultureInfo.InvariantCulture));   // From Y
                            ftrBuffer.set_Value(iFieldIdx[3], double.Parse(strArray[3], CultureInfo.InvariantCulture));   // From Z
                            ftrBuffer.set_Value(iFieldIdx[4], double.Parse(strArray[4], CultureInfo.InvariantCulture));   // To X
                            ftrBuffer.set_Value(iFieldIdx[5], double.Parse(strArray[5], CultureInfo.InvariantCulture));   // To Y
                            ftrBuffer.set_Value(iFieldIdx[6], double.Parse(strArray[6], CultureInfo.InvariantCulture));   // To Z
                            // Point IDs are stored as raw text without trimming; only SgtID above
                            // is trimmed.
                            ftrBuffer.set_Value(iFieldIdx[7], strArray[7]);             // From PointID
                            ftrBuffer.set_Value(iFieldIdx[8], strArray[8]);             // To PointID
                            ftrBuffer.set_Value(iFieldIdx[9], double.Parse(strArray[9], CultureInfo.InvariantCulture));   // Length
                            ftrBuffer.set_Value(iFieldIdx[10], double.Parse(strArray[10], CultureInfo.InvariantCulture)); // Weight
                            // Parsed as long but stored in a 10-digit integer field; this is the
                            // only numeric field parsed without InvariantCulture.
                            ftrBuffer.set_Value(iFieldIdx[11], long.Parse(strArray[11]));   // AccessPointID
                            // FromVal, ToVal and Average come from indices 13, 14 and 15; index 12
                            // of the record is skipped.
                            ftrBuffer.set_Value(iFieldIdx[12], double.Parse(strArray[13], CultureInfo.InvariantCulture)); // From Value
                            ftrBuffer.set_Value(iFieldIdx[13], double.Parse(strArray[14], CultureInfo.InvariantCulture)); // To Value
                            ftrBuffer.set_Value(iFieldIdx[14], double.Parse(strArray[15], CultureInfo.InvariantCulture)); // Average
                            // Index 16 is stored as text, so a record needs at least 17 fields, or
                            // 18 when target filtering reads index 17.
                            ftrBuffer.set_Value(iFieldIdx[15], strArray[16]);       // Delaunay

                            // Insert
                            ftrCursor.InsertFeature(ftrBuffer);
                        }
                    }
                    // Move Next
                    MoveNextRecord();
                }

                // flush
                ftrCursor.Flush();
                // A parse error anywhere in the loop jumps to the catch block, so this Flush and
                // the true return are reached only when every record parses.
                return true;
            }
            catch (Exception error)
            {
                // The exception text is shown first, then a fixed warning from the resources, and
                // Create returns false.
                MessageBox.Show(error.Message);
                MessageBox.Show(Properties.Resources.MSG_135, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // Each COM object is released only if it was created and is a runtime-callable
                // wrapper.
                if (pZAware != null)
                    if (Marshal.IsComObject(pZAware)) Marshal.ReleaseComObject(pZAware);

                if (pEToPoint != null)
                    if (Marshal.IsComObject(pEToPoint)) Marshal.ReleaseComObject(pEToPoint);

                if (pSFromPoint != null)
                    if (Marshal.IsComObject(pSFromPoint)) Marshal.ReleaseComObject(pSFromPoint);

                if (pPolyline != null)
                    if (Marshal.IsComObject(pPolyline)) Marshal.ReleaseComObject(pPolyline);

                if (flds != null)
                    if (Marshal.IsComObject(flds)) Marshal.ReleaseComObject(flds);

                if (ftrBuffer != null)
                    if (Marshal.IsComObject(ftrBuffer)) Marshal.ReleaseComObject(ftrBuffer);

                // release
                if (ftrCursor != null)
                    if (Marshal.IsComObject(ftrCursor)) Marshal.ReleaseComObject(ftrCursor);

                // The shared prt_FeatureClass is also released here, which is why AddLayer reopens
                // the shapefile from disk instead of using this reference.
                if (prt_FeatureClass != null)
                    if (Marshal.IsComObject(prt_FeatureClass)) Marshal.ReleaseComObject(prt_FeatureClass);

                // delete old file
                cmmnFunction.DeleteSameFile(prt_strDir, prt_strFileName);

                // Make Files
                cmmnFunction.CopyFile(prt_strDir, prt_strTempFileName, prt_strFileName);
                // These file steps run after every COM object has been released: the file steps
                // run on prt_strFileName, then prt_strTempFileName is copied to that name, and
                // then the temporary name is processed last.
                cmmnFunction.DeleteSameFile(prt_strDir, prt_strTempFileName);
            }
        }

        /// <summary>
        /// Send shapefile to ArcMap display area
        /// </summary>
        /// <param name="strFieldName">Field name</param>
        /// <param name="pMxDocument">IMxDocument</param>
        /// <returns></returns>
        public bool AddLayer(string strFieldName, IMxDocument pMxDocument, SegmentRendererType intRendererType, bool blIsZERO)
        {
            // None of these objects are released here; the new layer keeps using the feature class
            // and renderer after the method returns.
            IWorkspaceFactory pWorkspaceFactory;
            IFeatureWorkspace pFeatureWorkspace;
            IFeatureClass pFeatureClass;
            IFeatureLayer pFeatureLayer;
            IGeoFeatureLayer pGeoFeatureLayer;
            IFeatureRenderer pFeatureRenderer = null;

            // Returns true only when a renderer was built and the layer was added to the focus
            // map.
            try
            {
                // Setting Data
                pWorkspaceFactory = new ShapefileWorkspaceFactoryClass();
                // The workspace is the directory alone, and the feature class is opened by file
                // name inside it.
                pFeatureWorkspace = (IFeatureWorkspace)pWorkspaceFactory.OpenFromFile(prt_strDir, 0);

                // Feature Class
                pFeatureClass = pFeatureWorkspace.OpenFeatureClass(prt_strFileName);

                // The renderer type decides how strFieldName is coloured; an unknown type leaves
                // the renderer null.
                switch (intRendererType)
                {
                    // Unique values suit ID or text fields, where each distinct value gets its own
                    // colour.
                    case SegmentRendererType.UniqueValueRenderer:
                        // setting color
                        pFeatureRenderer = getUniqueValueRenderer(strFieldName, pFeatureClass);
                        break;
                    // Class breaks split a numeric field into quantile classes coloured from
                    // yellow to red.
                    case SegmentRendererType.ClassBreaksRenderer:
                        // setting color
                        pFeatureRenderer = getClassBreaksRenderer(strFieldName, pFeatureClass, blIsZERO);
                        break;
                    // No renderer is built for other values, so the layer is not added.
                    default:
                        pFeatureRenderer = null;
                        break;
                }
                // A null renderer also covers a helper that failed and already showed its own
                // message box.
                if (pFeatureRenderer == null)
                    return false;

                // Make Layer
                pFeatureLayer = new FeatureLayerClass();
                // The layer is named after the shapefile, so it appears under that name in the
                // table of contents.
                pFeatureLayer.FeatureClass = pFeatureClass;
                pFeatureLayer.Name = prt_strFileName;

                // Change Color
                pGeoFeatureLayer = (IGeoFeatureLayer)pFeatureLayer;
                // The renderer must be set through IGeoFeatureLayer; the display field is the same
                // field the renderer colours.
                pGeoFeatureLayer.Renderer = pFeatureRenderer;
                pGeoFeatureLayer.DisplayField = strFieldName;

                // Add layer
                pMxDocument.ActiveView.FocusMap.AddLayer(pFeatureLayer);
                // The layer is added to the active view's focus map, and the table of contents and
                // view are updated so it appears right away.
                pMxDocument.ActiveView.ContentsChanged();
                pMxDocument.UpdateContents();
                pMxDocument.ActiveView.Refresh();

                // Any exception in opening or adding shows a message box and returns false,
                // leaving the map unchanged.
                return true;
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// for ClassBreaks
        /// </summary>
        /// <param name="strFieldName"></param>
        /// <param name="pFeatureClass"></param>
        /// <param name="blIsZERO"></param>
        /// <returns></returns>
        private IFeatureRenderer getClassBreaksRenderer(string strFieldName, IFeatureClass pFeatureClass, bool blIsZERO)
        {
            // Returns null after showing a message box if any step of the histogram,
            // classification or symbol setup throws.
            IFeatureCursor pFeatureCursor = null;
            try
            {
                #region Slice

                // making Renderer
                ITable table = (ITable)pFeatureClass;
                // The table histogram collects the distinct values of strFieldName and their
                // counts from every row of the shapefile.
                ITableHistogram tableHistogram = new TableHistogramClass();
                tableHistogram.Field = strFieldName;
                tableHistogram.Table = table;
                IHistogram histogram = (IHistogram)tableHistogram;

                // Out parameters of GetHistogram: var holds the distinct values and frq their
                // frequencies.
                object var, frq;
                // These two arrays are the input for the quantile classifier below.
                histogram.GetHistogram(out var, out frq);

                // Divide with the quantile method
                IClassifyGEN pClassifyNatBrks = new QuantileClass();

                // Only a requested count: Classify takes it by reference and can lower it when the
                // data has fewer distinct values.
                int classify = 32;      //default value
                // After this call, classify holds the real class count used for the break count,
                // the ramp size and the loop.
                pClassifyNatBrks.Classify(var, frq, ref classify);
                object breaks = pClassifyNatBrks.ClassBreaks;
                // The bounds array has classify + 1 entries: index 0 is the overall minimum and
                // index i + 1 is the upper bound of class i.
                double[] dblBounds = (double[])breaks;

                #endregion Slice

                #region Laying color
                // The class-breaks renderer colours features by strFieldName using the bounds
                // above.
                IClassBreaksRenderer pCBR = new ClassBreaksRendererClass();
                pCBR.Field = strFieldName;
                pCBR.BreakCount = classify;   //Classification number

                //when it putting color MinimumBreak will be used.
                if (blIsZERO)
                {
                    // With blIsZERO the lowest class starts at 0 rather than at the field's
                    // minimum.
                    pCBR.MinimumBreak = 0;
                }
                // Laying color (gradation) 
                IRgbColor pRgbColor1 = new RgbColorClass();
                // Ramp start is yellow (255, 255, 0), and the ramp ends at red (255, 0, 0).
                pRgbColor1.Red = 255;
                pRgbColor1.Green = 255;
                pRgbColor1.Blue = 0;
                IRgbColor pRgbColor2 = new RgbColorClass();
                pRgbColor2.Red = 255;
                pRgbColor2.Green = 0;
                pRgbColor2.Blue = 0;

                // for CBR color ramp
                IAlgorithmicColorRamp pAlgoClrRamp = new AlgorithmicColorRampClass();
                // CIE Lab interpolation gives perceptually even steps between the two colours, one
                // colour per class.
                pAlgoClrRamp.Algorithm = esriColorRampAlgorithm.esriCIELabAlgorithm;
                pAlgoClrRamp.FromColor = pRgbColor1;
                pAlgoClrRamp.ToColor = pRgbColor2;
                pAlgoClrRamp.Size = classify;

                // The success flag is not checked; the colours are read from the ramp regardless.
                bool pSuccess;
                pAlgoClrRamp.CreateRamp(out pSuccess);

                // Set label
                IClassBreaksUIProperties pCBUiProperty = (IClassBreaksUIProperties)pCBR;
                // The UI properties give the custom ramp name and the low break of each class.
                pCBUiProperty.ColorRamp = "Custom";

                // Reset puts the colour enumerator at its start, so the first class gets the first
                // ramp colour.
                IEnumColors pColor = pAlgoClrRamp.Colors;
                pColor.Reset();

                // Example: bounds {0, 5, 10} give two classes; class 0 has break 5, low break 0
                // and label "0-5", and class 1 has break 10, low break 5 and label "5-10".
                for (int i = 0; i < classify; i++)
                {
                    // Label add
                    pCBR.set_Break(i, dblBounds[i + 1]);
                    // Labels use the default ToString of each bound, so they carry every decimal
                    // the classifier returned.
                    pCBR.set_Label(i, dblBounds[i].ToString() + "-" + dblBounds[i + 1].ToString());

                    // Set Low-break
                    pCBUiProperty.set_LowBreak(i, dblBounds[i]);

                    // Coloring
                    ISimpleLineSymbol pSFS = new SimpleLineSymbolClass();
                    // Each class gets its own solid 2-point line symbol so the colours stay
                    // separate.
                    pSFS.Style = esriSimpleLineStyle.esriSLSSolid;
                    pSFS.Width = 2;
                    pSFS.Color = pColor.Next();
                    pCBR.set_Symbol(i, (ISymbol)pSFS);
                }
                #endregion Laying color

                // The caller assigns this renderer to the layer; it is returned without being
                // applied here.
                return (IFeatureRenderer)pCBR;
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            finally
            {
                if (pFeatureCursor != null)
                    if (Marshal.IsComObject(pFeatureCursor)) Marshal.ReleaseComObject(pFeatureCursor);
            }
        }

        /// <summary>
        /// for UniqueValue
        /// </summary>
        /// <param name="strFieldName"></param>
        /// <param name="pFeatureClass"></param>
        /// <returns></returns>
        private IFeatureRenderer getUniqueValueRenderer(string strFieldName, IFeatureClass pFeatureClass)
        {
            // Returns null after showing a message box if the search, the sort or the symbol setup
            // throws.
            IFeatureCursor pFeatureCursor = null;
            try
            {
                // Make Default symbol
                ISimpleLineSymbol pSFDefault = new SimpleLineSymbolClass();
                // Features whose value has no entry in the renderer are drawn with this default
                // symbol.
                pSFDefault.Style = esriSimpleLineStyle.esriSLSSolid;
                pSFDefault.Width = 2;

                // Make renderer
                IUniqueValueRenderer pUQRenderer = new UniqueValueRendererClass();
                // One field only: each unique value is the text form of strFieldName.
                pUQRenderer.FieldCount = 1;
                pUQRenderer.set_Field(0, strFieldName);
                pUQRenderer.DefaultSymbol = (ISymbol)pSFDefault;
                // Turning on the default symbol means values missing from the list are still
                // drawn.
                pUQRenderer.UseDefaultSymbol = true;

                // Get Data
                IFeature fte;
                // The text form of each value is both the renderer key and its label.
                string strBuf;
                List<string> arrayfieldvalue = new List<string>();

                // field
                int iFieldIndex = pFeatureClass.FindField(strFieldName);

                // Search
                IQueryFilter pqfCondition;
                // An empty query filter has no where clause, so the cursor returns every feature
                // in the class.
                pqfCondition = new QueryFilterClass();
                // A non-recycling cursor gives a separate feature object on each NextFeature call.
                pFeatureCursor = pFeatureClass.Search(pqfCondition, false);
                fte = pFeatureCursor.NextFeature();

                // Loop
                while (fte != null)
                {
                    // Values are compared as text, so 1 and 1.0 would count as two different
                    // values.
                    strBuf = fte.get_Value(iFieldIndex).ToString();

                    // Check for duplicated value
                    if (!arrayfieldvalue.Contains(strBuf))
                    {
                        // List.Contains scans the whole list, so the cost grows with features
                        // times distinct values.
                        arrayfieldvalue.Add(strBuf);
                    }
                    fte = pFeatureCursor.NextFeature();
                }

                // run sort
                arrayfieldvalue.Sort(compareByNumber);

                // Base symbol
                int i;
                // Values are added in sorted order, which is the order they appear in the legend.
                for (i = 0; i < arrayfieldvalue.Count; i++)
                {
                    strBuf = arrayfieldvalue[i];
                    // Each value gets a new symbol instance so that changing one colour below does
                    // not affect the others.
                    pSFDefault = new SimpleLineSymbolClass();
                    pSFDefault.Style = esriSimpleLineStyle.esriSLSSolid;
                    pSFDefault.Width = 2;
                    pUQRenderer.AddValue(strBuf, strFieldName, (ISymbol)pSFDefault);
                    pUQRenderer.set_Label(strBuf, strBuf);
                    pUQRenderer.set_Symbol(strBuf, (ISymbol)pSFDefault);
                }

                // coloring
                IRandomColorRamp pRndColorRampt = new RandomColorRampClass();
                // The random ramp makes one colour for each value added to the renderer.
                pRndColorRampt.Size = pUQRenderer.ValueCount;
                bool b;
                pRndColorRampt.CreateRamp(out b);
                IEnumColors pColorSet = pRndColorRampt.Colors;
                pColorSet.Reset();

                for (i = 0; i < pUQRenderer.ValueCount; i++)
                {
                    strBuf = pUQRenderer.get_Value(i);
                    // The empty value keeps its uncoloured symbol and does not use a colour from
                    // the ramp.
                    if (strBuf != "")
                    {
                        ISimpleLineSymbol pSFS = (ISimpleLineSymbol)pUQRenderer.get_Symbol(strBuf);
                        pSFS.Color = pColorSet.Next();
                        pUQRenderer.set_Symbol(strBuf, (ISymbol)pSFS);
                    }
                }
                // Returned without being applied; AddLayer assigns it to the layer.
                return (IFeatureRenderer)pUQRenderer;
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            finally
            {
                if (pFeatureCursor != null)
                    if (Marshal.IsComObject(pFeatureCursor)) Marshal.ReleaseComObject(pFeatureCursor);
            }
        }

        /// <summary>
        /// Comparer
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int compareByNumber(string x, string y)
        {
            // Orders strings by the number formed by their leading digits; the rest of each string
            // is ignored.
            string str;
            string numX = "";
            int i;
            // Extract leading numbers
            for (i = 0; i < x.Length; i++)
            {
                str = x.Substring(i, 1);
                // Stops at the first non-digit, so "12a3" gives "12", and "-5" gives nothing
                // because '-' is not a digit.
                if (!Regex.IsMatch(str, "[0-9]")) break;
                numX += str;
            }

            string numY = "";
            for (i = 0; i < y.Length; i++)
            {
                str = y.Substring(i, 1);
                if (!Regex.IsMatch(str, "[0-9]")) break;
                numY += str;
            }

            // Comparer
            if (numX == "") {
                // Two strings with no leading digits compare as equal, so List.Sort may place them
                // in any order among themselves.
                if (numY == "")
                {
                    return 0;
                }
                // A string without leading digits sorts before any string with one, for example
                // "abc" before "3".
                return -1;
            }
            else
            {
                // The reverse case: a value with digits sorts after one without.
                if (numY == "")
                {
                    return 1;
                }

                // A run of digits larger than the range of long makes long.Parse throw, and the
                // sort then fails into the renderer's catch block.
                long numXValue = long.Parse(numX);
                long numYValue = long.Parse(numY);
                // Numeric comparison puts "2" before "10", unlike plain string order, and treats
                // "12a" and "12b" as equal.
                if (numXValue == numYValue)
                {
                    return 0;
                }
                else if (numXValue > numYValue)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        #endregion

        #region Delegate

        /// <summary>
        /// Returns the current record as one comma-separated string, or null, which Create skips.
        /// </summary>
        private delegate String GetRecord();
        /// <summary>
        /// Used both for the EOL test, which returns true at the end of the list, and for the two
        /// move calls, whose results are ignored.
        /// </summary>
        private delegate bool MoveNode();

        #endregion Delegate
    }
}
