/*
 * Holds the network model that every analysis runs on, and the steps that shape it. AddSegment
 * builds links, merging endpoints within the vertex tolerance through a hash grid. CreateIndex
 * adds a link grid that AddPoint uses to attach points to their nearest link. Devide splits pieces
 * so access points become nodes, ReConnect undoes that, and CheckNetwork numbers connected pieces.
 * Dijkstra over pieces, weighted by logical length and limited by one-way flags, serves both the
 * single-point distances and the multi-source Voronoi of CalcShortestPath. Every change calls
 * ClearResults, which drops the shortest-path arrays and stored result lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SNAPLib
{
    /// <summary>
    /// Managed state of the engine core: the network, its points, the analysis results and the record lists.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "型"

        public enum List { Segment, NP, AP, NAP, BP, RP, NND, VCNNDObserved, VCNNDExpected, Delaunay, Cluster, Polygon }
        public enum Table { B2B, B2NB, Cluster, Segment, Node, Link, Observed, Expected, RGraphics }
        public enum Method { None, NND, KF, CNND, CKF, VCKF, LocalCNND, LocalCKF }

        /// <summary>節点（0:ネットワークの節点 1:アクセス点）</summary>
        internal class PSNode
        {
            public double m_dblX, m_dblY, m_dblZ;
            public int m_intType;
            /// <summary>
            /// Indices of the pieces that end at this node.
            /// </summary>
            public List<int> m_lstPiece = new List<int>();
        }

        /// <summary>AddSegmentで受け取ったリンク</summary>
        internal class PSLink
        {
            public int m_lngID;
            public bool m_blnDirection;     // false:Down（座標の向き） true:Up（逆向き）
            /// <summary>
            /// Logical length is the routing weight. m_dblLength is the straight 3-D distance
            /// between the endpoints, used for geometry and random placement.
            /// </summary>
            public double m_dblLogicalLength;
            public double m_dblLength;
            public int m_intFrom, m_intTo;
            /// <summary>
            /// Pieces on this link; Devide keeps them sorted by m_dblT0.
            /// </summary>
            public List<int> m_lstPiece = new List<int>();
        }

        /// <summary>リンクの区間（Devideで分割される）：リンク上の比率 m_dblT0～m_dblT1</summary>
        internal class PSPiece
        {
            public int m_intLink;
            public int m_intFrom, m_intTo;
            public double m_dblT0, m_dblT1;
            /// <summary>
            /// Connected-component number from CheckNetwork, 0 before numbering.
            /// </summary>
            public int m_intNetworkNo;
        }

        /// <summary>基準点・非基準点：リンク上の比率 m_dblT の位置でネットワークに接続する</summary>
        internal class PSPoint
        {
            public int m_lngID;
            public bool m_blnBase;
            public double m_dblX, m_dblY, m_dblZ;
            public double m_dblZValue, m_dblAdditiveValue;
            /// <summary>
            /// True when the point lies within the buffer and so joins the network.
            /// </summary>
            public bool m_blnAccess;
            public int m_intLink = -1;
            public double m_dblT;
            /// <summary>
            /// Planar distance from the point to its link; m_intNode is the node the point sits on
            /// after Devide, -1 before.
            /// </summary>
            public double m_dblDist;
            public int m_intNode = -1;
        }

        #endregion

        #region "メンバ"

        private double m_dblLeft, m_dblRight, m_dblBottom, m_dblTop, m_dblVertexTolerance;
        private readonly List<PSNode> m_lstNode = new List<PSNode>();
        private readonly List<PSLink> m_lstLink = new List<PSLink>();
        private readonly List<PSPiece> m_lstPiece = new List<PSPiece>();
        private readonly List<PSPoint> m_lstPoint = new List<PSPoint>();
        /// <summary>
        /// Cells of tolerance size holding node indices, used for vertex sharing.
        /// </summary>
        private readonly Dictionary<long, List<int>> m_dicNodeCell = new Dictionary<long, List<int>>();
        /// <summary>
        /// Nodes below this index come from AddSegment; nodes from here on are access-point nodes
        /// created by Devide.
        /// </summary>
        private int m_intNetworkNodeCount;

        // 空間インデックス（リンクの格子）
        private Dictionary<long, List<int>> m_dicIndex;
        private double m_dblIndexCell;
        private long[] m_aryIndexCell;     // 格子の範囲（XMin, XMax, YMin, YMax）
        private double[] m_aryCumLength;   // リンク長の累積（ランダムポイント用）

        // ネットワークチェック
        private int m_intNetworkCount = -1;
        private bool m_blnClassified;

        // 最短経路（ボロノイ）：各節点の距離と最寄りの生成点（ポイントの番号）
        private double[] m_aryDist;
        private int[] m_arySource;

        // 解析結果のレコード（ないリストは MoveFirst がネットワークから作る）
        private readonly Dictionary<List, List<string>> m_dicResult = new Dictionary<List, List<string>>();

        // レコード
        private readonly Dictionary<List, List<string>> m_dicRecord = new Dictionary<List, List<string>>();
        private readonly Dictionary<List, int> m_dicCursor = new Dictionary<List, int>();

        public bool OutputLog { get; set; }

        /// <summary>
        /// Tolerance for comparing positions along pieces, cut points and bin edges.
        /// </summary>
        private const double EPS = 1e-9;

        #endregion

        #region "ネットワークの入力"

        public bool SetBoundary(double dblLeft, double dblRight, double dblBottom, double dblTop, double dblLow, double dblHigh, double dblVertexTolerance)
        {
            // The negated comparisons also refuse NaN.
            if (!(dblLeft <= dblRight) || !(dblBottom <= dblTop) || !(dblVertexTolerance >= 0)) return false;
            m_dblLeft = dblLeft; m_dblRight = dblRight; m_dblBottom = dblBottom; m_dblTop = dblTop;
            m_dblVertexTolerance = dblVertexTolerance;
            Log("SetBoundary");
            return true;
        }

        public bool AddSegment(int lngID, bool blnDirection, double dblLogicalLength, double dblX1, double dblY1, double dblZ1, double dblX2, double dblY2, double dblZ2)
        {
            // Segments are refused once Devide has added access nodes, and when the logical length
            // is negative.
            if (dblLogicalLength < 0 || m_lstNode.Count > m_intNetworkNodeCount) return false;
            int intFrom = FindOrAddNode(dblX1, dblY1, dblZ1);
            int intTo = FindOrAddNode(dblX2, dblY2, dblZ2);
            // Updated before the check below, so the endpoints of a refused zero-length segment
            // still count as network nodes.
            m_intNetworkNodeCount = m_lstNode.Count;
            // Both ends snapped to the same node, so no link is added.
            if (intFrom == intTo) return false;
            PSLink pLink = new PSLink();
            pLink.m_lngID = lngID;
            pLink.m_blnDirection = blnDirection;
            pLink.m_dblLogicalLength = dblLogicalLength;
            pLink.m_dblLength = Distance(dblX1, dblY1, dblZ1, dblX2, dblY2, dblZ2);
            pLink.m_intFrom = intFrom;
            pLink.m_intTo = intTo;
            m_lstLink.Add(pLink);
            AddPiece(m_lstLink.Count - 1, intFrom, intTo, 0.0, 1.0);
            ClearResults();
            return true;
        }

        /// <summary>頂点共有：許容距離内にある既存の節点を返し，なければ追加する</summary>
        private int FindOrAddNode(double dblX, double dblY, double dblZ)
        {
            // At least EPS, so the cell division never divides by zero.
            double dblTol = Math.Max(m_dblVertexTolerance, EPS);
            // With tolerance 0.5, the point (1.2, 3.9) falls in cell (2, 7).
            long lngCX = (long)Math.Floor(dblX / dblTol), lngCY = (long)Math.Floor(dblY / dblTol);
            // A node within tolerance lies at most one cell away on each axis, so the 3×3 block
            // covers it. The first such node found is returned, not necessarily the closest.
            for (long i = lngCX - 1; i <= lngCX + 1; i++)
                for (long j = lngCY - 1; j <= lngCY + 1; j++)
                {
                    List<int> lst;
                    if (!m_dicNodeCell.TryGetValue(CellKey(i, j), out lst)) continue;
                    foreach (int n in lst)
                    {
                        PSNode pNode = m_lstNode[n];
                        if (Distance(pNode.m_dblX, pNode.m_dblY, pNode.m_dblZ, dblX, dblY, dblZ) <= dblTol) return n;
                    }
                }
            m_lstNode.Add(new PSNode { m_dblX = dblX, m_dblY = dblY, m_dblZ = dblZ });
            // A new node is filed under its own cell only.
            long lngKey = CellKey(lngCX, lngCY);
            if (!m_dicNodeCell.ContainsKey(lngKey)) m_dicNodeCell[lngKey] = new List<int>();
            m_dicNodeCell[lngKey].Add(m_lstNode.Count - 1);
            return m_lstNode.Count - 1;
        }

        private int AddPiece(int intLink, int intFrom, int intTo, double dblT0, double dblT1)
        {
            // The piece is registered with its link and with both end nodes; Test checks the node
            // side of this.
            m_lstPiece.Add(new PSPiece { m_intLink = intLink, m_intFrom = intFrom, m_intTo = intTo, m_dblT0 = dblT0, m_dblT1 = dblT1 });
            int intPiece = m_lstPiece.Count - 1;
            m_lstLink[intLink].m_lstPiece.Add(intPiece);
            m_lstNode[intFrom].m_lstPiece.Add(intPiece);
            m_lstNode[intTo].m_lstPiece.Add(intPiece);
            return intPiece;
        }

        #endregion

        #region "空間インデックスとポイント"

        public bool CreateIndex()
        {
            if (m_lstLink.Count == 0) return false;
            // An empty or inverted boundary contributes zero area.
            double dblArea = Math.Max((m_dblRight - m_dblLeft) * (m_dblTop - m_dblBottom), 0.0);
            double dblTotal = 0.0;
            foreach (PSLink pLink in m_lstLink) dblTotal += pLink.m_dblLength;
            // Cell size is the larger of the area share and the mean link length. Area 10 000 with
            // 4 links and total length 200 gives max(50, 50) = 50.
            m_dblIndexCell = Math.Max(Math.Max(Math.Sqrt(dblArea / m_lstLink.Count), dblTotal / m_lstLink.Count), EPS);
            m_dicIndex = new Dictionary<long, List<int>>();
            m_aryIndexCell = new long[] { long.MaxValue, long.MinValue, long.MaxValue, long.MinValue };
            for (int l = 0; l < m_lstLink.Count; l++)
            {
                PSNode pF = m_lstNode[m_lstLink[l].m_intFrom], pT = m_lstNode[m_lstLink[l].m_intTo];
                long lngX0 = Cell(Math.Min(pF.m_dblX, pT.m_dblX)), lngX1 = Cell(Math.Max(pF.m_dblX, pT.m_dblX));
                long lngY0 = Cell(Math.Min(pF.m_dblY, pT.m_dblY)), lngY1 = Cell(Math.Max(pF.m_dblY, pT.m_dblY));
                m_aryIndexCell[0] = Math.Min(m_aryIndexCell[0], lngX0); m_aryIndexCell[1] = Math.Max(m_aryIndexCell[1], lngX1);
                m_aryIndexCell[2] = Math.Min(m_aryIndexCell[2], lngY0); m_aryIndexCell[3] = Math.Max(m_aryIndexCell[3], lngY1);
                // Each link is filed in every cell of its bounding box, so any cell it passes
                // through lists it.
                for (long i = lngX0; i <= lngX1; i++)
                    for (long j = lngY0; j <= lngY1; j++)
                    {
                        long lngKey = CellKey(i, j);
                        if (!m_dicIndex.ContainsKey(lngKey)) m_dicIndex[lngKey] = new List<int>();
                        m_dicIndex[lngKey].Add(l);
                    }
            }
            Log("CreateIndex");
            return true;
        }

        private long Cell(double dblV) { return (long)Math.Floor(dblV / m_dblIndexCell); }

        /// <summary>最も近いリンクと，その上の最近点の比率・平面距離を求める</summary>
        private int NearestLink(double dblX, double dblY, out double dblT, out double dblDist)
        {
            int intBest = -1;
            dblT = 0; dblDist = double.MaxValue;
            // Without CreateIndex, every link is tested.
            if (m_dicIndex == null)
            {
                for (int l = 0; l < m_lstLink.Count; l++) TryLink(l, dblX, dblY, ref intBest, ref dblT, ref dblDist);
                return intBest;
            }
            long lngCX = Cell(dblX), lngCY = Cell(dblY);
            // The ring count reaches past the far edge of the indexed extent, so every filed link
            // can be visited.
            long lngR = Math.Max(Math.Max(Math.Abs(lngCX - m_aryIndexCell[0]), Math.Abs(lngCX - m_aryIndexCell[1])),
                                 Math.Max(Math.Abs(lngCY - m_aryIndexCell[2]), Math.Abs(lngCY - m_aryIndexCell[3]))) + 1;
            HashSet<int> setDone = new HashSet<int>();
            // 格子を内側から一周ずつ調べ，まだ調べていない周（r 周目は (r-1) 格子以上離れている）より近いリンクが見つかれば終わる
            for (long r = 0; r <= lngR && !(intBest >= 0 && dblDist <= (r - 1) * m_dblIndexCell); r++)
                for (long i = lngCX - r; i <= lngCX + r; i++)
                    for (long j = lngCY - r; j <= lngCY + r; j += (Math.Abs(i - lngCX) == r ? 1 : 2 * r))
                    {
                        // Ring r visits cells at offset r: full columns at i = lngCX ± r, and
                        // elsewhere only the top and bottom cells (step 2r). Ring 0 is the centre
                        // cell.
                        List<int> lst;
                        if (!m_dicIndex.TryGetValue(CellKey(i, j), out lst)) continue;
                        // A link filed in several cells is tested only once.
                        foreach (int l in lst)
                            if (setDone.Add(l)) TryLink(l, dblX, dblY, ref intBest, ref dblT, ref dblDist);
                    }
            return intBest;
        }

        private void TryLink(int intLink, double dblX, double dblY, ref int intBest, ref double dblBestT, ref double dblBest)
        {
            PSNode pF = m_lstNode[m_lstLink[intLink].m_intFrom], pT = m_lstNode[m_lstLink[intLink].m_intTo];
            double dblDX = pT.m_dblX - pF.m_dblX, dblDY = pT.m_dblY - pF.m_dblY;
            double dblLen2 = dblDX * dblDX + dblDY * dblDY;
            // Projects the point onto the link in plan and clamps it to the segment; a zero-length
            // link gives 0.
            double dblT = dblLen2 > 0 ? ((dblX - pF.m_dblX) * dblDX + (dblY - pF.m_dblY) * dblDY) / dblLen2 : 0.0;
            dblT = Math.Max(0.0, Math.Min(1.0, dblT));
            double dblD = Distance(pF.m_dblX + dblT * dblDX, pF.m_dblY + dblT * dblDY, 0, dblX, dblY, 0);
            // The strict comparison keeps the first link found on ties.
            if (dblD < dblBest) { intBest = intLink; dblBestT = dblT; dblBest = dblD; }
        }

        /// <summary>ポイントを最も近いリンクの最近点（アクセス点）で接続する。バッファ＞0より遠ければ非アクセス点</summary>
        public bool AddPoint(bool blnBase, int lngID, double dblX, double dblY, double dblZ, double dblBuffer, double dblZValue, double dblAdditiveValue)
        {
            if (m_lstLink.Count == 0) return false;
            PSPoint pPoint = new PSPoint { m_blnBase = blnBase, m_lngID = lngID, m_dblX = dblX, m_dblY = dblY, m_dblZ = dblZ, m_dblZValue = dblZValue, m_dblAdditiveValue = dblAdditiveValue };
            // The nearest link is found by planar distance; Z is not used.
            pPoint.m_intLink = NearestLink(dblX, dblY, out pPoint.m_dblT, out pPoint.m_dblDist);
            // A buffer of zero or less makes every point accessible.
            pPoint.m_blnAccess = dblBuffer <= 0 || pPoint.m_dblDist <= dblBuffer;
            m_lstPoint.Add(pPoint);
            ClearResults();
            return true;
        }

        /// <summary>リンクの長さに比例した一様分布で，ネットワーク上にランダムなポイント（アクセス点そのもの）を作る</summary>
        private PSPoint RandomPoint(Random rnd, bool blnBase, int lngID)
        {
            // The cumulative lengths are rebuilt whenever the number of links has changed.
            if (m_aryCumLength == null || m_aryCumLength.Length != m_lstLink.Count)
            {
                m_aryCumLength = new double[m_lstLink.Count];
                for (int l = 0; l < m_lstLink.Count; l++) m_aryCumLength[l] = (l > 0 ? m_aryCumLength[l - 1] : 0.0) + m_lstLink[l].m_dblLength;
            }
            double dblAt = rnd.NextDouble() * m_aryCumLength[m_aryCumLength.Length - 1];
            // BinarySearch returns the index on an exact hit, or else the complement of the first
            // larger entry. Lengths 10 and 30 give [10, 40]; dblAt = 25 gives ~1, so link 1, start
            // 10, t = 15/30 = 0.5.
            int intLink = Array.BinarySearch(m_aryCumLength, dblAt);
            // The clamp keeps the last link if dblAt reaches the total.
            intLink = Math.Min(intLink < 0 ? ~intLink : intLink, m_lstLink.Count - 1);
            PSPoint pPoint = new PSPoint { m_blnBase = blnBase, m_lngID = lngID, m_blnAccess = true, m_intLink = intLink };
            double dblStart = m_aryCumLength[intLink] - m_lstLink[intLink].m_dblLength;
            // Placement uses physical length, so points are uniform along drawn length, not
            // logical length.
            pPoint.m_dblT = m_lstLink[intLink].m_dblLength > 0 ? Math.Max(0.0, Math.Min(1.0, (dblAt - dblStart) / m_lstLink[intLink].m_dblLength)) : 0.0;
            PointOnLink(intLink, pPoint.m_dblT, out pPoint.m_dblX, out pPoint.m_dblY, out pPoint.m_dblZ);
            return pPoint;
        }

        /// <summary>ポイントの位置（リンク上の比率）を含む区間と区間上の比率</summary>
        private int Locate(PSPoint pPoint, out double dblFrac)
        {
            PSLink pLink = m_lstLink[pPoint.m_intLink];
            foreach (int e in pLink.m_lstPiece)
            {
                PSPiece pPiece = m_lstPiece[e];
                // The pieces of a link are scanned in order and the first containing piece wins,
                // so a point on a shared end goes to the earlier piece.
                if (pPoint.m_dblT >= pPiece.m_dblT0 - EPS && pPoint.m_dblT <= pPiece.m_dblT1 + EPS)
                {
                    double dblSpan = pPiece.m_dblT1 - pPiece.m_dblT0;
                    dblFrac = dblSpan > 0 ? Math.Max(0.0, Math.Min(1.0, (pPoint.m_dblT - pPiece.m_dblT0) / dblSpan)) : 0.0;
                    return e;
                }
            }
            // Fallback when no piece contains the position: the first piece, at fraction 0.
            dblFrac = 0;
            return pLink.m_lstPiece[0];
        }

        #endregion

        #region "分割・再接続"

        /// <summary>アクセス点でリンクを分割する（アクセス点は節点になる）</summary>
        public bool Devide()
        {
            for (int p = 0; p < m_lstPoint.Count; p++)
            {
                PSPoint pPoint = m_lstPoint[p];
                // Points already made nodes are skipped, so repeated calls handle only new points.
                if (!pPoint.m_blnAccess || pPoint.m_intNode >= 0) continue;
                double dblFrac;
                int e = Locate(pPoint, out dblFrac);
                PSPiece pPiece = m_lstPiece[e];
                double dblLen = PieceLength(e);
                // A point within EPS of a piece end reuses that end node rather than creating a
                // zero-length piece.
                if (dblFrac * dblLen <= EPS) { pPoint.m_intNode = pPiece.m_intFrom; continue; }
                if ((1 - dblFrac) * dblLen <= EPS) { pPoint.m_intNode = pPiece.m_intTo; continue; }
                double dblAX, dblAY, dblAZ;
                PointOnLink(pPiece.m_intLink, pPoint.m_dblT, out dblAX, out dblAY, out dblAZ);
                m_lstNode.Add(new PSNode { m_dblX = dblAX, m_dblY = dblAY, m_dblZ = dblAZ, m_intType = 1 });
                int intNode = m_lstNode.Count - 1;
                // 区間 e を前半（e）と後半（新規）に分ける
                int intTo = pPiece.m_intTo;
                // The old To node must drop e before e is re-pointed to the new node; otherwise
                // its incidence list keeps a piece that no longer ends there.
                m_lstNode[intTo].m_lstPiece.Remove(e);
                pPiece.m_intTo = intNode;
                m_lstNode[intNode].m_lstPiece.Add(e);
                double dblT1 = pPiece.m_dblT1;
                pPiece.m_dblT1 = pPoint.m_dblT;
                // The second half keeps the old end position and the old To node.
                AddPiece(pPiece.m_intLink, intNode, intTo, pPoint.m_dblT, dblT1);
                // Re-sorting keeps Locate's in-order scan valid.
                m_lstLink[pPiece.m_intLink].m_lstPiece.Sort((a, b) => m_lstPiece[a].m_dblT0.CompareTo(m_lstPiece[b].m_dblT0));
                pPoint.m_intNode = intNode;
            }
            ClearResults();
            Log("Devide");
            return true;
        }

        /// <summary>Devideを元に戻す（アクセス点の節点を除く）。blnDelAccessPointFlg ならポイントも削除</summary>
        public bool ReConnect(bool blnDelAccessPointFlg)
        {
            m_lstPiece.Clear();
            // Drops the access nodes and keeps the network nodes.
            m_lstNode.RemoveRange(m_intNetworkNodeCount, m_lstNode.Count - m_intNetworkNodeCount);
            foreach (PSNode pNode in m_lstNode) pNode.m_lstPiece.Clear();
            for (int l = 0; l < m_lstLink.Count; l++)
            {
                m_lstLink[l].m_lstPiece.Clear();
                // Piece l is again link l, spanning the whole link.
                AddPiece(l, m_lstLink[l].m_intFrom, m_lstLink[l].m_intTo, 0.0, 1.0);
            }
            if (blnDelAccessPointFlg) m_lstPoint.Clear();
            // The remaining points must be re-attached by Devide.
            foreach (PSPoint pPoint in m_lstPoint) pPoint.m_intNode = -1;
            ClearResults();
            return true;
        }

        /// <summary>ネットワークだけを残し，ポイントと結果を消す</summary>
        public bool Reset()
        {
            // Component state is reset as well, and ReConnect(true) then removes all points.
            m_intNetworkCount = -1;
            m_blnClassified = false;
            return ReConnect(true);
        }

        /// <summary>内部構造の整合性を確かめる</summary>
        public bool Test()
        {
            for (int e = 0; e < m_lstPiece.Count; e++)
            {
                PSPiece pPiece = m_lstPiece[e];
                // Both end nodes must list the piece, and the piece must have a positive span.
                if (!m_lstNode[pPiece.m_intFrom].m_lstPiece.Contains(e) || !m_lstNode[pPiece.m_intTo].m_lstPiece.Contains(e)) return false;
                if (!(pPiece.m_dblT1 > pPiece.m_dblT0)) return false;
            }
            return true;
        }

        private void ClearResults()
        {
            // Called after every change to the network or the points.
            m_aryDist = null;
            m_arySource = null;
            m_dicResult.Clear();
        }

        #endregion

        #region "ネットワークチェック"

        /// <summary>連結成分に番号（1～）を付け，成分が二つ以上なら false</summary>
        public bool CheckNetwork()
        {
            // Component numbers are recomputed from scratch.
            foreach (PSPiece pPiece in m_lstPiece) pPiece.m_intNetworkNo = 0;
            int intNo = 0;
            for (int s = 0; s < m_lstPiece.Count; s++)
            {
                if (m_lstPiece[s].m_intNetworkNo != 0) continue;
                intNo++;
                Stack<int> stk = new Stack<int>();
                m_lstPiece[s].m_intNetworkNo = intNo;
                stk.Push(s);
                while (stk.Count > 0)
                {
                    PSPiece pPiece = m_lstPiece[stk.Pop()];
                    // Pieces that share either end node join the component, filled iteratively
                    // with an explicit stack.
                    foreach (int n in new int[] { pPiece.m_intFrom, pPiece.m_intTo })
                        foreach (int e in m_lstNode[n].m_lstPiece)
                            if (m_lstPiece[e].m_intNetworkNo == 0) { m_lstPiece[e].m_intNetworkNo = intNo; stk.Push(e); }
                }
            }
            m_intNetworkCount = intNo;
            Log("CheckNetwork " + intNo);
            // An empty network has 0 components and passes.
            return intNo <= 1;
        }

        /// <summary>-1:未チェック 0:連結 1:非連結</summary>
        public int CheckNetwork_GetResult() { return m_intNetworkCount < 0 ? -1 : (m_intNetworkCount <= 1 ? 0 : 1); }
        public int CheckNetwork_GetNetworkCount() { return m_intNetworkCount; }
        public bool CheckNetwork_Continue() { return true; }
        /// <summary>
        /// Abort only stops AcsPntID from carrying component numbers.
        /// </summary>
        public bool CheckNetwork_Abort() { m_blnClassified = false; return true; }

        /// <summary>セグメントレコードの AcsPntID に連結成分の番号を入れる</summary>
        public bool CheckNetwork_ClassifyNetwork()
        {
            // Runs the check if it has never run, so that component numbers exist.
            if (m_intNetworkCount < 0) CheckNetwork();
            m_blnClassified = true;
            return true;
        }

        #endregion

        #region "最短経路"

        /// <summary>区間を向き（forward:From→To）に通れるか。intDirection 0 は両方向</summary>
        private bool CanPass(int e, bool blnForward, int intDirection)
        {
            // Under one-way rules, forward (From→To) travel is allowed when m_blnDirection is
            // false, and backward travel when it is true.
            return intDirection == 0 || (blnForward != m_lstLink[m_lstPiece[e].m_intLink].m_blnDirection);
        }

        /// <summary>ポイントから出発する節点と初期距離（節点でなければ区間の両端）</summary>
        private List<KeyValuePair<int, double>> Seeds(PSPoint pPoint, int intDirection)
        {
            List<KeyValuePair<int, double>> lst = new List<KeyValuePair<int, double>>();
            // A point that sits on a node starts there at distance 0.
            if (pPoint.m_intNode >= 0) { lst.Add(new KeyValuePair<int, double>(pPoint.m_intNode, 0.0)); return lst; }
            double dblFrac;
            int e = Locate(pPoint, out dblFrac);
            double dblW = PieceWeight(e);
            // Reaching the From node means moving backward along the piece. With fraction 0.25 and
            // weight 8, the From node starts at 2 and the To node at 6.
            if (CanPass(e, false, intDirection)) lst.Add(new KeyValuePair<int, double>(m_lstPiece[e].m_intFrom, dblFrac * dblW));
            if (CanPass(e, true, intDirection)) lst.Add(new KeyValuePair<int, double>(m_lstPiece[e].m_intTo, (1 - dblFrac) * dblW));
            return lst;
        }

        /// <summary>複数始点のダイクストラ法。arySource に各節点へ最短で届いた始点の番号</summary>
        private double[] Dijkstra(List<KeyValuePair<int, double>>[] arySeeds, int intDirection, double dblMax, out int[] arySource)
        {
            double[] aryDist = new double[m_lstNode.Count];
            arySource = new int[m_lstNode.Count];
            // -1 marks nodes that no seed reaches.
            for (int n = 0; n < aryDist.Length; n++) { aryDist[n] = double.PositiveInfinity; arySource[n] = -1; }
            PSHeap heap = new PSHeap();
            for (int s = 0; s < arySeeds.Length; s++)
            {
                if (arySeeds[s] == null) continue;
                foreach (KeyValuePair<int, double> kv in arySeeds[s])
                    if (kv.Value < aryDist[kv.Key] && (dblMax < 0 || kv.Value <= dblMax))
                    {
                        // A seed is taken only if it is strictly better than an earlier seed at
                        // the same node, so ties keep the lower seed index. Seeds beyond dblMax
                        // are dropped unless dblMax is negative.
                        aryDist[kv.Key] = kv.Value; arySource[kv.Key] = s; heap.Push(kv.Value, kv.Key);
                    }
            }
            while (heap.Count > 0)
            {
                double dblD; int n = heap.Pop(out dblD);
                // Stale heap entries are skipped here instead of being removed when a distance
                // improves.
                if (dblD > aryDist[n]) continue;
                foreach (int e in m_lstNode[n].m_lstPiece)
                {
                    PSPiece pPiece = m_lstPiece[e];
                    bool blnForward = pPiece.m_intFrom == n;
                    int m = blnForward ? pPiece.m_intTo : pPiece.m_intFrom;
                    // Self-loop pieces and one-way violations are skipped.
                    if (m == n || !CanPass(e, blnForward, intDirection)) continue;
                    double dblNew = dblD + PieceWeight(e);
                    if (dblNew < aryDist[m] && (dblMax < 0 || dblNew <= dblMax))
                    {
                        // The source is inherited from the node through which this node was
                        // reached.
                        aryDist[m] = dblNew; arySource[m] = arySource[n]; heap.Push(dblNew, m);
                    }
                }
            }
            return aryDist;
        }

        /// <summary>一つのポイントからの各節点までの距離</summary>
        private double[] DistanceFrom(PSPoint pPoint, int intDirection)
        {
            int[] arySource;
            // The source array is discarded; only the distances are needed.
            return Dijkstra(new List<KeyValuePair<int, double>>[] { Seeds(pPoint, intDirection) }, intDirection, -1, out arySource);
        }

        /// <summary>DistanceFrom(pFrom) の結果から，ポイント pTo までのネットワーク距離（届かなければ∞）</summary>
        private double DistanceTo(PSPoint pFrom, double[] aryDist, PSPoint pTo, int intDirection)
        {
            if (!pFrom.m_blnAccess || !pTo.m_blnAccess) return double.PositiveInfinity;
            // A target that sits on a node reads its distance directly.
            if (pTo.m_intNode >= 0) return aryDist[pTo.m_intNode];
            double dblFrac;
            int e = Locate(pTo, out dblFrac);
            double dblW = PieceWeight(e);
            double dblBest = double.PositiveInfinity;
            // Entering from the From node is forward travel; entering from the To node is
            // backward.
            if (CanPass(e, true, intDirection)) dblBest = Math.Min(dblBest, aryDist[m_lstPiece[e].m_intFrom] + dblFrac * dblW);
            if (CanPass(e, false, intDirection)) dblBest = Math.Min(dblBest, aryDist[m_lstPiece[e].m_intTo] + (1 - dblFrac) * dblW);
            // When both points lie inside the same piece, the path may stay on that piece.
            // Fractions 0.2 and 0.7 on weight 10 give 5, provided travel in that direction is
            // allowed.
            if (pFrom.m_intNode < 0)
            {
                double dblFromFrac;
                if (Locate(pFrom, out dblFromFrac) == e && CanPass(e, dblFrac >= dblFromFrac, intDirection))
                    dblBest = Math.Min(dblBest, Math.Abs(dblFrac - dblFromFrac) * dblW);
            }
            return dblBest;
        }

        /// <summary>
        /// 基準点からの最短経路（ネットワークボロノイ図）：各節点に最寄りの生成点と距離を与え，
        /// 二つの生成点から届くリンクは等距離点で分ける。intDirection 1,2 は一方通行を守る（2 は SetNetwork が座標を反転済み）
        /// </summary>
        public bool CalcShortestPath(int intDirection, double dblDistance, bool blUseAdditiveValue)
        {
            m_intPathDirection = intDirection;
            List<KeyValuePair<int, double>>[] arySeeds = new List<KeyValuePair<int, double>>[m_lstPoint.Count];
            bool blnAny = false;
            for (int p = 0; p < m_lstPoint.Count; p++)
            {
                PSPoint pPoint = m_lstPoint[p];
                if (!pPoint.m_blnBase || !pPoint.m_blnAccess) continue;
                // Devide turns every pending access point into a node at once.
                if (pPoint.m_intNode < 0) Devide();
                // Seeds are indexed by point, so the source array holds point indices. When used,
                // the additive value starts the generator that far along.
                arySeeds[p] = new List<KeyValuePair<int, double>> { new KeyValuePair<int, double>(pPoint.m_intNode, blUseAdditiveValue ? pPoint.m_dblAdditiveValue : 0.0) };
                blnAny = true;
            }
            if (!blnAny) return false;
            int[] arySource;
            double[] aryDist = Dijkstra(arySeeds, intDirection, dblDistance, out arySource);
            // ClearResults runs before storing, because it would null m_aryDist and m_arySource;
            // it also empties the lists that SplitPiece then fills.
            ClearResults();
            m_dicResult[List.Segment] = new List<string>();
            m_dicResult[List.BP] = new List<string>();
            for (int e = 0; e < m_lstPiece.Count; e++) SplitPiece(e, aryDist, arySource, intDirection, dblDistance);
            m_aryDist = aryDist;
            m_arySource = arySource;
            Log("CalcShortestPath");
            return true;
        }

        /// <summary>区間を，生成点の変わる等距離点と最大距離の点で分けてボロノイのセグメントにする</summary>
        private void SplitPiece(int e, double[] aryDist, int[] arySource, int intDirection, double dblMax)
        {
            PSPiece pPiece = m_lstPiece[e];
            double dblW = PieceWeight(e);
            // An end counts only if the piece can be travelled from it in the needed direction.
            double dblDU = CanPass(e, true, intDirection) ? aryDist[pPiece.m_intFrom] : double.PositiveInfinity;
            double dblDV = CanPass(e, false, intDirection) ? aryDist[pPiece.m_intTo] : double.PositiveInfinity;
            // 区間上の位置 s（0～dblW）での From側・To側からの距離
            Func<double, double> fU = s => dblDU + s, fV = s => dblDV + dblW - s;
            Func<double, double> fMin = s => Math.Min(fU(s), fV(s));
            // With w = 10, dU = 2, dV = 6 and dblMax = 5, the cuts are 0, 3, 7 and 10 (11 is
            // dropped). Midpoints 1.5, 5 and 8.5 give distances 3.5, 7 and 7.5, so [0, 3] belongs
            // to the From-side generator and [3, 10] is one unreached segment.
            List<double> lstCut = new List<double> { 0.0, dblW };
            // Equidistant point between the two ends.
            if (!double.IsInfinity(dblDU) && !double.IsInfinity(dblDV)) lstCut.Add((dblDV + dblW - dblDU) / 2);
            // Positions where the distance from each end reaches dblMax.
            if (dblMax >= 0) { lstCut.Add(dblMax - dblDU); lstCut.Add(dblW - (dblMax - dblDV)); }
            // NaN (from ∞ − ∞) and cuts outside the piece are removed.
            lstCut.RemoveAll(s => double.IsNaN(s) || s < 0 || s > dblW);
            lstCut.Sort();
            // 生成点（届かなければ -1）が変わる位置ごとに区切る
            List<double> lstStart = new List<double>();
            List<int> lstSource = new List<int>();
            for (int k = 0; k + 1 < lstCut.Count; k++)
            {
                double dblMid = (lstCut[k] + lstCut[k + 1]) / 2;
                if (lstCut[k + 1] - lstCut[k] <= EPS && (lstStart.Count > 0 || k + 2 < lstCut.Count)) continue;     // 幅のない区間（節点上の等距離点など）は区切らない
                bool blnReach = !double.IsInfinity(fMin(dblMid)) && (dblMax < 0 || fMin(dblMid) <= dblMax + EPS);
                // The nearer end decides the generator; at equal distance the From end wins.
                int intSource = !blnReach ? -1 : arySource[fU(dblMid) <= fV(dblMid) ? pPiece.m_intFrom : pPiece.m_intTo];
                int intLast = lstSource.Count - 1;
                // Adjacent intervals with the same group merge, and so do adjacent unreached
                // intervals (null equals null).
                if (intLast >= 0 && GroupOf(lstSource[intLast]) == GroupOf(intSource)) continue;
                lstStart.Add(lstStart.Count == 0 ? 0.0 : lstCut[k]);
                lstSource.Add(intSource);
            }
            lstStart.Add(dblW);
            // The ends are exactly 0 and 1, so segments meet the nodes without rounding. A
            // zero-weight piece yields one segment and never divides by zero.
            Func<int, double> fFrac = i => i == 0 ? 0.0 : (i == lstStart.Count - 1 ? 1.0 : lstStart[i] / dblW);
            List<string> lstSegment = m_dicResult[List.Segment], lstBoundary = m_dicResult[List.BP];
            int intBaseID = m_lstNode.Count + lstBoundary.Count;     // 境界点の番号は節点の後に続ける
            for (int i = 0; i < lstSource.Count; i++)
            {
                bool blnReach = lstSource[i] >= 0;
                // Inner boundary i gets ID intBaseID + i, which is also the To of segment i − 1.
                // intBaseID is fixed before the loop even though lstBoundary grows. With 50 nodes
                // and no boundaries yet, the first inner boundary is 51.
                string strFrom = i == 0 ? NodeID(pPiece.m_intFrom) : (intBaseID + i).ToString();
                string strTo = i == lstSource.Count - 1 ? NodeID(pPiece.m_intTo) : (intBaseID + i + 1).ToString();
                // A boundary takes the generator of the reached side, or the previous one when
                // this side is unreached. It records fMin at that position and joins two segments.
                if (i > 0) lstBoundary.Add(PointRecord(strFrom, PointOnPiece(e, fFrac(i)), 3, GroupOf(blnReach ? lstSource[i] : lstSource[i - 1]).ToString(),
                    blnReach ? lstSource[i] : lstSource[i - 1], fMin(lstStart[i]), 0.0, 2));
                // AcsPntID is the generator point's ID. FromVal and ToVal are the distances at the
                // segment ends, -1 when unreached.
                lstSegment.Add(SegmentRecord(lstSegment.Count + 1, e, fFrac(i), fFrac(i + 1), strFrom, strTo,
                    blnReach ? m_lstPoint[lstSource[i]].m_lngID : -1, blnReach ? fMin(lstStart[i]) : -1, blnReach ? fMin(lstStart[i + 1]) : -1, "", blnReach ? 1 : 0));
            }
        }

        /// <summary>生成点のグループ番号（同じ番号のポイントは一つの生成点）。届かなければ null</summary>
        private int? GroupOf(int intSource) { return intSource < 0 ? (int?)null : m_lstPoint[intSource].m_lngID; }

        #endregion

        #region "幾何"

        private static double Distance(double dblX1, double dblY1, double dblZ1, double dblX2, double dblY2, double dblZ2)
        {
            // 3-D Euclidean distance.
            return Math.Sqrt((dblX2 - dblX1) * (dblX2 - dblX1) + (dblY2 - dblY1) * (dblY2 - dblY1) + (dblZ2 - dblZ1) * (dblZ2 - dblZ1));
        }

        /// <summary>
        /// Mixes two cell indices into one key. Distinct cells can share a key, which only adds
        /// candidates, because callers test the real distances.
        /// </summary>
        private static long CellKey(long i, long j) { return unchecked(i * 73856093L ^ j * 19349663L); }

        private void PointOnLink(int intLink, double dblT, out double dblX, out double dblY, out double dblZ)
        {
            PSNode pF = m_lstNode[m_lstLink[intLink].m_intFrom], pT = m_lstNode[m_lstLink[intLink].m_intTo];
            // Linear interpolation along the straight link.
            dblX = pF.m_dblX + dblT * (pT.m_dblX - pF.m_dblX);
            dblY = pF.m_dblY + dblT * (pT.m_dblY - pF.m_dblY);
            dblZ = pF.m_dblZ + dblT * (pT.m_dblZ - pF.m_dblZ);
        }

        /// <summary>
        /// Physical and logical piece lengths, each scaled by the piece's share of the link.
        /// </summary>
        private double PieceLength(int e) { return m_lstLink[m_lstPiece[e].m_intLink].m_dblLength * (m_lstPiece[e].m_dblT1 - m_lstPiece[e].m_dblT0); }
        private double PieceWeight(int e) { return m_lstLink[m_lstPiece[e].m_intLink].m_dblLogicalLength * (m_lstPiece[e].m_dblT1 - m_lstPiece[e].m_dblT0); }

        /// <summary>
        /// Round-trip format with the invariant culture: a '.' decimal point, and values that parse
        /// back exactly.
        /// </summary>
        private static string F(double dbl) { return dbl.ToString("R", CultureInfo.InvariantCulture); }

        private void Log(string strMessage)
        {
            if (!OutputLog) return;
            // Appends to a fixed file in the temp folder only when OutputLog is set.
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "LORDATOR.log"), DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + " " + strMessage + Environment.NewLine);
        }

        #endregion
    }

    /// <summary>ダイクストラ法の優先度付きキュー（二分ヒープ）</summary>
    internal class PSHeap
    {
        /// <summary>
        /// Min-heap of (distance, node) in array order, with the children of i at 2i+1 and 2i+2.
        /// The same node may appear several times.
        /// </summary>
        private readonly List<KeyValuePair<double, int>> m_lst = new List<KeyValuePair<double, int>>();

        public int Count { get { return m_lst.Count; } }

        public void Push(double dblKey, int intValue)
        {
            m_lst.Add(new KeyValuePair<double, int>(dblKey, intValue));
            // Sifts up while the parent is larger.
            for (int i = m_lst.Count - 1; i > 0;)
            {
                int p = (i - 1) / 2;
                if (m_lst[p].Key <= m_lst[i].Key) break;
                KeyValuePair<double, int> kv = m_lst[p]; m_lst[p] = m_lst[i]; m_lst[i] = kv;
                i = p;
            }
        }

        public int Pop(out double dblKey)
        {
            // The heap must not be empty; Dijkstra checks Count first.
            KeyValuePair<double, int> top = m_lst[0];
            // The last entry moves to the root and sifts down toward the smaller child.
            m_lst[0] = m_lst[m_lst.Count - 1];
            m_lst.RemoveAt(m_lst.Count - 1);
            for (int i = 0; ;)
            {
                int l = 2 * i + 1, r = l + 1, m = i;
                if (l < m_lst.Count && m_lst[l].Key < m_lst[m].Key) m = l;
                if (r < m_lst.Count && m_lst[r].Key < m_lst[m].Key) m = r;
                if (m == i) break;
                KeyValuePair<double, int> kv = m_lst[m]; m_lst[m] = m_lst[i]; m_lst[i] = kv;
                i = m;
            }
            dblKey = top.Key;
            return top.Value;
        }
    }
}
