/*
 * Writes point records held by a SNAPLib instance into a point shapefile and can then add that
 * shapefile to an ArcMap document as a colour-coded layer. Create defines ten attribute fields,
 * then reads up to four record sets (nodes, access points in and not in the OD graph, boundary
 * points), each gated by one Output_ flag. Each comma-separated record is parsed in setdata and
 * inserted as a feature. In its finally block Create copies the base class's temporary file to the
 * final name, so AddLayer, which opens the file by that final name, comes after Create. The same
 * flags decide which PntType values get their own symbol in AddLayer.
 */
using System;
using System.Globalization;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;

using System.Windows;
using System.Windows.Forms;
using SNAPLib;
using System.Data.Odbc;
using SNAP_ArcMap.Properties;


namespace SNAP_ArcMap
{
    /// <summary>
    /// Relies on the Shape base for the feature class, the directory, the final and temporary file
    /// names, AddField and UseValueToZ.
    /// </summary>
    class shpPoint : Shape
    {
        /// <summary>
        /// Name of the integer field that classifies each point; Create writes it from column 4 of
        /// each record, and AddLayer renders and labels by it.
        /// </summary>
        private const string ACCESS_POINT_FLAG = "PntType";

        /// <summary>
        /// Source of every record; Create walks its cursors but does not release it.
        /// </summary>
        SNAPLib.SNAPLib m_snap;

        /// <summary>
        /// All four flags start false, so Create writes no features and AddLayer adds no category
        /// symbols until the caller sets at least one.
        /// </summary>
        bool m_blnOutput_Node;
        bool m_blnOutput_AccessPoint;
        bool m_blnOutput_NonAccessPoint;
        bool m_blnOutput_BoundaryPoint;

        public shpPoint(string strDir, string strFileName, SNAPLib.SNAPLib snap)
            : base(strDir, strFileName, esriGeometryType.esriGeometryPoint)
        {
            m_snap = snap;

            m_blnOutput_Node = false;
            m_blnOutput_AccessPoint = false;
            m_blnOutput_NonAccessPoint = false;
            m_blnOutput_BoundaryPoint = false;
        }


        #region  Property

        public bool Output_Node
        {
            get { return m_blnOutput_Node; }
            set { m_blnOutput_Node = value; }
        }
        public bool Output_AccessPoint
        {
            get { return m_blnOutput_AccessPoint; }
            set { m_blnOutput_AccessPoint = value; }
        }
        public bool Output_NonAccessPoint
        {
            get { return m_blnOutput_NonAccessPoint; }
            set { m_blnOutput_NonAccessPoint = value; }
        }
        public bool Output_BoundaryPoint
        {
            get { return m_blnOutput_BoundaryPoint; }
            set { m_blnOutput_BoundaryPoint = value; }
        }
        

        #endregion


        #region "Method"

        /// <summary>
        /// Returns true after flushing all inserted features. Returns false when a field cannot be
        /// found or any exception occurs, the latter after a message box. Either way the finally
        /// block releases the COM objects and copies the temporary shapefile to the final name.
        /// </summary>
        public bool Create()
        {
            IFields pFields = null;
            IFeatureBuffer pFeatureBuffer = null;
            IFeatureCursor pFeatureCursor = null;
            IPoint pPoint = null;
            IZAware pZAware = null;
            IField pField = null;

            try
            {
                int intFieldCount;
                string strLineData;

                intFieldCount = 10;
                // A field's position in this array is its slot: intFieldIndx[i] and column i of
                // each record both map to strFieldName[i].
                string[] strFieldName = { "PntID", "X", "Y", "Z", ACCESS_POINT_FLAG, "AcsPntID", "AcsPntFID", "Dist", "ZVal", "SgtCnt" };

                #region 出力Field名登録処理
                // The numbers after the nullable flag go to AddField as given: string and integer
                // fields take two, double fields take three.
                this.AddField(strFieldName[0], esriFieldType.esriFieldTypeString, false, 15, 15);       //--PntID
                this.AddField(strFieldName[1], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);   //--X
                this.AddField(strFieldName[2], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);   //--Y
                this.AddField(strFieldName[3], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);   //--Z
                this.AddField(strFieldName[4], esriFieldType.esriFieldTypeInteger, false, 5, 5);        //--PntType
                this.AddField(strFieldName[5], esriFieldType.esriFieldTypeString, false, 15, 15);       //--AcsPntID
                this.AddField(strFieldName[6], esriFieldType.esriFieldTypeInteger, false, 10, 10);      //--AcsPntFID
                this.AddField(strFieldName[7], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);   //--Dist
                this.AddField(strFieldName[8], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);   //--ZVal
                this.AddField(strFieldName[9], esriFieldType.esriFieldTypeInteger, false, 5, 5);        //--SgtCnt
                #endregion
                

                #region 「ID」フィールドを削除
                // Drops the shapefile's default Id field so only the ten fields remain; field
                // indexes are looked up only after this deletion.
                pFields = prt_FeatureClass.Fields;
                pField = pFields.get_Field(prt_FeatureClass.FindField("Id"));
                prt_FeatureClass.DeleteField(pField);
                #endregion


                #region フィールドインデックスの設定
                // Looks up each field's real index once; if any field is missing, Create returns
                // false before any feature is inserted.
                int[] intFieldIndx = new int[intFieldCount];

                pFields = prt_FeatureClass.Fields;
                for (int i = 0; i < intFieldCount; i++)
                {
                    intFieldIndx[i] = pFields.FindField(strFieldName[i]);
                    // A return here still runs the finally block, so the file copy to the final
                    // name happens even then.
                    if (intFieldIndx[i] == -1)
                    {
                        return false;
                    }
                }
                // One buffer is reused for every feature: setdata overwrites its shape and all ten
                // values before each InsertFeature. The insert cursor is opened with buffering on,
                // so rows are pushed to the file by Flush at the end.
                pFeatureBuffer = prt_FeatureClass.CreateFeatureBuffer();
                pFeatureCursor = prt_FeatureClass.Insert(true);
                #endregion

                
                #region 節点

                // Called before the node block whether or not Output_Node is set.
                m_snap.InitNodeOutputFlg();

                // Each of the four blocks follows the same cursor pattern: MoveFirst, loop until
                // EOL, read one record, insert it if setdata accepts it, MoveNext. Features are
                // written in the order nodes, access points, non-access points, boundary points.
                if (m_blnOutput_Node == true)
                {
                    m_snap.MoveFirstNP();
                    while (m_snap.EOLNP() == false)
                    {
                        strLineData = m_snap.GetRecordNP();

                        if (this.setdata(ref pPoint, ref pZAware, ref pFeatureBuffer, strLineData, intFieldCount, intFieldIndx, 1) == true)
                        {
                            pFeatureCursor.InsertFeature(pFeatureBuffer);
                        }

                        m_snap.MoveNextNP();
                    }
                }


                #endregion

                #region アクセスポイント in OD-Graph

                // Same loop over the AP record set.
                if (m_blnOutput_AccessPoint == true)
                {
                    m_snap.MoveFirstAP();
                    while (m_snap.EOLAP() == false)
                    {
                        strLineData = m_snap.GetRecordAP();

                        if (this.setdata(ref pPoint, ref pZAware, ref pFeatureBuffer, strLineData, intFieldCount, intFieldIndx, 1) == true)
                        {
                            pFeatureCursor.InsertFeature(pFeatureBuffer);
                        }

                        m_snap.MoveNextAP();
                    }
                }

                #endregion

                #region アクセスポイント not in OD-Graph

                // Same loop over the NAP record set.
                if (m_blnOutput_NonAccessPoint == true)
                {
                    m_snap.MoveFirstNAP();
                    while (m_snap.EOLNAP() == false)
                    {
                        strLineData = m_snap.GetRecordNAP();

                        if (this.setdata(ref pPoint, ref pZAware, ref pFeatureBuffer, strLineData, intFieldCount, intFieldIndx, 1) == true)
                        {
                            pFeatureCursor.InsertFeature(pFeatureBuffer);
                        }

                        m_snap.MoveNextNAP();
                    }
                }

                #endregion


                #region 道路網の境界点

                // Same loop over the BP record set.
                if (m_blnOutput_BoundaryPoint == true)
                {
                    m_snap.MoveFirstBP();
                    while (m_snap.EOLBP() == false)
                    {
                        strLineData = m_snap.GetRecordBP();

                        if (this.setdata(ref pPoint, ref pZAware, ref pFeatureBuffer, strLineData, intFieldCount, intFieldIndx, 1) == true)
                        {
                            pFeatureCursor.InsertFeature(pFeatureBuffer);
                        }

                        m_snap.MoveNextBP();
                    }
                }


                #endregion

                ///===データ「Flush」
                pFeatureCursor.Flush();

                // Reached only after Flush has pushed all buffered inserts.
                return true;
            }
            catch (Exception ex)
            {
                // Any parse or geodatabase error ends Create here with false; the finally block
                // still runs.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // pPoint and pZAware refer to the same COM point, the most recent one built by
                // setdata.
                if (pZAware != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pZAware)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pZAware);
                    pZAware = null;
                }
                if (pPoint != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pPoint);
                    pPoint = null;
                }
                if (pField != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pField)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pField);
                }
                if (pFields != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pFields)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFields);
                    pFields = null;
                }
                if (pFeatureBuffer != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pFeatureBuffer)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureBuffer);
                    pFeatureBuffer = null;
                }
                if (pFeatureCursor != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(pFeatureCursor)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
                    pFeatureCursor = null;
                }
                // The feature class is released before the file operations below, which work on
                // the files on disk.
                if (prt_FeatureClass != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(prt_FeatureClass)) System.Runtime.InteropServices.Marshal.ReleaseComObject(prt_FeatureClass);
                }

                // Deletes any existing shapefile with the final name, copies the temporary one to
                // that name and deletes the temporary one; this runs on success, on the early
                // false return and after an exception alike.
                cmmnFunction.DeleteSameFile(prt_strDir, prt_strFileName);
                cmmnFunction.CopyFile(prt_strDir, prt_strTempFileName, prt_strFileName);
                cmmnFunction.DeleteSameFile(prt_strDir, prt_strTempFileName);
            }
        }
        /// <summary>
        /// Parses one comma-separated record into pFeatureBuffer and returns true, or returns false
        /// without touching the buffer when the record is filtered out. pPoint and pZAware are
        /// passed by ref so Create can release the last point.
        /// </summary>
        private bool setdata(ref IPoint pPoint, ref IZAware pZAware, ref IFeatureBuffer pFeatureBuffer, string strLineData, int intFieldCount, int[] intFieldIndx, int intTargetFlag)
        {
            ///===data分割：始点座標
            char[] delimiter = { ',' };
            // A plain split on commas with no quote handling; a record needs at least eleven
            // columns when intTargetFlag is 1 and at least ten otherwise.
            string[] aryData = strLineData.Split(delimiter);

            // Every caller passes 1, so a record whose column 10 parses to 0 is skipped and never
            // becomes a feature.
            if (intTargetFlag == 1)
            {
                int intSgtCnt = int.Parse(aryData[10]);
                if (intSgtCnt == 0)
                {
                    return false;
                }
            }

            // A new Z-aware point is built for each record and becomes the buffer's shape.
            pPoint = new PointClass();
            pZAware = (IZAware)pPoint;
            pZAware.ZAware = true;
            pPoint.X = double.Parse(aryData[1], CultureInfo.InvariantCulture);
            pPoint.Y = double.Parse(aryData[2], CultureInfo.InvariantCulture);


            // When UseValueToZ is 0 the geometry Z comes from column 3 (the Z field); any other
            // value takes it from column 8 (the ZVal field). The attribute fields keep both values
            // either way. Example: the record N1,10.5,20.25,3,0,A1,7,1.5,4,2,2 gives the point
            // (10.5, 20.25) with Z 3 when UseValueToZ is 0 and Z 4 otherwise, and it is kept
            // because column 10 is 2.
            if (this.UseValueToZ == 0)
            {
                pPoint.Z = double.Parse(aryData[3], CultureInfo.InvariantCulture);
            }
            else
            {
                pPoint.Z = double.Parse(aryData[8], CultureInfo.InvariantCulture);
            }
            pFeatureBuffer.Shape = pPoint;

            // Columns 0 to 9 go to fields 0 to 9 in order; doubles parse with the invariant
            // culture, integers with the current culture, and only column 0 is trimmed.
            pFeatureBuffer.set_Value(intFieldIndx[0], (object)aryData[0].Trim());   //--ノード番号
            pFeatureBuffer.set_Value(intFieldIndx[1], (object)double.Parse(aryData[1], CultureInfo.InvariantCulture));
            pFeatureBuffer.set_Value(intFieldIndx[2], (object)double.Parse(aryData[2], CultureInfo.InvariantCulture));
            pFeatureBuffer.set_Value(intFieldIndx[3], (object)double.Parse(aryData[3], CultureInfo.InvariantCulture));
            pFeatureBuffer.set_Value(intFieldIndx[4], (object)int.Parse(aryData[4]));
            pFeatureBuffer.set_Value(intFieldIndx[5], (object)aryData[5]);
            pFeatureBuffer.set_Value(intFieldIndx[6], (object)long.Parse(aryData[6]));
            pFeatureBuffer.set_Value(intFieldIndx[7], (object)double.Parse(aryData[7], CultureInfo.InvariantCulture));
            pFeatureBuffer.set_Value(intFieldIndx[8], (object)double.Parse(aryData[8], CultureInfo.InvariantCulture));
            pFeatureBuffer.set_Value(intFieldIndx[9], (object)int.Parse(aryData[9]));

            return true;
        }
        #endregion

        #region "シェープファイルの追加"

        /// <summary>
        /// Uses the fixed labels Node, AccessPoint, NonAccessPoint and BoundaryPoint for the four
        /// categories.
        /// </summary>
        public bool AddLayer(IMxDocument pMxDocument)
        {
            return this.AddLayer(pMxDocument, "Node", "AccessPoint", "NonAccessPoint", "BoundaryPoint");
        }
        /// <summary>
        /// Opens the shapefile, builds a unique value renderer on PntType and adds the layer,
        /// hidden, to the focus map of pMxDocument. Returns false after a message box if opening
        /// the file or any ArcObjects call throws.
        /// </summary>
        public bool AddLayer(IMxDocument pMxDocument, string strNode, string strAcsPnt, string strNonAcsPnt, string strBoundary)
        {
            try 
            {
                IWorkspaceFactory pWSF;
                IFeatureWorkspace pFWS;
                IFeatureClass pFtCls;

                // Opens the file by directory and final file name, so it must run after Create's
                // finally block has copied the temporary file over.
                pWSF = new ShapefileWorkspaceFactoryClass();
                pFWS = (IFeatureWorkspace)pWSF.OpenFromFile(this.prt_strDir, 0);
                pFtCls = pFWS.OpenFeatureClass(this.prt_strFileName);

                IFeatureLayer pFtLayer;
                IGeoFeatureLayer pGFtLayer;

                //--ゼロ
                IRgbColor pOutColor = new RgbColorClass();
                // Black outline colour shared by all four category symbols.
                pOutColor.Red = 0;
                pOutColor.Green = 0;
                pOutColor.Blue = 0;

                // Default symbol, size 4 with no colour set; it is drawn for any PntType value
                // without its own category, including categories whose output flag is false.
                ISimpleMarkerSymbol pSimpMkSymbol = new SimpleMarkerSymbolClass();
                pSimpMkSymbol.Size = 4;

                //--シンボル
                IUniqueValueRenderer pUniqRenderer = new UniqueValueRenderer();
                // Renders on the single PntType field.
                pUniqRenderer.FieldCount = 1;
                pUniqRenderer.set_Field(0, ACCESS_POINT_FLAG);
                pUniqRenderer.DefaultSymbol = (ISymbol)pSimpMkSymbol;
                pUniqRenderer.UseDefaultSymbol = true;

                //--黄
                if (m_blnOutput_Node == true)
                {
                    IRgbColor pRgbColor1 = new RgbColorClass();
                    pRgbColor1.Red = 255;
                    pRgbColor1.Green = 255;
                    pRgbColor1.Blue = 0;

                    pSimpMkSymbol = new SimpleMarkerSymbolClass();
                    pSimpMkSymbol.Size = 4;
                    pSimpMkSymbol.Color = (IColor)pRgbColor1;
                    pSimpMkSymbol.Outline = true;
                    pSimpMkSymbol.OutlineColor = pOutColor;
                    pSimpMkSymbol.OutlineSize = 1;

                    // PntType 0 is drawn yellow under the node label, 1 red (access point), 2
                    // green (non-access point) and 3 blue (boundary); each value is added only
                    // when the matching Output_ flag is true. The set_Symbol call assigns the same
                    // symbol that AddValue already registered.
                    pUniqRenderer.AddValue("0", ACCESS_POINT_FLAG, (ISymbol)pSimpMkSymbol);
                    pUniqRenderer.set_Label("0", strNode);
                    pUniqRenderer.set_Symbol("0", (ISymbol)pSimpMkSymbol);
                }

                //--赤
                if (m_blnOutput_AccessPoint == true)
                {
                    IRgbColor pRgbColor2 = new RgbColorClass();
                    pRgbColor2.Red = 255;
                    pRgbColor2.Green = 0;
                    pRgbColor2.Blue = 0;
                    pSimpMkSymbol = new SimpleMarkerSymbolClass();
                    pSimpMkSymbol.Size = 4;
                    pSimpMkSymbol.Color = (IColor)pRgbColor2;
                    pSimpMkSymbol.Outline = true;
                    pSimpMkSymbol.OutlineColor = pOutColor;
                    pSimpMkSymbol.OutlineSize = 1;

                    pUniqRenderer.AddValue("1", ACCESS_POINT_FLAG, (ISymbol)pSimpMkSymbol);
                    pUniqRenderer.set_Label("1", strAcsPnt);
                    pUniqRenderer.set_Symbol("1", (ISymbol)pSimpMkSymbol);
                }


                //--緑
                if (m_blnOutput_NonAccessPoint == true)
                {
                    IRgbColor pRgbColor3 = new RgbColorClass();
                    pRgbColor3.Red = 0;
                    pRgbColor3.Green = 255;
                    pRgbColor3.Blue = 0;
                    pSimpMkSymbol = new SimpleMarkerSymbolClass();
                    pSimpMkSymbol.Size = 4;
                    pSimpMkSymbol.Color = (IColor)pRgbColor3;
                    pSimpMkSymbol.Outline = true;
                    pSimpMkSymbol.OutlineColor = pOutColor;
                    pSimpMkSymbol.OutlineSize = 1;

                    pUniqRenderer.AddValue("2", ACCESS_POINT_FLAG, (ISymbol)pSimpMkSymbol);
                    pUniqRenderer.set_Label("2", strNonAcsPnt);
                    pUniqRenderer.set_Symbol("2", (ISymbol)pSimpMkSymbol);
                }


                //--青
                if (m_blnOutput_BoundaryPoint == true)
                {
                    IRgbColor pRgbColor4 = new RgbColorClass();
                    pRgbColor4.Red = 0;
                    pRgbColor4.Green = 0;
                    pRgbColor4.Blue = 255;
                    pSimpMkSymbol = new SimpleMarkerSymbolClass();
                    pSimpMkSymbol.Size = 4;
                    pSimpMkSymbol.Color = (IColor)pRgbColor4;
                    pSimpMkSymbol.Outline = true;
                    pSimpMkSymbol.OutlineColor = pOutColor;
                    pSimpMkSymbol.OutlineSize = 1;

                    pUniqRenderer.AddValue("3", ACCESS_POINT_FLAG, (ISymbol)pSimpMkSymbol);
                    pUniqRenderer.set_Label("3", strBoundary);
                    pUniqRenderer.set_Symbol("3", (ISymbol)pSimpMkSymbol);
                }

                ///===可視化処理
                pFtLayer = new FeatureLayerClass();
                pFtLayer.FeatureClass = pFtCls;
                // The layer is named after the shapefile.
                pFtLayer.Name = this.prt_strFileName;

                pGFtLayer = (IGeoFeatureLayer)pFtLayer;
                pGFtLayer.Renderer = (IFeatureRenderer)pUniqRenderer;
                pGFtLayer.DisplayField = ACCESS_POINT_FLAG;

                // The layer is added switched off, so the user has to turn it on in the table of
                // contents.
                pGFtLayer.Visible = false;

                // Adds the layer to the focus map, then refreshes the contents and the view so the
                // new layer shows in the table of contents.
                pMxDocument.ActiveView.FocusMap.AddLayer(pFtLayer);
                pMxDocument.ActiveView.ContentsChanged();
                pMxDocument.UpdateContents();
                pMxDocument.ActiveView.Refresh();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        #endregion
    }
}
