/*
 * Writes a point shapefile from the comma-separated records held by a SNAPLib instance and can add
 * that shapefile to the ArcMap map as a styled layer. Create defines the attribute fields, removes
 * the Id field and inserts one feature per record read through m_snap's RP methods. Its finally
 * block then replaces the shapefile with the temp copy. AddLayer opens the shapefile from disk by
 * name rather than through prt_FeatureClass, which Create's cleanup releases.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Display;

using SNAPLib;


namespace SNAP_ArcMap
{
    class shpRandomPoint : SNAP_ArcMap.Shape
    {
        /// <summary>
        /// Source of the point records; Create walks it with MoveFirstRP, EOLRP, GetRecordRP and
        /// MoveNextRP.
        /// </summary>
        private SNAPLib.SNAPLib m_snap;

        // 初期処理
        public shpRandomPoint(string strDir, string strFileName, SNAPLib.SNAPLib snap)
            : base(strDir, strFileName, ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint)
        {
            // The base class gets the folder, file name and point geometry type; the SNAPLib
            // instance is only stored here and read later by Create.
            m_snap = snap;
        }


        // 解析結果出力
        public bool Create()
        {
            IFields pFields = null;
            IPoint pPoint = null;
            IZAware pZAware = null;
            IField pField = null;
            IFeatureCursor pFeatureCursor = null;
            IFeatureBuffer pFeatureBuffer = null;
            string strVal;

            try
            {
                // 属性定義
                string[] strFieldName = { "PntID", "X", "Y", "Z" };

                // Adds PntID as a string field and X, Y and Z as double fields; the numeric
                // arguments go to AddField as they stand.
                AddField(strFieldName[0], esriFieldType.esriFieldTypeString, false, 15, 15, 0);
                AddField(strFieldName[1], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFieldName[2], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);
                AddField(strFieldName[3], esriFieldType.esriFieldTypeDouble, false, 22, 20, 10);


                pFields = prt_FeatureClass.Fields;

                // 基本情報書き込み用定義情報用フィールドの取得
                pField = pFields.get_Field(prt_FeatureClass.FindField("Id"));

                //プロパティの削除
                prt_FeatureClass.DeleteField(pField);

                //フィールドIDの配列取得
                int[] intFieldID = new int[strFieldName.Length];
                // Fields is fetched again after the delete so the indices looked up below match
                // the current field list.
                pFields = prt_FeatureClass.Fields;

                for (int i = 0; i < strFieldName.Length; i++)
                {
                    intFieldID[i] = pFields.FindField(strFieldName[i]);
                    // A missing field (index -1) makes Create return false before any feature is
                    // written; the finally block still runs.
                    if (intFieldID[i] == -1)
                        return false;
                }

                //解析結果データ書き込み開始
                pFeatureBuffer = prt_FeatureClass.CreateFeatureBuffer();
                // Passing true asks for a buffered insert cursor, so features may not reach the
                // file until the Flush below.
                pFeatureCursor = prt_FeatureClass.Insert(true);
                // One Z-aware point and one feature buffer are reused for every record, and each
                // record overwrites their values before InsertFeature.
                pPoint = new PointClass();
                pZAware = (IZAware)pPoint;
                pZAware.ZAware = true;

                char[] delimiterChars = { ',' };
                string[] vals;

                m_snap.MoveFirstRP();
                while (!(m_snap.EOLRP()))
                {
                    strVal = m_snap.GetRecordRP();
                    // Each record is ID, X, Y, Z separated by commas; for example
                    // "P1,10.5,20.25,0" gives PntID P1 and a point at X 10.5, Y 20.25, Z 0.
                    // Numbers are parsed in the invariant culture, so a dot is the decimal mark. A
                    // record with fewer than four values throws and ends in the catch.
                    vals = strVal.Split(delimiterChars);

                    pPoint.X = Double.Parse(vals[1], CultureInfo.InvariantCulture);
                    pPoint.Y = Double.Parse(vals[2], CultureInfo.InvariantCulture);
                    pPoint.Z = Double.Parse(vals[3], CultureInfo.InvariantCulture);

                    pFeatureBuffer.Shape = pPoint;
                    // The coordinates are also stored as attributes, parsed again from the same
                    // text.
                    pFeatureBuffer.set_Value(intFieldID[0], vals[0].Trim());
                    pFeatureBuffer.set_Value(intFieldID[1], Double.Parse(vals[1], CultureInfo.InvariantCulture));
                    pFeatureBuffer.set_Value(intFieldID[2], Double.Parse(vals[2], CultureInfo.InvariantCulture));
                    pFeatureBuffer.set_Value(intFieldID[3], Double.Parse(vals[3], CultureInfo.InvariantCulture));

                    pFeatureCursor.InsertFeature(pFeatureBuffer);

                    m_snap.MoveNextRP();
                }

                // データベースへのデータ書き込み終了
                pFeatureCursor.Flush();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure during field setup or writing is shown to the user and reported as
                // false.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                //解放処理
                if (pZAware != null)
                    if (Marshal.IsComObject(pZAware)) Marshal.ReleaseComObject(pZAware);
                if (pPoint != null)
                    if (Marshal.IsComObject(pPoint)) Marshal.ReleaseComObject(pPoint);
                if (pField != null)
                    if (Marshal.IsComObject(pField)) Marshal.ReleaseComObject(pField);
                if (pFields != null)
                    if (Marshal.IsComObject(pFields)) Marshal.ReleaseComObject(pFields);
                if (pFeatureBuffer != null)
                    if (Marshal.IsComObject(pFeatureBuffer)) Marshal.ReleaseComObject(pFeatureBuffer);
                if (pFeatureCursor != null)
                    if (Marshal.IsComObject(pFeatureCursor)) Marshal.ReleaseComObject(pFeatureCursor);
                // prt_FeatureClass is released here, so it cannot be used after Create; AddLayer
                // opens the class again from disk.
                if (prt_FeatureClass != null)
                    if (Marshal.IsComObject(prt_FeatureClass)) Marshal.ReleaseComObject(prt_FeatureClass);

                //Shapeファイルの再作成（プロパティを削除したため）
                cmmnFunction.DeleteSameFile(prt_strDir, prt_strFileName);
                cmmnFunction.CopyFile(prt_strDir, prt_strTempFileName, prt_strFileName);
                cmmnFunction.DeleteSameFile(prt_strDir, prt_strTempFileName);
            }
        }


        // レイヤ追加
        public bool AddLayer(IMxDocument pMxDocument)
        {
            try
            {
                //ワークスペース準備
                IWorkspaceFactory pWorkspaceFactory;
                pWorkspaceFactory = new ShapefileWorkspaceFactoryClass();
                // Opens prt_strDir as a shapefile workspace and the class named prt_strFileName,
                // so it reads whatever Create left on disk.
                IFeatureWorkspace pFeatureWorkspace = (IFeatureWorkspace)pWorkspaceFactory.OpenFromFile(prt_strDir, 0);

                //指定したShapefileのフィーチャクラスを開く
                IFeatureClass pFeatureClass;
                pFeatureClass = pFeatureWorkspace.OpenFeatureClass(prt_strFileName);

                // シンボライズ
                IRgbColor pFColor, pLColor;
                // The fill colour is pure green (0,255,0) and the outline black; the marker is
                // size 6 with a 1.0 outline.
                pFColor = new RgbColorClass();
                pFColor.Red = 0;
                pFColor.Green = 255;
                pFColor.Blue = 0;
                pLColor = new RgbColorClass();
                pLColor.Red = 0;
                pLColor.Green = 0;
                pLColor.Blue = 0;

                ISimpleMarkerSymbol pPointSym;
                pPointSym = new SimpleMarkerSymbolClass();
                pPointSym.Size = 6;
                pPointSym.Color = pFColor;
                pPointSym.Outline = true;
                pPointSym.OutlineColor = pLColor;
                pPointSym.OutlineSize = 1.0;

                ISimpleRenderer pSimpleRenderer;
                pSimpleRenderer = new SimpleRendererClass();
                pSimpleRenderer.Symbol = (ISymbol)pPointSym;

                //レイヤを作成
                IFeatureLayer pFeatureLayer;
                pFeatureLayer = new FeatureLayerClass();
                pFeatureLayer.FeatureClass = pFeatureClass;
                // The layer takes the file name as its display name.
                pFeatureLayer.Name = prt_strFileName;
                IGeoFeatureLayer pGeoLayer = (IGeoFeatureLayer)pFeatureLayer;
                pGeoLayer.Renderer = (IFeatureRenderer)pSimpleRenderer;

                //レイヤを追加
                pMxDocument.ActiveView.FocusMap.AddLayer(pFeatureLayer);

                //出力データを表示
                pMxDocument.ActiveView.ContentsChanged();
                pMxDocument.UpdateContents();
                pMxDocument.ActiveView.Refresh();

                return true;
            }
            catch (Exception ex)
            {
                // Errors from opening or adding the layer are shown and reported as false.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }


    }
}
