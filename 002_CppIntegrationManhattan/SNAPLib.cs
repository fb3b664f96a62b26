/*
 * Wraps a native PSSNAP object held through the pointer field PSSNAP_ and forwards each public
 * call to a static PSSNAP function, with that pointer as the first argument. Dispose destructs the
 * native object, frees its memory and nulls the pointer, so a second call does nothing. Record
 * getters differ only in the PSNetwork.List value they pass. File outputs pick a PSNetwork.Table
 * and PSNetwork.Method pair, and the method-based ones go through a private helper that fixes the
 * direction to 0. Licence calls pass the PC id and key through and return the native results
 * unchanged.
 */
using System;

namespace SNAPLib
{
    /// <summary>
    /// The members of the wrapper that IntegratedLib.cs does not hold: disposal, records, file outputs and the licence.
    /// </summary>
    public partial class SNAPLib
    {
        #region "破棄"

        ~SNAPLib()
        {
            // The finalizer passes false, but Dispose never reads blnDisposing, so the native
            // object is released the same way whether or not Dispose was called by user code.
            this.Dispose(false);
        }

        protected virtual unsafe void Dispose(bool blnDisposing)
        {
            if (this.PSSNAP_ == null) return;
            // Destruct runs before delete frees the storage; in the reverse order Destruct would
            // be handed memory that was already released.
            PSSNAP.Destruct(this.PSSNAP_);
            CppRuntime.delete((void*)this.PSSNAP_);
            this.PSSNAP_ = null;
        }

        #endregion

        #region "レコード"

        /// <summary>
        /// Every getter passes PSSNAP_ as it stands, so after Dispose they pass a null pointer to
        /// the native side.
        /// </summary>
        public unsafe string GetRecordSegment() { return PSSNAP.GetRecord(this.PSSNAP_, PSNetwork.List.Segment); }
        public unsafe string GetRecordDelaunay() { return PSSNAP.GetRecord(this.PSSNAP_, PSNetwork.List.Delaunay); }
        public unsafe string GetRecordNP() { return PSSNAP.GetRecord(this.PSSNAP_, PSNetwork.List.NP); }
        public unsafe string GetRecordAP() { return PSSNAP.GetRecord(this.PSSNAP_, PSNetwork.List.AP); }
        public unsafe string GetRecordNAP() { return PSSNAP.GetRecord(this.PSSNAP_, PSNetwork.List.NAP); }
        public unsafe string GetRecordBP() { return PSSNAP.GetRecord(this.PSSNAP_, PSNetwork.List.BP); }
        public unsafe string GetRecordRP() { return PSSNAP.GetRecord(this.PSSNAP_, PSNetwork.List.RP); }

        #endregion

        #region "ファイル出力"

        /// <summary>
        /// B2B and B2NB are the only table outputs that take a direction from the caller; the other
        /// four pass PSNetwork.Method.None and a direction of 0.
        /// </summary>
        public unsafe bool OutputB2B(string strFilePath, int intDirection) { return PSSNAP.Output(this.PSSNAP_, PSNetwork.Table.B2B, PSNetwork.Method.None, strFilePath, intDirection); }
        public unsafe bool OutputB2NB(string strFilePath, int intDirection) { return PSSNAP.Output(this.PSSNAP_, PSNetwork.Table.B2NB, PSNetwork.Method.None, strFilePath, intDirection); }
        public unsafe bool OutputCluster(string strFilePath) { return PSSNAP.Output(this.PSSNAP_, PSNetwork.Table.Cluster, PSNetwork.Method.None, strFilePath, 0); }
        public unsafe bool OutputSegment(string strFilePath) { return PSSNAP.Output(this.PSSNAP_, PSNetwork.Table.Segment, PSNetwork.Method.None, strFilePath, 0); }
        public unsafe bool OutputNode(string strFilePath) { return PSSNAP.Output(this.PSSNAP_, PSNetwork.Table.Node, PSNetwork.Method.None, strFilePath, 0); }
        public unsafe bool OutputLink(string strFilePath) { return PSSNAP.Output(this.PSSNAP_, PSNetwork.Table.Link, PSNetwork.Method.None, strFilePath, 0); }

        /// <summary>
        /// Each output pairs one of three tables (Observed, Expected, RGraphics) with one method;
        /// LocalCNND has only Observed and Expected outputs here.
        /// </summary>
        public bool OutputNNDObservedValue(string strFilePath) { return Output(PSNetwork.Table.Observed, PSNetwork.Method.NND, strFilePath); }
        public bool OutputNNDExpectedValue(string strFilePath) { return Output(PSNetwork.Table.Expected, PSNetwork.Method.NND, strFilePath); }
        public bool OutputNNDRGraphics(string strFilePath) { return Output(PSNetwork.Table.RGraphics, PSNetwork.Method.NND, strFilePath); }
        public bool OutputKFObservedValue(string strFilePath) { return Output(PSNetwork.Table.Observed, PSNetwork.Method.KF, strFilePath); }
        public bool OutputKFExpectedValue(string strFilePath) { return Output(PSNetwork.Table.Expected, PSNetwork.Method.KF, strFilePath); }
        public bool OutputKFRGraphics(string strFilePath) { return Output(PSNetwork.Table.RGraphics, PSNetwork.Method.KF, strFilePath); }
        public bool OutputCNNDObservedValue(string strFilePath) { return Output(PSNetwork.Table.Observed, PSNetwork.Method.CNND, strFilePath); }
        public bool OutputCNNDExpectedValue(string strFilePath) { return Output(PSNetwork.Table.Expected, PSNetwork.Method.CNND, strFilePath); }
        public bool OutputCNNDRGraphics(string strFilePath) { return Output(PSNetwork.Table.RGraphics, PSNetwork.Method.CNND, strFilePath); }
        public bool OutputCKFObservedValue(string strFilePath) { return Output(PSNetwork.Table.Observed, PSNetwork.Method.CKF, strFilePath); }
        public bool OutputCKFExpectedValue(string strFilePath) { return Output(PSNetwork.Table.Expected, PSNetwork.Method.CKF, strFilePath); }
        public bool OutputCKFRGraphics(string strFilePath) { return Output(PSNetwork.Table.RGraphics, PSNetwork.Method.CKF, strFilePath); }
        public bool OutputVCKFObservedValue(string strFilePath) { return Output(PSNetwork.Table.Observed, PSNetwork.Method.VCKF, strFilePath); }
        public bool OutputVCKFExpectedValue(string strFilePath) { return Output(PSNetwork.Table.Expected, PSNetwork.Method.VCKF, strFilePath); }
        public bool OutputVCKFRGraphics(string strFilePath) { return Output(PSNetwork.Table.RGraphics, PSNetwork.Method.VCKF, strFilePath); }
        public bool OutputLocalCNNDObservedValue(string strFilePath) { return Output(PSNetwork.Table.Observed, PSNetwork.Method.LocalCNND, strFilePath); }
        public bool OutputLocalCNNDExpectedValue(string strFilePath) { return Output(PSNetwork.Table.Expected, PSNetwork.Method.LocalCNND, strFilePath); }
        public bool OutputLocalCKFObservedValue(string strFilePath) { return Output(PSNetwork.Table.Observed, PSNetwork.Method.LocalCKF, strFilePath); }
        public bool OutputLocalCKFExpectedValue(string strFilePath) { return Output(PSNetwork.Table.Expected, PSNetwork.Method.LocalCKF, strFilePath); }
        public bool OutputLocalCKFRGraphics(string strFilePath) { return Output(PSNetwork.Table.RGraphics, PSNetwork.Method.LocalCKF, strFilePath); }

        /// <summary>
        /// Shared by the method-based outputs; it always passes 0 as the direction, unlike
        /// OutputB2B and OutputB2NB.
        /// </summary>
        private unsafe bool Output(PSNetwork.Table tbl, PSNetwork.Method mth, string strFilePath)
        {
            return PSSNAP.Output(this.PSSNAP_, tbl, mth, strFilePath, 0);
        }

        public unsafe bool ExecuteLocalCKF(int intDirection, int intSimulationCount, double dblInterval, double dblUpperLower, string charFilePath1, string charFilePath2, string charFilePath3)
        {
            // All seven arguments go to the native call unchanged, including the three file paths,
            // and its bool is returned as is.
            return PSSNAP.ExecuteLocalCKF(this.PSSNAP_, intDirection, intSimulationCount, dblInterval, dblUpperLower, charFilePath1, charFilePath2, charFilePath3);
        }

        #endregion

        #region "ライセンス"

        public unsafe string GetPCID() { return PSSNAP.GetPCID(this.PSSNAP_); }
        public unsafe string GetLicenseKey() { return PSSNAP.GetLicenseKey(this.PSSNAP_); }
        public unsafe int CheckLicenseKey(string strPCID, string strLicenseKey, ref string strFrom, ref string strTo)
        {
            // strFrom and strTo are passed by ref so the native check can fill them in; the int it
            // returns is given back without interpretation.
            return PSSNAP.CheckLicenseKey(this.PSSNAP_, strPCID, strLicenseKey, ref strFrom, ref strTo);
        }

        #endregion
    }
}
