/*
 * Exposes the PSNetwork engine to pointer-based callers. A sequential struct holding only a
 * GCHandle is set up with Construct, used through static methods that take the struct pointer, and
 * released with Destruct. Every other static method resolves that handle through N and forwards
 * its arguments to one PSNetwork member, sometimes adding fixed defaults or an enum value, and
 * returns the result unchanged. The network, points, analysis results and record cursors all live
 * in the PSNetwork object, so the struct serves only as an identity. Calls must fall between
 * Construct and Destruct; outside that window N throws.
 */
using System;
using System.Runtime.InteropServices;

namespace SNAPLib
{
    /// <summary>
    /// The engine core that SNAPLib wraps (the native PSSNAP, written in C#).
    /// The struct lives on the CppRuntime heap and holds a handle to the managed state (PSNetwork).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct PSSNAP
    {
        /// <summary>
        /// The only field. It holds a GCHandle converted to IntPtr, so the struct stays blittable
        /// and can sit in memory the garbage collector does not scan. IntPtr.Zero marks a struct
        /// that is destroyed or zero-filled, and N checks for it before every use.
        /// </summary>
        private IntPtr m_hNetwork;

        #region "生成・破棄"

        /// <summary>
        /// Allocates a fresh PSNetwork and a normal, unpinned GCHandle that keeps it reachable
        /// while only unmanaged memory refers to it. It returns the same pointer so allocation and
        /// construction can be chained. Each Construct must be paired with a Destruct, or the
        /// PSNetwork is never collected.
        /// </summary>
        public static PSSNAP* Construct(PSSNAP* p)
        {
            p->m_hNetwork = GCHandle.ToIntPtr(GCHandle.Alloc(new PSNetwork()));
            return p;
        }

        public static void Destruct(PSSNAP* p)
        {
            // This early return makes a second Destruct a no-op instead of a second Free on the
            // same handle.
            if (p->m_hNetwork == IntPtr.Zero) return;
            GCHandle.FromIntPtr(p->m_hNetwork).Free();
            // Zeroing after Free makes later calls fail in N with ObjectDisposedException instead
            // of resolving a released handle.
            p->m_hNetwork = IntPtr.Zero;
        }

        /// <summary>
        /// Turns the stored handle back into the PSNetwork that every forwarding method uses. The
        /// cast trusts that the handle came from Construct, which only ever stores a PSNetwork.
        /// </summary>
        private static PSNetwork N(PSSNAP* p)
        {
            // A null pointer or a zero handle raises ObjectDisposedException with "SNAPLib" as the
            // object name. This covers zero-filled memory that was never constructed and a struct
            // already passed to Destruct.
            if (p == null || p->m_hNetwork == IntPtr.Zero) throw new ObjectDisposedException("SNAPLib");
            return (PSNetwork)GCHandle.FromIntPtr(p->m_hNetwork).Target;
        }

        #endregion

        #region "ネットワーク"

        /// <summary>
        /// The six extents and the vertex tolerance pass through in the same order; the boolean
        /// success comes straight from PSNetwork.
        /// </summary>
        public static bool SetBoundary(PSSNAP* p, double dblLeft, double dblRight, double dblBottom, double dblTop, double dblLow, double dblHigh, double dblVertexTolerance)
        { return N(p).SetBoundary(dblLeft, dblRight, dblBottom, dblTop, dblLow, dblHigh, dblVertexTolerance); }
        /// <summary>
        /// The segment ID, direction flag, logical length and both 3-D endpoints are forwarded
        /// unchanged, so any validation or duplicate-ID handling happens inside PSNetwork.
        /// </summary>
        public static bool AddSegment(PSSNAP* p, int lngID, bool blnDirection, double dblLogicalLength, double dblX1, double dblY1, double dblZ1, double dblX2, double dblY2, double dblZ2)
        { return N(p).AddSegment(lngID, blnDirection, dblLogicalLength, dblX1, dblY1, dblZ1, dblX2, dblY2, dblZ2); }
        public static bool CreateIndex(PSSNAP* p) { return N(p).CreateIndex(); }
        public static bool Devide(PSSNAP* p) { return N(p).Devide(); }
        public static bool ReConnect(PSSNAP* p, bool blnDelAccessPointFlg) { return N(p).ReConnect(blnDelAccessPointFlg); }
        public static bool Reset(PSSNAP* p) { return N(p).Reset(); }
        public static bool Test(PSSNAP* p) { return N(p).Test(); }
        /// <summary>
        /// The only forwarding call here that sets a property rather than calling a method, so it
        /// returns nothing.
        /// </summary>
        public static void OutputLog(PSSNAP* p, bool flg) { N(p).OutputLog = flg; }

        /// <summary>
        /// Each of these six calls maps to the PSNetwork method of the same name. The check's
        /// result, network count and abort/continue state sit in that single PSNetwork, because
        /// this struct stores nothing else.
        /// </summary>
        public static bool CheckNetwork(PSSNAP* p) { return N(p).CheckNetwork(); }
        public static int CheckNetwork_GetResult(PSSNAP* p) { return N(p).CheckNetwork_GetResult(); }
        public static int CheckNetwork_GetNetworkCount(PSSNAP* p) { return N(p).CheckNetwork_GetNetworkCount(); }
        public static bool CheckNetwork_Abort(PSSNAP* p) { return N(p).CheckNetwork_Abort(); }
        public static bool CheckNetwork_Continue(PSSNAP* p) { return N(p).CheckNetwork_Continue(); }
        public static bool CheckNetwork_ClassifyNetwork(PSSNAP* p) { return N(p).CheckNetwork_ClassifyNetwork(); }

        #endregion

        #region "ポイント"

        /// <summary>
        /// The AddBasePoint overloads pass true as AddPoint's first argument and the
        /// AddNonBasePoint overloads pass false; that flag is the only difference between the two
        /// families.
        /// </summary>
        public static bool AddBasePoint(PSSNAP* p, int lngID, double dblX, double dblY, double dblZ, double dblBuffer, double dblZValue, double dblAdditiveValue)
        { return N(p).AddPoint(true, lngID, dblX, dblY, dblZ, dblBuffer, dblZValue, dblAdditiveValue); }
        /// <summary>
        /// When the additive value is omitted it becomes 0.0.
        /// </summary>
        public static bool AddBasePoint(PSSNAP* p, int lngID, double dblX, double dblY, double dblZ, double dblBuffer, double dblZValue)
        { return N(p).AddPoint(true, lngID, dblX, dblY, dblZ, dblBuffer, dblZValue, 0.0); }
        /// <summary>
        /// Both trailing values become 0.0. For example, AddBasePoint(p, 7, x, y, z, 50.0) becomes
        /// AddPoint(true, 7, x, y, z, 50.0, 0.0, 0.0).
        /// </summary>
        public static bool AddBasePoint(PSSNAP* p, int lngID, double dblX, double dblY, double dblZ, double dblBuffer)
        { return N(p).AddPoint(true, lngID, dblX, dblY, dblZ, dblBuffer, 0.0, 0.0); }
        public static bool AddNonBasePoint(PSSNAP* p, int lngID, double dblX, double dblY, double dblZ, double dblBuffer, double dblZValue, double dblAdditiveValue)
        { return N(p).AddPoint(false, lngID, dblX, dblY, dblZ, dblBuffer, dblZValue, dblAdditiveValue); }
        /// <summary>
        /// Non-base points have no overload taking only a z value; this short form zeroes both the
        /// z value and the additive value.
        /// </summary>
        public static bool AddNonBasePoint(PSSNAP* p, int lngID, double dblX, double dblY, double dblZ, double dblBuffer)
        { return N(p).AddPoint(false, lngID, dblX, dblY, dblZ, dblBuffer, 0.0, 0.0); }

        #endregion

        #region "解析"

        /// <summary>
        /// Forwards the direction, the distance and the additive-value flag to
        /// PSNetwork.CalcShortestPath.
        /// </summary>
        public static bool CalcShortestPath(PSSNAP* p, int intDirection, double dblDistance, bool blUseAdditiveValue, bool blnReserved)
        { return N(p).CalcShortestPath(intDirection, dblDistance, blUseAdditiveValue); }
        public static bool GenerateRandomPoints(PSSNAP* p, int lngRandomPointCount) { return N(p).GenerateRandomPoints(lngRandomPointCount); }
        /// <summary>
        /// The continuous type and kernel type are plain ints handed through unchanged, so their
        /// allowed range is whatever PSNetwork accepts.
        /// </summary>
        public static bool CalcKernelDensity(PSSNAP* p, int intCountinuousType, int intKernelType, double dblBandWidth, double dblCellWidth)
        { return N(p).CalcKernelDensity(intCountinuousType, intKernelType, dblBandWidth, dblCellWidth); }
        public static bool CalcASpline(PSSNAP* p, double dblBandWidth, double dblCellWidth) { return N(p).CalcASpline(dblBandWidth, dblCellWidth); }
        public static bool CalcISpline(PSSNAP* p, double dblBandWidth, double dblCellWidth) { return N(p).CalcISpline(dblBandWidth, dblCellWidth); }
        public static bool CalcIDW(PSSNAP* p, int lngSampleCount, double dblExponetial, double dblCellWidth) { return N(p).CalcIDW(lngSampleCount, dblExponetial, dblCellWidth); }
        public static bool CalcDelaunay(PSSNAP* p, int intDirection) { return N(p).CalcDelaunay(intDirection); }
        public static bool CalcCluster(PSSNAP* p) { return N(p).CalcCluster(); }
        public static bool DetectPolygon(PSSNAP* p) { return N(p).DetectPolygon(); }

        /// <summary>
        /// Each full-parameter Execute* call below funnels into the one PSNetwork.Execute, changing
        /// only the Method value. For example, ExecuteKF(p, 0, 99, 10.0, 0.05) becomes
        /// Execute(Method.KF, 0, 99, 10.0, 0.05).
        /// </summary>
        public static bool ExecuteNND(PSSNAP* p, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
        { return N(p).Execute(PSNetwork.Method.NND, intDirection, lngSimulationCount, dblInterval, dblUpperLower); }
        /// <summary>
        /// This parameterless overload goes to the separate PSNetwork.ExecuteNND, not to Execute,
        /// so it uses none of the arguments the other overload takes.
        /// </summary>
        public static bool ExecuteNND(PSSNAP* p) { return N(p).ExecuteNND(); }
        public static bool ExecuteKF(PSSNAP* p, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
        { return N(p).Execute(PSNetwork.Method.KF, intDirection, lngSimulationCount, dblInterval, dblUpperLower); }
        public static bool ExecuteCNND(PSSNAP* p, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
        { return N(p).Execute(PSNetwork.Method.CNND, intDirection, lngSimulationCount, dblInterval, dblUpperLower); }
        public static bool ExecuteCKF(PSSNAP* p, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
        { return N(p).Execute(PSNetwork.Method.CKF, intDirection, lngSimulationCount, dblInterval, dblUpperLower); }
        public static bool ExecuteVCKF(PSSNAP* p, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
        { return N(p).Execute(PSNetwork.Method.VCKF, intDirection, lngSimulationCount, dblInterval, dblUpperLower); }
        public static bool ExecuteLocalCNND(PSSNAP* p, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
        { return N(p).Execute(PSNetwork.Method.LocalCNND, intDirection, lngSimulationCount, dblInterval, dblUpperLower); }
        /// <summary>
        /// Like ExecuteVCNND below, this bypasses the shared Execute. The three path strings reach
        /// PSNetwork.ExecuteLocalCKF unchanged.
        /// </summary>
        public static bool ExecuteLocalCKF(PSSNAP* p, int intDirection, int intSimulationCount, double dblInterval, double dblUpperLower, string strPath1, string strPath2, string strPath3)
        { return N(p).ExecuteLocalCKF(intDirection, intSimulationCount, dblInterval, dblUpperLower, strPath1, strPath2, strPath3); }
        public static bool ExecuteVCNND(PSSNAP* p, int intDirection) { return N(p).ExecuteVCNND(intDirection); }

        #endregion

        #region "レコード"

        /// <summary>
        /// Every list has a MoveFirst/MoveNext/EOL triple that forwards a different PSNetwork.List
        /// value to the same three PSNetwork methods. Cursor positions are therefore held in
        /// PSNetwork, not in this struct.
        /// </summary>
        public static bool MoveFirstSegment(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.Segment); }
        public static bool MoveNextSegment(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.Segment); }
        public static bool EOLSegment(PSSNAP* p) { return N(p).EOL(PSNetwork.List.Segment); }
        public static bool MoveFirstNP(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.NP); }
        public static bool MoveNextNP(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.NP); }
        public static bool EOLNP(PSSNAP* p) { return N(p).EOL(PSNetwork.List.NP); }
        public static bool MoveFirstAP(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.AP); }
        public static bool MoveNextAP(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.AP); }
        public static bool EOLAP(PSSNAP* p) { return N(p).EOL(PSNetwork.List.AP); }
        public static bool MoveFirstNAP(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.NAP); }
        public static bool MoveNextNAP(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.NAP); }
        public static bool EOLNAP(PSSNAP* p) { return N(p).EOL(PSNetwork.List.NAP); }
        public static bool MoveFirstBP(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.BP); }
        public static bool MoveNextBP(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.BP); }
        public static bool EOLBP(PSSNAP* p) { return N(p).EOL(PSNetwork.List.BP); }
        public static bool MoveFirstRP(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.RP); }
        public static bool MoveNextRP(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.RP); }
        public static bool EOLRP(PSSNAP* p) { return N(p).EOL(PSNetwork.List.RP); }
        public static bool MoveFirstNND(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.NND); }
        public static bool MoveNextNND(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.NND); }
        public static bool EOLNND(PSSNAP* p) { return N(p).EOL(PSNetwork.List.NND); }
        public static bool MoveFirstVCNNDObservedValue(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.VCNNDObserved); }
        public static bool MoveNextVCNNDObservedValue(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.VCNNDObserved); }
        public static bool EOLVCNNDObservedValue(PSSNAP* p) { return N(p).EOL(PSNetwork.List.VCNNDObserved); }
        public static bool MoveFirstVCNNDExpectedValue(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.VCNNDExpected); }
        public static bool MoveNextVCNNDExpectedValue(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.VCNNDExpected); }
        public static bool EOLVCNNDExpectedValue(PSSNAP* p) { return N(p).EOL(PSNetwork.List.VCNNDExpected); }
        public static bool MoveFirstDelaunay(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.Delaunay); }
        public static bool MoveNextDelaunay(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.Delaunay); }
        public static bool EOLDelaunay(PSSNAP* p) { return N(p).EOL(PSNetwork.List.Delaunay); }
        public static bool MoveFirstCluster(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.Cluster); }
        public static bool MoveNextCluster(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.Cluster); }
        public static bool EOLCluster(PSSNAP* p) { return N(p).EOL(PSNetwork.List.Cluster); }
        public static bool MoveFirstPolygon(PSSNAP* p) { return N(p).MoveFirst(PSNetwork.List.Polygon); }
        public static bool MoveNextPolygon(PSSNAP* p) { return N(p).MoveNext(PSNetwork.List.Polygon); }
        public static bool EOLPolygon(PSSNAP* p) { return N(p).EOL(PSNetwork.List.Polygon); }
        /// <summary>
        /// Forwards to PSNetwork.InitNodeOutputFlg with no arguments and returns its success flag.
        /// </summary>
        public static bool InitNodeOutputFlg(PSSNAP* p) { return N(p).InitNodeOutputFlg(); }
        /// <summary>
        /// Unlike the cursor triples, this takes the List value straight from the caller and
        /// returns PSNetwork's string for it.
        /// </summary>
        public static string GetRecord(PSSNAP* p, PSNetwork.List lst) { return N(p).GetRecord(lst); }

        #endregion

        #region "ファイル出力"

        /// <summary>
        /// The table, method, file path and direction are passed through; PSNetwork decides what is
        /// written to the file.
        /// </summary>
        public static bool Output(PSSNAP* p, PSNetwork.Table tbl, PSNetwork.Method mth, string strFilePath, int intDirection)
        { return N(p).Output(tbl, mth, strFilePath, intDirection); }

        #endregion

        #region "ライセンス"

        /// <summary>
        /// GetPCID and GetLicenseKey return PSNetwork's strings as they are.
        /// </summary>
        public static string GetPCID(PSSNAP* p) { return N(p).GetPCID(); }
        public static string GetLicenseKey(PSSNAP* p) { return N(p).GetLicenseKey(); }
        /// <summary>
        /// The ref parameters let values written by PSNetwork.CheckLicenseKey reach the caller; the
        /// int result is returned without translation.
        /// </summary>
        public static int CheckLicenseKey(PSSNAP* p, string strPCID, string strLicenseKey, ref string strFrom, ref string strTo)
        { return N(p).CheckLicenseKey(strPCID, strLicenseKey, ref strFrom, ref strTo); }
        /// <summary>
        /// Returns PSNetwork's int result for the delete unchanged.
        /// </summary>
        public static int DeleteLicenseKey(PSSNAP* p) { return N(p).DeleteLicenseKey(); }

        #endregion
    }
}
