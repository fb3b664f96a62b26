/*
 * Loads a SNAPLib instance from ArcMap layers and fills Windows Forms controls with layer and
 * field choices. SetBoundary builds a box from the network layer's extent, widened by the
 * optional, buffered extents of two point layers. SetNetwork turns each polyline feature into
 * weighted segments, and the SetPoint overloads pass point features with their group numbers,
 * buffers and optional observed and additive values. SetNetwork and SetPoint read only the
 * selected features when the layer has a selection. All of these report problems in a message box
 * and return false rather than throw. Layers are found by name through GetFeatureLayer, and the
 * combo-box helpers and IsExistsLayer walk the layers the same way: top-level layers plus the
 * direct children of group layers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ESRI.ArcGIS;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.esriSystem;

namespace SNAP_ArcMap
{
    using SNAPLib = global::SNAPLib.SNAPLib;
    /// <summary>
    /// All members are static; the only shared state is the vertex tolerance read once at type
    /// initialization.
    /// </summary>
    class cmmnArcMap
    {
        /// <summary>
        /// Read from the registry by the static constructor and passed unchanged to every
        /// snap.SetBoundary call, so all callers share the same tolerance.
        /// </summary>
        private static double pvVertexTolerance;

        /// <summary>
        /// Runs once, before the class is first used. The sub key must be opened before
        /// GetVertexTolerance is called and closed after it. An exception here becomes a type
        /// initialization error on the first use of any member of the class.
        /// </summary>
        static cmmnArcMap()
        {
            //Vertex共有設定
            TSControlRegister.PSControlRegister cr = new TSControlRegister.PSControlRegister();

            //レジストリを開く
            cr.OpenSubKey();
            pvVertexTolerance = cr.GetVertexTolerance();

            cr.CloseSubKey();
        }

        /// <summary>
        /// SetBoundary
        /// </summary>
        /// <param name="strNetworkLayerName"></param>
        /// <param name="strBasicPointLayerName"></param>
        /// <param name="strNonBasicPointLayerName"></param>
        /// <param name="dblBasicPointBuffer"></param>
        /// <param name="dblNonBasicPointBuffer"></param>
        /// <param name="pMap"></param>
        /// <param name="snap"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool SetBoundary(string strNetworkLayerName,
                                               string strBasicPointLayerName,
                                               string strNonBasicPointLayerName,
                                               double dblBasicPointBuffer,
                                               double dblNonBasicPointBuffer,
                                               ESRI.ArcGIS.Carto.IMap pMap, SNAPLib snap)
        {
            // The result box starts as the network layer's area of interest and can only grow.
            // Each named point layer's box is padded on all six sides by the absolute value of its
            // buffer, then merged by keeping the smaller minimum and the larger maximum on each
            // axis. Example: network X 0..100 and outcrop X 10..120 with buffer -5 give 5..125 for
            // the outcrop and 0..125 for the result.
            double realXMin = 0.0;
            double realYMin = 0.0;
            double realXMax = 0.0;
            double realYMax = 0.0;
            double realZMin = 0.0;
            double realZMax = 0.0;

            try
            {
                //「Network」レイヤを取得
                IFeatureLayer pCurrentLayer = GetFeatureLayer(strNetworkLayerName, pMap);
                // A missing network layer stops the method before any bound is computed, so snap
                // is not touched.
                if (pCurrentLayer == null)
                {
                    MessageBox.Show(Properties.Resources.MSG_126, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // AreaOfInterest supplies the layer's extent; its Z values can be NaN for layers
                // without Z, which is handled after the merge.
                IEnvelope pEnv = pCurrentLayer.AreaOfInterest;
                realXMin = pEnv.XMin;
                realXMax = pEnv.XMax;
                realYMin = pEnv.YMin;
                realYMax = pEnv.YMax;

                realZMin = pEnv.ZMin;
                realZMax = pEnv.ZMax;

                //「Outcrop」レイヤを取得
                //指定がない場合はスルー
                double tmpXMin = 0.0;
                double tmpXMax = 0.0;
                double tmpYMin = 0.0;
                double tmpYMax = 0.0;
                double tmpZMin = 0.0;
                double tmpZMax = 0.0;

                // Only the empty string means "no layer chosen" and skips this block; any other
                // name must resolve to a layer or the method fails.
                if (strBasicPointLayerName != "")
                {
                    pCurrentLayer = GetFeatureLayer(strBasicPointLayerName, pMap);
                    if (pCurrentLayer == null)
                    {
                        MessageBox.Show(Properties.Resources.MSG_127, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    pEnv = pCurrentLayer.AreaOfInterest;
                    tmpXMin = pEnv.XMin;
                    tmpXMax = pEnv.XMax;
                    tmpYMin = pEnv.YMin;
                    tmpYMax = pEnv.YMax;

                    tmpZMin = pEnv.ZMin;
                    tmpZMax = pEnv.ZMax;

                    // The sign of the buffer is dropped, so -5 and 5 both pad by 5; a zero buffer
                    // leaves the layer's box as read.
                    dblBasicPointBuffer = ((dblBasicPointBuffer < 0) ? dblBasicPointBuffer * -1 : dblBasicPointBuffer);

                    if (dblBasicPointBuffer > 0)
                    {
                        tmpXMin = tmpXMin - dblBasicPointBuffer;
                        tmpXMax = tmpXMax + dblBasicPointBuffer;
                        tmpYMin = tmpYMin - dblBasicPointBuffer;
                        tmpYMax = tmpYMax + dblBasicPointBuffer;

                        tmpZMin = tmpZMin - dblBasicPointBuffer;
                        tmpZMax = tmpZMax + dblBasicPointBuffer;
                    }

                    // A comparison with NaN is false. A NaN Z from this layer therefore keeps the
                    // current result, and a NaN already in the result is never replaced here.
                    realXMin = ((tmpXMin <= realXMin) ? tmpXMin : realXMin);
                    realXMax = ((tmpXMax >= realXMax) ? tmpXMax : realXMax);
                    realYMin = ((tmpYMin <= realYMin) ? tmpYMin : realYMin);
                    realYMax = ((tmpYMax >= realYMax) ? tmpYMax : realYMax);

                    realZMin = ((tmpZMin <= realZMin) ? tmpZMin : realZMin);
                    realZMax = ((tmpZMax >= realZMax) ? tmpZMax : realZMax);
                }

                // Same handling as the basic layer, with its own message and its own buffer.
                if (strNonBasicPointLayerName != "")
                {
                    pCurrentLayer = GetFeatureLayer(strNonBasicPointLayerName, pMap);
                    if (pCurrentLayer == null)
                    {
                        MessageBox.Show(Properties.Resources.MSG_128, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    pEnv = pCurrentLayer.AreaOfInterest;
                    tmpXMin = pEnv.XMin;
                    tmpXMax = pEnv.XMax;
                    tmpYMin = pEnv.YMin;
                    tmpYMax = pEnv.YMax;

                    tmpZMin = pEnv.ZMin;
                    tmpZMax = pEnv.ZMax;

                    // Same padding rule as above: the absolute value of this layer's buffer is
                    // used, and zero means no padding.
                    dblNonBasicPointBuffer = ((dblNonBasicPointBuffer < 0) ? dblNonBasicPointBuffer * -1 : dblNonBasicPointBuffer);

                    if (dblNonBasicPointBuffer > 0)
                    {
                        tmpXMin = tmpXMin - dblNonBasicPointBuffer;
                        tmpXMax = tmpXMax + dblNonBasicPointBuffer;
                        tmpYMin = tmpYMin - dblNonBasicPointBuffer;
                        tmpYMax = tmpYMax + dblNonBasicPointBuffer;

                        tmpZMin = tmpZMin - dblNonBasicPointBuffer;
                        tmpZMax = tmpZMax + dblNonBasicPointBuffer;
                    }

                    // Same merge as for the basic layer: the smaller minimum and the larger
                    // maximum win on each axis.
                    realXMin = ((tmpXMin <= realXMin) ? tmpXMin : realXMin);
                    realXMax = ((tmpXMax >= realXMax) ? tmpXMax : realXMax);
                    realYMin = ((tmpYMin <= realYMin) ? tmpYMin : realYMin);
                    realYMax = ((tmpYMax >= realYMax) ? tmpYMax : realYMax);

                    realZMin = ((tmpZMin <= realZMin) ? tmpZMin : realZMin);
                    realZMax = ((tmpZMax >= realZMax) ? tmpZMax : realZMax);
                }

                //Zが取得できない(NaN)場合はzero
                realZMin = (Double.IsNaN(realZMin)) ? 0 : realZMin;
                // Together with the line above, any Z bound still NaN becomes 0. Because the merge
                // never replaces a NaN coming from the network layer, a network layer without Z
                // gives 0 here whatever the point layers hold.
                realZMax = (Double.IsNaN(realZMax)) ? 0 : realZMax;

                // The combined box goes to snap as min/max pairs for X, Y and Z, followed by the
                // registry tolerance; a false result from snap gets its own message.
                if (!snap.SetBoundary(realXMin, realXMax, realYMin, realYMax, realZMin, realZMax, pvVertexTolerance))
                {
                    MessageBox.Show(Properties.Resources.MSG_129, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                // Any exception, including COM errors raised by ArcObjects, is shown to the user
                // and turned into false.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// SetNetwork
        /// </summary>
        /// <param name="bln3D"></param>
        /// <param name="strNetworkLayerName"></param>
        /// <param name="strGroupNoFieldName"></param>
        /// <param name="strLogicalLenFieldName"></param>
        /// <param name="strDirFieldName"></param>
        /// <param name="intDirection"></param>
        /// <param name="pMap"></param>
        /// <param name="snap"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool SetNetwork(bool bln3D,
                                              string strNetworkLayerName,
                                              string strGroupNoFieldName,
                                              string strLogicalLenFieldName,
                                              string strDirFieldName,
                                              int intDirection,
            ESRI.ArcGIS.Carto.IMap pMap, SNAPLib snap)
        {
            // Each polyline feature becomes one group of segments. Zero-length segments are
            // dropped; the rest keep their end points (Z forced to 0 when bln3D is false) and
            // their straight-line length. Each length is then scaled by the feature's logical
            // length divided by the sum of its kept lengths. Example: kept lengths 3 and 4 with a
            // logical length of 14 give a factor of 2 and weights 6 and 8, so the weights of one
            // feature add up to its logical length.
            int intGroupNo;
            int intDir;
            // Set again for each feature. It is true only when intDirection is positive and that
            // feature's direction field holds 2; it is passed to snap unchanged.
            bool blnReverse; // false:Down true:Up

            ESRI.ArcGIS.Geometry.IPolyline pLine;
            ESRI.ArcGIS.Geometry.ISegmentCollection pSegmentCol;
            ESRI.ArcGIS.Geometry.ISegment pSegment;

            ESRI.ArcGIS.Geometry.IPoint pPointF;
            ESRI.ArcGIS.Geometry.IPoint pPointT;

            // Buffers for one feature at a time, cleared at the start of each feature and filled
            // in parallel, so index i describes one kept segment.
            List<Double> pvList_dblFromX = new List<Double>();
            List<Double> pvList_dblFromY = new List<Double>();
            List<Double> pvList_dblFromZ = new List<Double>();
            List<Double> pvList_dblToX = new List<Double>();
            List<Double> pvList_dblToY = new List<Double>();
            List<Double> pvList_dblToZ = new List<Double>();
            List<Double> pvList_dblWeightValue = new List<Double>();
            Double dblFromX, dblFromY, dblFromZ, dblToX, dblToY, dblToZ;
            Double dblWeightValue;
            Double dblLength;
            Double dblTotalLength;


            // Declared outside the try block so that finally can release the cursor on every path
            // out of the method.
            IFeatureCursor pFeatureCursor = null;

            try
            {
                //「Network」レイヤを取得
                IFeatureLayer pFeatureLayer = GetFeatureLayer(strNetworkLayerName, pMap);
                if (pFeatureLayer == null)
                {
                    MessageBox.Show(Properties.Resources.MSG_130, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                IFeatureClass pFeatureClass = pFeatureLayer.FeatureClass;
                int cnt = pFeatureClass.FeatureCount(null);

                // FindField gives -1 for a name not present in the class; only the logical-length
                // index is tested for -1 below.
                int intGroupNoFld = pFeatureClass.FindField(strGroupNoFieldName);
                int intLogicalLenFld = pFeatureClass.FindField(strLogicalLenFieldName);
                int intDirFld = pFeatureClass.FindField(strDirFieldName);

                // A selection takes priority: with nothing selected the whole feature class is
                // searched, otherwise only the selected features are read.
                IFeatureSelection pFeatureSelection = (IFeatureSelection)pFeatureLayer;
                ISelectionSet pSelection = pFeatureSelection.SelectionSet;
                ICursor pCursor;
                if (pSelection.Count == 0)
                {
                    // The false argument requests a non-recycling cursor, so each NextFeature call
                    // returns a separate feature object.
                    pFeatureCursor = pFeatureClass.Search(null, false);
                }
                else
                {
                    pSelection.Search(null, false, out pCursor);
                    pFeatureCursor = (IFeatureCursor)pCursor;
                }

                IFeature pFeature = pFeatureCursor.NextFeature();
                while (pFeature != null)
                {
                    // The group number is converted for each feature; a null or non-numeric value
                    // throws and ends in the catch block with false.
                    intGroupNo = Convert.ToInt32(pFeature.get_Value(intGroupNoFld));

                    blnReverse = false;
                    // The direction field is read only when intDirection is positive. Its value is
                    // parsed from text, so a feature with an empty value throws.
                    if (intDirection > 0)
                    {
                        intDir = int.Parse(pFeature.get_Value(intDirFld).ToString());
                        if (intDir == 2)
                        {
                            blnReverse = true; // false:Down true:Up
                        }
                    }

                    // Polylineとして取得
                    pLine = (IPolyline)pFeature.ShapeCopy;
                    // ShapeCopy gives a copy of the geometry, read through its segment collection;
                    // a shape that is not a polyline fails the cast and ends in the catch block.
                    pSegmentCol = (ISegmentCollection)pLine;

                    // Reset for each feature. intSegmentCnt counts only the segments that pass the
                    // zero-length filter and bounds the second loop.
                    dblTotalLength = 0.0;
                    pvList_dblFromX.Clear();
                    pvList_dblFromY.Clear();
                    pvList_dblFromZ.Clear();
                    pvList_dblToX.Clear();
                    pvList_dblToY.Clear();
                    pvList_dblToZ.Clear();
                    pvList_dblWeightValue.Clear();
                    int intSegmentCnt = 0;

                    // ジオメトリにあるセグメント回数分ループ
                    for (int i = 0; i < pSegmentCol.SegmentCount; i++)
                    {
                        pSegment = pSegmentCol.get_Segment(i);

                        //始終点の値＝0であれば除外する
                        if (pSegment.Length != 0)
                        {
                            // Zero-length segments are skipped entirely: they are not counted, not
                            // added to the total and not passed to snap.
                            intSegmentCnt++;
                            //開始と終了のポイントを取得
                            pPointF = pSegment.FromPoint;
                            pPointT = pSegment.ToPoint;

                            //開始点の各座標を取得
                            dblFromX = pPointF.X;
                            dblFromY = pPointF.Y;
                            dblToX = pPointT.X;
                            dblToY = pPointT.Y;

                            // In 2D mode both Z values become 0, so the length computed below is
                            // planar even when the geometry carries Z.
                            if (bln3D)
                            {
                                dblFromZ = pPointF.Z;
                                dblToZ = pPointT.Z;
                            }
                            else
                            {
                                dblFromZ = 0.0;
                                dblToZ = 0.0;
                            }

                            //Upが選択されたら逆転させる
                            if (intDirection == 2)
                            {
                                // The swap depends on intDirection alone, not on the feature's
                                // direction field, so with intDirection 2 every segment's ends are
                                // reversed. The swap does not change the length.
                                cmmnFunction.SwapDouble(ref dblFromX, ref dblToX);
                                cmmnFunction.SwapDouble(ref dblFromY, ref dblToY);
                                cmmnFunction.SwapDouble(ref dblFromZ, ref dblToZ);
                            }

                            //距離計測
                            dblLength = Math.Sqrt((dblToX - dblFromX) * (dblToX - dblFromX)
                                + (dblToY - dblFromY) * (dblToY - dblFromY)
                                + (dblToZ - dblFromZ) * (dblToZ - dblFromZ));

                            //Total distance once measured
                            dblTotalLength += dblLength;

                            // パラメータ情報格納
                            pvList_dblFromX.Add(dblFromX);
                            // The seven lists stay parallel: each kept segment adds one entry to
                            // every list. Its weight is the Euclidean length, e.g. 5 for a segment
                            // from (0,0,0) to (3,4,0).
                            pvList_dblFromY.Add(dblFromY);
                            pvList_dblFromZ.Add(dblFromZ);
                            pvList_dblToX.Add(dblToX);
                            pvList_dblToY.Add(dblToY);
                            pvList_dblToZ.Add(dblToZ);
                            pvList_dblWeightValue.Add(dblLength);
                        }
                    }

                    // ***Logacal Length → if there is a real physical value, weighted
                    dblWeightValue = ((intLogicalLenFld > -1) ? Convert.ToDouble(pFeature.get_Value(intLogicalLenFld)) / dblTotalLength : 1);

                    // The factor above is the logical length divided by the sum of the kept
                    // lengths, or 1 when the logical-length field is absent. When every segment
                    // has zero length the total is 0, but this loop then runs zero times and
                    // nothing is sent.
                    for (int i = 0; i < intSegmentCnt; i++)
                    {
                        // Segments are sent in the order they appear in the geometry, each with
                        // the feature's group number, the reverse flag and its scaled weight.
                        snap.AddSegment(intGroupNo, blnReverse, dblWeightValue * pvList_dblWeightValue[i],
                            pvList_dblFromX[i], pvList_dblFromY[i], pvList_dblFromZ[i], pvList_dblToX[i], pvList_dblToY[i], pvList_dblToZ[i]);
                    }

                    // Advance only after all of this feature's segments have been sent.
                    pFeature = pFeatureCursor.NextFeature();
                }

                // Reached after the last feature; an empty layer or empty cursor also returns
                // true, with nothing added to snap.
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // The COM cursor is released explicitly; this also runs after a return or an
                // exception.
                if (pFeatureCursor != null) if (System.Runtime.InteropServices.Marshal.IsComObject(pFeatureCursor)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
        }

        /// <summary>
        /// SetPoint(Basic Node)
        /// </summary>
        /// <param name="strLayerName"></param>
        /// <param name="strGroupNoFieldName"></param>
        /// <param name="dblBuffer"></param>
        /// <param name="pMap"></param>
        /// <param name="snap"></param>
        /// <param name="intBasicNonBasicFlag"></param>
        /// <param name="strAdditiveValueFieldName"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool SetPoint(string strLayerName, 
                                            string strGroupNoFieldName,
                                            double dblBuffer, 
                                            ESRI.ArcGIS.Carto.IMap pMap, 
                                            SNAPLib snap,
                                            int intBasicNonBasicFlag,
                                            string strAdditiveValueFieldName)
        {
            // Sends each point feature to snap through one delegate chosen before the loop: flag 0
            // uses AddBasePoint, and any other value uses AddNonBasePoint. Each call gets the
            // group number, X, Y, Z (0 for a layer without Z), the buffer, 0.0 in the sixth slot
            // and the additive value. The additive value is 0 when no additive field is given or
            // found, and a negative value stops the import.
            IFeatureCursor pFeatureCursor = null;

            try
            {
                int intGroupNo;
                Double dblAdditiveValue;
                ESRI.ArcGIS.Geometry.IPoint pPoint;
                IZAware pZAware;
                //デリゲート定義
                AddPoint2 pAddPoint2;

                //ポイントレイヤを取得
                IFeatureLayer pFeatureLayer = GetFeatureLayer(strLayerName, pMap);
                if (pFeatureLayer == null)
                {
                    MessageBox.Show(Properties.Resources.MSG_131, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                IFeatureClass pFeatureClass = pFeatureLayer.FeatureClass;
                int intGroupNoFld = pFeatureClass.FindField(strGroupNoFieldName);

                // Stays -1 when no additive field name is passed or FindField does not find the
                // name; -1 later means an additive value of 0 for every point.
                int intAdditiveValueFld = -1;
                if (strAdditiveValueFieldName != null)
                {
                    intAdditiveValueFld = pFeatureClass.FindField(strAdditiveValueFieldName);
                }

                // Both snap methods match the AddPoint2 signature, so one loop serves both kinds
                // of point.
                if (intBasicNonBasicFlag == 0)
                {
                    pAddPoint2 = snap.AddBasePoint;
                }
                else
                {
                    pAddPoint2 = snap.AddNonBasePoint;
                }

                // Z support is decided once from the feature class definition and chooses which of
                // the two loops below runs.
                bool blnIs3D = cmmnArcMap.Is3D(pFeatureClass);

                IFeatureSelection pFeatureSelection = (IFeatureSelection)pFeatureLayer;
                ISelectionSet pSelection = pFeatureSelection.SelectionSet;
                ICursor pCursor;
                if (pSelection.Count == 0)
                {
                    pFeatureCursor = pFeatureClass.Search(null, false);
                }
                else
                {
                    pSelection.Search(null, false, out pCursor);
                    pFeatureCursor = (IFeatureCursor)pCursor;
                }

                //ジオメトリの情報を取得
                //条件：ポイントの3次元属性、フィーチャ数
                IFeature pFeature = pFeatureCursor.NextFeature();
                // Both loops read the same attributes; the 3D loop also checks each point's Z
                // awareness and passes its Z.
                if (blnIs3D)
                {
                    while (pFeature != null)
                    {
                        intGroupNo = Convert.ToInt32(pFeature.get_Value(intGroupNoFld));

                        if (intAdditiveValueFld < 0)
                        {
                            dblAdditiveValue = 0;
                        }
                        else
                        {
                            // Parsed from the value's text, so a null or non-numeric value throws
                            // and is reported by the catch block.
                            dblAdditiveValue = double.Parse(pFeature.get_Value(intAdditiveValueFld).ToString());
                        }

                        // A negative additive value ends the whole import at this feature; points
                        // already passed to the delegate are not taken back here.
                        if (dblAdditiveValue < 0)
                        {
                            MessageBox.Show(Properties.Resources.MSG_252, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }

                        pPoint = (IPoint)pFeature.ShapeCopy;

                        // Even in a Z-enabled class, every point geometry is checked, and a single
                        // point without Z awareness ends the import with false.
                        pZAware = (IZAware)pPoint;
                        if (!pZAware.ZAware)
                        {
                            MessageBox.Show(Properties.Resources.MSG_132, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }

                        // In this overload the sixth argument is always 0.0; only the
                        // observed-value overload fills it.
                        pAddPoint2(intGroupNo, pPoint.X, pPoint.Y, pPoint.Z, dblBuffer, 0.0, dblAdditiveValue);

                        pFeature = pFeatureCursor.NextFeature();
                    }
                }
                else
                {
                    while (pFeature != null)
                    {
                        intGroupNo = Convert.ToInt32(pFeature.get_Value(intGroupNoFld));

                        if (intAdditiveValueFld < 0)
                        {
                            dblAdditiveValue = 0;
                        }
                        else
                        {
                            dblAdditiveValue = double.Parse(pFeature.get_Value(intAdditiveValueFld).ToString());
                        }

                        if (dblAdditiveValue < 0)
                        {
                            MessageBox.Show(Properties.Resources.MSG_252, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }

                        pPoint = (IPoint)pFeature.ShapeCopy;

                        // 2D layer: Z is passed as 0.0 and no per-point Z check is made.
                        pAddPoint2(intGroupNo, pPoint.X, pPoint.Y, 0.0, dblBuffer, 0.0, dblAdditiveValue);

                        pFeature = pFeatureCursor.NextFeature();
                    }
                }

                // True once the cursor is exhausted, including when the layer or selection has no
                // features.
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // Releases the COM cursor on every exit path, as in SetNetwork.
                if (pFeatureCursor != null) if (System.Runtime.InteropServices.Marshal.IsComObject(pFeatureCursor)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
        }

        /// <summary>
        /// SetPoint (OutCrop)
        /// </summary>
        /// <param name="strLayerName"></param>
        /// <param name="strGroupNoFieldName"></param>
        /// <param name="strObservedValueFieldName"></param>
        /// <param name="dblBuffer"></param>
        /// <param name="pMap"></param>
        /// <param name="snap"></param>
        /// <param name="strAdditiveValueFieldName"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool SetPoint(string strLayerName, 
                                            string strGroupNoFieldName,
                                            string strObservedValueFieldName,
                                            double dblBuffer, 
                                            ESRI.ArcGIS.Carto.IMap pMap, 
                                            SNAPLib snap,
                                            string strAdditiveValueFieldName)
        {
            // Follows the basic overload but always calls snap.AddBasePoint, and fills the sixth
            // argument with the value read from the observed-value field of each feature. Neither
            // the observed value nor the additive value is tested for sign here, so negative
            // values go to snap as read.
            IFeatureCursor pFeatureCursor = null;

            try
            {
                int intGroupNo;
                Double dblAdditiveValue;
                Double dblObservedValue;
                ESRI.ArcGIS.Geometry.IPoint pPoint;
                IZAware pZAware;

                //ポイントレイヤを取得
                IFeatureLayer pFeatureLayer = GetFeatureLayer(strLayerName, pMap);
                if (pFeatureLayer == null)
                {
                    MessageBox.Show(Properties.Resources.MSG_133, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                IFeatureClass pFeatureClass = pFeatureLayer.FeatureClass;
                int intGroupNoFld = pFeatureClass.FindField(strGroupNoFieldName);
                // Looked up once; every feature's observed value is read through this index.
                int intObservedValueFld = pFeatureClass.FindField(strObservedValueFieldName);

                int intAdditiveValueFld = -1;
                if (strAdditiveValueFieldName != null)
                {
                    intAdditiveValueFld = pFeatureClass.FindField(strAdditiveValueFieldName);
                }

                // As in the basic overload, this choice is made once for the class and picks the
                // loop.
                bool blnIs3D = cmmnArcMap.Is3D(pFeatureClass);

                IFeatureSelection pFeatureSelection = (IFeatureSelection)pFeatureLayer;
                ISelectionSet pSelection = pFeatureSelection.SelectionSet;
                ICursor pCursor;
                if (pSelection.Count == 0)
                {
                    // With no selection the whole class is read; otherwise only the selected
                    // features are read.
                    pFeatureCursor = pFeatureClass.Search(null, false);
                }
                else
                {
                    pSelection.Search(null, false, out pCursor);
                    pFeatureCursor = (IFeatureCursor)pCursor;
                }

                //ジオメトリの情報を取得
                //条件：ポイントの3次元属性、フィーチャ数
                IFeature pFeature = pFeatureCursor.NextFeature();
                if (blnIs3D)
                {
                    while (pFeature != null)
                    {
                        intGroupNo = Convert.ToInt32(pFeature.get_Value(intGroupNoFld));

                        if (intAdditiveValueFld < 0)
                        {
                            dblAdditiveValue = 0;
                        }
                        else
                        {
                            dblAdditiveValue = double.Parse(pFeature.get_Value(intAdditiveValueFld).ToString());
                        }

                        // Parsed from text like the additive value; an empty or non-numeric value
                        // throws and ends in the catch block.
                        dblObservedValue = double.Parse(pFeature.get_Value(intObservedValueFld).ToString());

                        pPoint = (IPoint)pFeature.ShapeCopy;

                        pZAware = (IZAware)pPoint;
                        // Same per-point Z check as the basic overload, with its own message.
                        if (!pZAware.ZAware)
                        {
                            MessageBox.Show(Properties.Resources.MSG_134, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }

                        // The observed value takes the sixth slot, which the basic overload leaves
                        // at 0.0.
                        snap.AddBasePoint(intGroupNo, pPoint.X, pPoint.Y, pPoint.Z, dblBuffer, dblObservedValue, dblAdditiveValue);

                        pFeature = pFeatureCursor.NextFeature();
                    }
                }
                else
                {
                    while (pFeature != null)
                    {
                        intGroupNo = Convert.ToInt32(pFeature.get_Value(intGroupNoFld));

                        if (intAdditiveValueFld < 0)
                        {
                            dblAdditiveValue = 0;
                        }
                        else
                        {
                            dblAdditiveValue = double.Parse(pFeature.get_Value(intAdditiveValueFld).ToString());
                        }

                        dblObservedValue = double.Parse(pFeature.get_Value(intObservedValueFld).ToString());

                        pPoint = (IPoint)pFeature.ShapeCopy;

                        // 2D layer: Z is 0.0 and the observed and additive values are passed as
                        // read.
                        snap.AddBasePoint(intGroupNo, pPoint.X, pPoint.Y, 0.0, dblBuffer, dblObservedValue, dblAdditiveValue);

                        pFeature = pFeatureCursor.NextFeature();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                if (pFeatureCursor != null) if (System.Runtime.InteropServices.Marshal.IsComObject(pFeatureCursor)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
        }

        /// <summary>
        /// SetPoint(Basic Node, no additive value)
        /// </summary>
        public static bool SetPoint(string strLayerName, string strGroupNoFieldName, double dblBuffer,
                                            ESRI.ArcGIS.Carto.IMap pMap, SNAPLib snap)
        {
            // Shortcut for basic points: flag 0 selects AddBasePoint, and a null additive field
            // name gives an additive value of 0 for every point.
            return SetPoint(strLayerName, strGroupNoFieldName, dblBuffer, pMap, snap, 0, null);
        }

        /// <summary>
        /// SetPoint(Observed Value, no additive value)
        /// </summary>
        public static bool SetPoint(string strLayerName, string strGroupNoFieldName, string strObservedValueFieldName,
                                            double dblBuffer, ESRI.ArcGIS.Carto.IMap pMap, SNAPLib snap)
        {
            // Passes a null additive field name, so every point gets an additive value of 0 along
            // with its observed value.
            return SetPoint(strLayerName, strGroupNoFieldName, strObservedValueFieldName, dblBuffer, pMap, snap, null);
        }

        /// <summary>
        /// Delegate delaration
        /// </summary>
        /// <param name="intGroupNo"></param>
        /// <param name="dblX"></param>
        /// <param name="dblY"></param>
        /// <param name="dblZ"></param>
        /// <param name="dblBuffer"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private delegate bool AddPoint(int intGroupNo, Double dblX, Double dblY, Double dblZ, Double dblBuffer);
        /// <summary>
        /// Matches snap.AddBasePoint and snap.AddNonBasePoint, so the basic SetPoint overload can
        /// pick one at run time and keep a single loop.
        /// </summary>
        private delegate bool AddPoint2(int intGroupNo, Double dblX, Double dblY, Double dblZ, Double dblBuffer, Double dblZValue, Double dblAdditiveValue);

        /// <summary>
        /// Get Feature Layer
        /// -ある名前のフィーチャレイヤを返す
        /// </summary>
        /// <param name="strLayerName"></param>
        /// <param name="pMap"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static IFeatureLayer GetFeatureLayer(string strLayerName, ESRI.ArcGIS.Carto.IMap pMap)
        {
            // Walks the map's layers in order and, for a group layer, only its direct children.
            // The first feature layer whose name equals strLayerName exactly (case-sensitive) is
            // returned. Layers inside nested groups and non-feature layers never match. No match
            // gives null, which every caller turns into a message or an early return.
            IFeatureLayer pFeatureLayer = null;

            for (int i = 0; i < pMap.LayerCount; i++)
            {
                ILayer pLayer = pMap.get_Layer(i);
                // A group layer is checked first and is never itself compared by name; only its
                // feature-layer children are.
                if (pLayer is IGroupLayer)
                {
                    ICompositeLayer pCompositeLayer = (ICompositeLayer)pLayer;

                    for (int j = 0; j < pCompositeLayer.Count; j++)
                    {
                        if (pCompositeLayer.get_Layer(j) is IFeatureLayer)
                        {
                            pFeatureLayer = (IFeatureLayer)pCompositeLayer.get_Layer(j);

                            if (pFeatureLayer.Name == strLayerName)
                            {
                                return pFeatureLayer;
                            }
                        }
                    }
                }
                else if (pLayer is IFeatureLayer)
                {
                    pFeatureLayer = (IFeatureLayer)pLayer;

                    if (pFeatureLayer.Name == strLayerName)
                    {
                        return pFeatureLayer;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Set Layer NameToComboBox
        /// </summary>
        /// <param name="cboBox"></param>
        /// <param name="geometryType"></param>
        /// <param name="pMap"></param>
        /// <remarks></remarks>
        public static void SetLayerNameToComboBox(ComboBox cboBox, 
                                                          esriGeometryType geometryType,
                                                          IMap pMap)
        {
            // Lists the names of feature layers whose shape type equals geometryType, using the
            // same top-level and one-level group walk as GetFeatureLayer. A name appears as often
            // as it occurs, although GetFeatureLayer returns only the first layer with that name.
            IFeatureLayer pFeatureLayer = null;

            // Cleared first so that repeated calls do not pile up names.
            cboBox.Items.Clear();

            for (int i = 0; i < pMap.LayerCount; i++)
            {
                ILayer pLayer = pMap.get_Layer(i);

                if (pLayer is IGroupLayer)
                {
                    ICompositeLayer pCompositeLayer = (ICompositeLayer)pLayer;

                    for (int j = 0; j < pCompositeLayer.Count; j++)
                    {
                        if (pCompositeLayer.get_Layer(j) is IFeatureLayer)
                        {
                            pFeatureLayer = (IFeatureLayer)pCompositeLayer.get_Layer(j);
                            if (pFeatureLayer.FeatureClass.ShapeType == geometryType)
                            {
                                cboBox.Items.Add(pFeatureLayer.Name);
                            }
                        }
                    }
                }
                else if (pLayer is IFeatureLayer)
                {
                    pFeatureLayer = (IFeatureLayer)pLayer;
                    if (pFeatureLayer.FeatureClass.ShapeType == geometryType)
                    {
                        cboBox.Items.Add(pFeatureLayer.Name);
                    }
                }
            }

            // コンボボックスに、0個以上の項目が登録された場合
            if (cboBox.Items.Count > 0)
            {
                // Selects the first name when any layer matched; with no match the box stays empty
                // and unselected.
                cboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Check 3D CheckBox
        /// </summary>
        /// <param name="chkBox"></param>
        /// <param name="strLayerName"></param>
        /// <param name="pMap"></param>
        /// <remarks></remarks>
        public static void Set3DCheckBox(CheckBox chkBox,
                                                  string strLayerName,
                                                  IMap pMap)
        {
            // An unknown layer returns early and leaves the check box exactly as it was.
            IFeatureLayer pFeatureLayer = GetFeatureLayer(strLayerName, pMap);
            if (pFeatureLayer == null)
            {
                return;
            }

            IFeatureClass pFeatureClass = pFeatureLayer.FeatureClass;
            bool blnIs3D = cmmnArcMap.Is3D(pFeatureClass);
            // A layer with Z starts checked and enabled; without Z the box is unchecked and
            // disabled, so 3D cannot be chosen for it.
            if (blnIs3D)
            {
                chkBox.Checked = true;
                chkBox.Enabled = true;
            }
            else
            {
                chkBox.Checked = false;
                chkBox.Enabled = false;
            }
        }

        /// <summary>
        /// Set Field Name ToComboBox
        /// </summary>
        /// <param name="cboBox"></param>
        /// <param name="strLayerName"></param>
        /// <param name="pMap"></param>
        /// <param name="intFieldType"></param>
        /// <remarks></remarks>
        public static void SetFieldNameToComboBox(ComboBox cboBox,
                                                         string strLayerName,
                                                         IMap pMap, 
                                                         int intFieldType)
        {
            // Cleared before the lookup, so an unknown layer leaves the box empty.
            cboBox.Items.Clear();

            IFeatureLayer pFeatureLayer = GetFeatureLayer(strLayerName, pMap);
            if (pFeatureLayer == null)
            {
                return;
            }

            IFeatureClass pFeatureClass = pFeatureLayer.FeatureClass;
            IFields pFields = pFeatureClass.Fields;

            // Only writes the requested type code to the console; it does not affect the list.
            Console.WriteLine("{0:d}", intFieldType);

            // Code 0 lists Integer, OID and SmallInteger fields. Code 1 also lists Double and
            // Single fields. Code 2 lists the same as 1 with an empty entry first. Any other code
            // leaves the list empty.
            switch (intFieldType)
            {
                case 0:
                    for (int i = 0; i < pFields.FieldCount; i++)
                    {
                        IField pField = pFields.get_Field(i);
                        // The non-short-circuit | evaluates every comparison but gives the same
                        // result as ||.
                        if ((pField.Type == esriFieldType.esriFieldTypeInteger)
                            | (pField.Type == esriFieldType.esriFieldTypeOID)
                            | (pField.Type == esriFieldType.esriFieldTypeSmallInteger))
                        {
                            cboBox.Items.Add(pField.Name);
                        }
                    }
                    break;
                case 1:
                    for (int i = 0; i < pFields.FieldCount; i++)
                    {
                        IField pField = pFields.get_Field(i);
                        if ((pField.Type == esriFieldType.esriFieldTypeInteger)
                            | (pField.Type == esriFieldType.esriFieldTypeOID)
                            | (pField.Type == esriFieldType.esriFieldTypeSmallInteger)
                            | (pField.Type == esriFieldType.esriFieldTypeDouble)
                            | (pField.Type == esriFieldType.esriFieldTypeSingle))
                        {
                            cboBox.Items.Add(pField.Name);
                        }
                    }
                    break;
                case 2:
                    // The empty entry sits at index 0, so it becomes the default selection below.
                    cboBox.Items.Add("");
                    for (int i = 0; i < pFields.FieldCount; i++)
                    {
                        IField pField = pFields.get_Field(i);
                        if ((pField.Type == esriFieldType.esriFieldTypeInteger)
                            | (pField.Type == esriFieldType.esriFieldTypeOID)
                            | (pField.Type == esriFieldType.esriFieldTypeSmallInteger)
                            | (pField.Type == esriFieldType.esriFieldTypeDouble)
                            | (pField.Type == esriFieldType.esriFieldTypeSingle))
                        {
                            cboBox.Items.Add(pField.Name);
                        }
                    }
                    break;
            }

            // Picks the first entry when there is one: for code 2 this is the empty entry,
            // otherwise the first matching field.
            if (cboBox.Items.Count > 0)
            {
                cboBox.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Set Logical Length FieldName To ComboBox
        /// </summary>
        /// <param name="cboBox"></param>
        /// <param name="strLayerName"></param>
        /// <param name="pMap"></param>
        /// <remarks></remarks>
        public static void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, 
                                                                       string strLayerName, 
                                                                       IMap pMap)
        {
            // Cleared before the lookup, so an unknown layer leaves the box empty.
            cboBox.Items.Clear();

            IFeatureLayer pFeatureLayer = GetFeatureLayer(strLayerName, pMap);
            if (pFeatureLayer == null)
            {
                return;
            }

            IFeatureClass pFeatureClass = pFeatureLayer.FeatureClass;
            IFields pFields = pFeatureClass.Fields;

            //デフォルトは" "
            cboBox.Items.Add(" ");
            // A single space is added at index 0 before the fields. The loop then adds Integer,
            // OID, SmallInteger and Double fields; unlike SetFieldNameToComboBox, it leaves out
            // Single.
            for (int i = 0; i < pFields.FieldCount; i++)
            {
                IField pField = pFields.get_Field(i);
                if ((pField.Type == esriFieldType.esriFieldTypeInteger)
                    | (pField.Type == esriFieldType.esriFieldTypeOID)
                    | (pField.Type == esriFieldType.esriFieldTypeSmallInteger)
                    | (pField.Type == esriFieldType.esriFieldTypeDouble))
                {
                    cboBox.Items.Add(pField.Name);
                }
            }

            // Always true once the layer is found, because of the space entry, so the space is the
            // default selection.
            if (cboBox.Items.Count > 0)
            {
                cboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// IsExists Layer
        /// </summary>
        /// <param name="strDir"></param>
        /// <param name="strFileName"></param>
        /// <param name="pMap"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool IsExistsLayer(string strDir,
                                                 string strFileName,
                                                 IMap pMap)
        {
            // Returns true when a feature layer in the map already reads strFileName from
            // directory strDir. The workspace path and strDir are compared after a trailing
            // separator is removed from each, and the dataset's BrowseName must equal strFileName
            // exactly. The first match shows a message, with a different message for grouped and
            // top-level layers, and returns true; otherwise the result is false.
            strDir = delyen(strDir);
            // 最後の"\"除去

            IFeatureLayer pFeatureLayer = null;
            IDataset pDataset;
            IWorkspace pWorkspace;
            string strWorkspace;

            for (int i = 0; i < pMap.LayerCount; i++)
            {
                ILayer pLayer = pMap.get_Layer(i);

                if (pLayer is IGroupLayer)
                {
                    ICompositeLayer pCompositeLayer = (ICompositeLayer)pLayer;
                    for (int j = 0; j < pCompositeLayer.Count; j++)
                    {
                        if (pCompositeLayer.get_Layer(j) is IFeatureLayer)
                        {
                            pFeatureLayer = (IFeatureLayer)pCompositeLayer.get_Layer(j);

                            // The feature class is read as an IDataset to reach its workspace path
                            // and browse name.
                            pDataset = (IDataset)pFeatureLayer.FeatureClass;
                            pWorkspace = pDataset.Workspace;
                            strWorkspace = pWorkspace.PathName;
                            // WorkSpace名前取得
                            strWorkspace = delyen(strWorkspace);
                            // 最後の"\"除去

                            if (strWorkspace == strDir && pDataset.BrowseName == strFileName)
                            {
                                // Stops at the first match inside a group layer; later layers are
                                // not examined.
                                MessageBox.Show(Properties.Resources.MSG_246, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return true;
                            }
                        }
                    }
                }
                else if (pLayer is IFeatureLayer)
                {
                    pFeatureLayer = (IFeatureLayer)pLayer;

                    pDataset = (IDataset)pFeatureLayer.FeatureClass;
                    pWorkspace = pDataset.Workspace;
                    strWorkspace = pWorkspace.PathName;
                    // WorkSpace名前取得
                    strWorkspace = delyen(strWorkspace);
                    // 最後の"\"除去

                    if (strWorkspace == strDir && pDataset.BrowseName == strFileName)
                    {
                        // Same check for a top-level feature layer, with its own message.
                        MessageBox.Show(Properties.Resources.MSG_247, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 最後の"\"を除去
        /// </summary>
        /// <param name="strDir"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private static string delyen(string strDir)
        {
            // Looks only at the last character: LastIndexOf with start Length-1 and count 1 can
            // find the separator only there. Example: C:\data\ gives index 7 and becomes C:\data,
            // while C:\data gives -1 and is returned unchanged.
            int intDirEn = strDir.LastIndexOf(System.IO.Path.DirectorySeparatorChar, strDir.Length - 1, 1);

            // The index must be above 0, so a string made only of a single separator is returned
            // as it is.
            if (intDirEn > 0)
            {
                // 左から数えて指定位置字前までの文字列を返す
                strDir = strDir.Substring(0, intDirEn);
            }

            return strDir;
        }

        /// <summary>
        /// チェックボックスの状態・コンボボックスの編集の可否のチェック
        /// </summary>
        /// <param name="pFeatureClass"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool Is3D(IFeatureClass pFeatureClass)
        {
            // Reads HasZ from the geometry definition of the shape field, so the answer applies to
            // the whole feature class, not to each feature; SetPoint still checks each point's Z
            // awareness on its own.
            IGeometryDef pGeometryDef;
            IFields pFields = pFeatureClass.Fields;

            // The shape field is found by name to get its index, which is needed to read its
            // geometry definition.
            int intShape = pFields.FindField(pFeatureClass.ShapeFieldName);
            IField pField = pFields.get_Field(intShape);
            pGeometryDef = pField.GeometryDef;
            return pGeometryDef.HasZ;
        }

    }
}
