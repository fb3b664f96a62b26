/*
 * Computes values along the network on equal cells of every piece, using network kernel density,
 * spline interpolation or inverse-distance weighting. All three go through MakeCells, which takes
 * a value function of (piece, fraction) and writes segment, cell-centre, cell-boundary and
 * access-point rows to m_dicResult. Kernel density first propagates weighted waves from each base
 * access point with Waves and Spread, then sums the kernel over the waves stored on each piece.
 * The splines and IDW use precomputed node distances from each observed point via Observed and
 * DistancesAt. MakeCells also stores per-node values, which NodeValue returns only while the
 * Segment result is the very list it stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SNAPLib
{
    /// <summary>
    /// Network kernel density and interpolation (A-spline, I-spline, IDW) on cells (lixels) of the network.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "カーネル密度・補間"

        // 節点の値と，それを作ったときのセグメントのリスト（結果が消えたら値も無効）
        private double[] m_aryNodeValue;
        /// <summary>
        /// Ties node values to the Segment list by reference, not content, so replacing that list
        /// invalidates them.
        /// </summary>
        private List<string> m_lstValueSegment;

        /// <summary>節点の値（カーネル密度・補間値）</summary>
        private double NodeValue(int n)
        {
            List<string> lst;
            // Returns 0 when no values exist or the Segment result was replaced or removed after
            // MakeCells.
            return m_aryNodeValue != null && m_dicResult.TryGetValue(List.Segment, out lst) && lst == m_lstValueSegment ? m_aryNodeValue[n] : 0.0;
        }

        /// <summary>
        /// ネットワークカーネル密度（Okabe, Satoh and Sugihara 2009）：0 は等分割の不連続カーネル，1 は連続カーネル。
        /// カーネル関数は種類によらず四次（biweight）K(d) = 15/(16h)・(1-(d/h)²)²
        /// </summary>
        public bool CalcKernelDensity(int intCountinuousType, int intKernelType, double dblBandWidth, double dblCellWidth)
        {
            // Widths must be positive, and a NaN also fails the test. At least one base access
            // point is needed.
            if (!(dblBandWidth > 0) || !(dblCellWidth > 0) || !m_lstPoint.Exists(p => p.m_blnBase && p.m_blnAccess)) return false;
            // Any type other than 1 selects the equal-split kernel.
            List<double[]>[] aryWave = Waves(intCountinuousType == 1, dblBandWidth);
            bool blnOK = MakeCells(dblCellWidth, (e, dblFrac) =>
            {
                // s is the distance of the cell position from the piece's From end.
                double s = dblFrac * PieceWeight(e), dblV = 0.0;
                foreach (double[] a in aryWave[e])
                {
                    // a[1] is ±1, so x is non-negative only on the side the wave travels. For
                    // example, a backward wave starting at 2, read at s = 1.5, gives x = 0.5.
                    double x = (s - a[2]) * a[1];     // 波の出発点からの距離
                    double r = (a[3] + x) / dblBandWidth;
                    // With h = 10 and a path distance of 5: r = 0.5, and the term is 15/160 ·
                    // 0.5625 ≈ 0.0527 times the wave weight.
                    if (x >= 0 && r < 1) dblV += a[4] * 15.0 / (16.0 * dblBandWidth) * (1 - r * r) * (1 - r * r);
                }
                return dblV;
            });
            Log("CalcKernelDensity");
            return blnOK;
        }

        /// <summary>
        /// 各基準点からカーネルを道のりに沿って伝える。波 {区間, 向き(+1:From→To -1:逆), 出発位置, そこまでの道のり, 重み}。
        /// 次数 k の節点で，不連続は他の k-1 本へ等分，連続は他の枝へ 2/k，来た枝へ (2-k)/k を返す
        /// </summary>
        private List<double[]>[] Waves(bool blnContinuous, double dblH)
        {
            // Waves are stored on the piece they travel along.
            List<double[]>[] aryWave = new List<double[]>[m_lstPiece.Count];
            for (int e = 0; e < aryWave.Length; e++) aryWave[e] = new List<double[]>();
            Stack<double[]> stk = new Stack<double[]>();
            foreach (PSPoint pPoint in m_lstPoint)
            {
                if (!pPoint.m_blnBase || !pPoint.m_blnAccess) continue;
                double dblFrac;
                int e = Locate(pPoint, out dblFrac);
                double dblW = PieceWeight(e), s = dblFrac * dblW;
                // A point already on a node, or within EPS of either end of its piece, starts from
                // that node.
                int n = pPoint.m_intNode >= 0 ? pPoint.m_intNode : (s <= EPS ? m_lstPiece[e].m_intFrom : (dblW - s <= EPS ? m_lstPiece[e].m_intTo : -1));
                if (n >= 0) Spread(stk, n, -1, 0.0, 1.0, blnContinuous);     // 節点上の点：各枝へ 2/k
                else
                {
                    // A point inside a piece sends weight 1 each way along it.
                    stk.Push(new double[] { e, 1, s, 0.0, 1.0 });
                    // The backward wave starts EPS behind the point with distance EPS, so at the
                    // point itself it has x < 0, and only the forward wave counts.
                    stk.Push(new double[] { e, -1, s - EPS, EPS, 1.0 });    // 点そのものは一度だけ数える
                }
            }
            while (stk.Count > 0)
            {
                double[] a = stk.Pop();
                int e = (int)a[0];
                aryWave[e].Add(a);
                // Path distance when the wave reaches the far end. For example, a forward wave
                // starting at 3 on a piece of weight 10 with distance 2 gives 2 + 7 = 9.
                double dblEnd = a[3] + (a[1] > 0 ? PieceWeight(e) - a[2] : a[2]);
                // 帯域の外，消えるほど小さい重み，長さ0の区間（往復が止まらない）では伝えない
                if (dblEnd >= dblH || Math.Abs(a[4]) < 1e-9 || PieceWeight(e) <= EPS) continue;
                // The wave arrives at To when moving forward and at From when moving backward.
                Spread(stk, a[1] > 0 ? m_lstPiece[e].m_intTo : m_lstPiece[e].m_intFrom, e, dblEnd, a[4], blnContinuous);
            }
            return aryWave;
        }

        /// <summary>区間 eIn（-1:節点から出発）から節点 n に着いた重み dblW の波を，n の各枝へ分ける</summary>
        private void Spread(Stack<double[]> stk, int n, int eIn, double dblD, double dblW, bool blnContinuous)
        {
            int k = m_lstNode[n].m_lstPiece.Count;
            foreach (int f in m_lstNode[n].m_lstPiece)
            {
                // From a start node, each branch gets 2/k. Continuous: k = 3 sends -1/3 back and
                // 2/3 to each of the other two. Equal split sends 1/(k-1) to each other branch and
                // nothing back, so a dead end stops the wave.
                double w = eIn < 0 ? dblW * 2.0 / k : (blnContinuous ? dblW * (f == eIn ? 2.0 - k : 2.0) / k : (f == eIn ? 0.0 : dblW / (k - 1)));
                bool blnForward = m_lstPiece[f].m_intFrom == n;
                // Zero weights are not pushed. The new wave starts at offset 0 or at the piece
                // weight, depending on its direction.
                if (w != 0) stk.Push(new double[] { f, blnForward ? 1 : -1, blnForward ? 0.0 : PieceWeight(f), dblD, w });
            }
        }

        /// <summary>A-spline：台 h の平滑化スプライン（平滑化の項 λ=1）</summary>
        public bool CalcASpline(double dblBandWidth, double dblCellWidth) { return CalcSpline(dblBandWidth, dblCellWidth, 1.0); }

        /// <summary>I-spline：台 h の補間スプライン（観測値を通る）</summary>
        public bool CalcISpline(double dblBandWidth, double dblCellWidth) { return CalcSpline(dblBandWidth, dblCellWidth, 0.0); }

        /// <summary>
        /// f(x) = m + Σ a_j φ(d(x, x_j)/h)，φ(r) = (1-r)^4(4r+1)（r&lt;1，Wendland），m は観測値の平均，
        /// a は (Φ + λI) a = z - m（Φ_ij = φ(d(x_i, x_j)/h)）の解。d はネットワーク距離
        /// </summary>
        private bool CalcSpline(double dblH, double dblCellWidth, double dblLambda)
        {
            List<double[]> lstDist;
            List<PSPoint> lstObs = Observed(out lstDist);
            if (!(dblH > 0) || !(dblCellWidth > 0) || lstObs.Count == 0) return false;
            // φ(0) = 1; d = h/2 gives 0.0625 · 3 = 0.1875, and φ is 0 from h onwards.
            Func<double, double> fPhi = d => d < dblH ? Math.Pow(1 - d / dblH, 4) * (4 * d / dblH + 1) : 0.0;
            int intN = lstObs.Count;
            double dblMean = lstObs.Average(p => p.m_dblZValue);
            double[,] aryA = new double[intN, intN + 1];
            for (int i = 0; i < intN; i++)
            {
                // Row i holds φ of the distance from observed point i to each point j, plus λ on
                // the diagonal. The last column holds the centred value.
                for (int j = 0; j < intN; j++) aryA[i, j] = fPhi(DistanceTo(lstObs[i], lstDist[i], lstObs[j], 0)) + (i == j ? dblLambda : 0.0);
                aryA[i, intN] = lstObs[i].m_dblZValue - dblMean;
            }
            // When no usable pivot is found, nothing is computed.
            double[] aryCoef = Solve(aryA);
            if (aryCoef == null) return false;
            bool blnOK = MakeCells(dblCellWidth, (e, dblFrac) =>
            {
                double[] aryD = DistancesAt(lstObs, lstDist, e, dblFrac);
                double dblV = dblMean;
                for (int j = 0; j < intN; j++) dblV += aryCoef[j] * fPhi(aryD[j]);
                return dblV;
            });
            Log("CalcSpline " + dblLambda);
            return blnOK;
        }

        /// <summary>ガウスの消去法（部分ピボット）。拡大係数行列を解き，特異なら null</summary>
        private static double[] Solve(double[,] aryA)
        {
            int intN = aryA.GetLength(0);
            // Gauss-Jordan: each column is cleared in every other row, so the answer is read off
            // the diagonal without back substitution. aryA is overwritten.
            for (int c = 0; c < intN; c++)
            {
                int intPivot = c;
                for (int r = c + 1; r < intN; r++) if (Math.Abs(aryA[r, c]) > Math.Abs(aryA[intPivot, c])) intPivot = r;
                // A largest remaining pivot below 1e-12 counts as singular.
                if (Math.Abs(aryA[intPivot, c]) < 1e-12) return null;
                // The swap starts at column c because earlier columns are already zero in both
                // rows.
                for (int k = c; k <= intN; k++) { double t = aryA[c, k]; aryA[c, k] = aryA[intPivot, k]; aryA[intPivot, k] = t; }
                for (int r = 0; r < intN; r++)
                {
                    if (r == c || aryA[r, c] == 0) continue;
                    double dblF = aryA[r, c] / aryA[c, c];
                    for (int k = c; k <= intN; k++) aryA[r, k] -= dblF * aryA[c, k];
                }
            }
            double[] aryX = new double[intN];
            for (int i = 0; i < intN; i++) aryX[i] = aryA[i, intN] / aryA[i, i];
            return aryX;
        }

        /// <summary>
        /// IDW：ネットワーク距離で近い lngSampleCount 個の観測点の Σ d^-λ z / Σ d^-λ。観測点上ではその値，
        /// どの観測点にも届かなければ観測値の平均
        /// </summary>
        public bool CalcIDW(int lngSampleCount, double dblExponetial, double dblCellWidth)
        {
            List<double[]> lstDist;
            List<PSPoint> lstObs = Observed(out lstDist);
            if (lngSampleCount <= 0 || !(dblCellWidth > 0) || lstObs.Count == 0) return false;
            double dblMean = lstObs.Average(p => p.m_dblZValue);
            bool blnOK = MakeCells(dblCellWidth, (e, dblFrac) =>
            {
                double[] aryD = DistancesAt(lstObs, lstDist, e, dblFrac);
                // Unreachable observations are dropped, and the lngSampleCount nearest reachable
                // ones are kept.
                int[] aryNear = Enumerable.Range(0, aryD.Length).Where(i => !double.IsInfinity(aryD[i])).OrderBy(i => aryD[i]).Take(lngSampleCount).ToArray();
                if (aryNear.Length == 0) return dblMean;
                // Within EPS of an observation, its own value is returned, avoiding an infinite
                // weight.
                if (aryD[aryNear[0]] <= EPS) return lstObs[aryNear[0]].m_dblZValue;
                double dblSumW = 0.0, dblSum = 0.0;
                foreach (int i in aryNear)
                {
                    // With λ = 2, distances 1 and 2 give weights 1 and 0.25, so the values 10 and
                    // 20 yield 15 / 1.25 = 12.
                    double w = Math.Pow(aryD[i], -dblExponetial);
                    dblSumW += w;
                    dblSum += w * lstObs[i].m_dblZValue;
                }
                return dblSum / dblSumW;
            });
            Log("CalcIDW");
            return blnOK;
        }

        /// <summary>観測点（アクセスのある基準点）と，それぞれからの節点の距離</summary>
        private List<PSPoint> Observed(out List<double[]> lstDist)
        {
            List<PSPoint> lst = m_lstPoint.FindAll(p => p.m_blnBase && p.m_blnAccess);
            // Node distances from each observed point are computed once and reused for every cell.
            lstDist = lst.ConvertAll(p => DistanceFrom(p, 0));
            return lst;
        }

        /// <summary>区間 e 上の比率 dblFrac の位置から各観測点までのネットワーク距離</summary>
        private double[] DistancesAt(List<PSPoint> lstObs, List<double[]> lstDist, int e, double dblFrac)
        {
            PSPiece pPiece = m_lstPiece[e];
            // A temporary access point on the piece's link, at a parameter interpolated between T0
            // and T1.
            PSPoint pAt = new PSPoint { m_blnAccess = true, m_intLink = pPiece.m_intLink, m_dblT = pPiece.m_dblT0 + dblFrac * (pPiece.m_dblT1 - pPiece.m_dblT0) };
            double[] ary = new double[lstObs.Count];
            for (int i = 0; i < ary.Length; i++) ary[i] = DistanceTo(lstObs[i], lstDist[i], pAt, 0);
            return ary;
        }

        /// <summary>
        /// 各区間を ceil(論理長/セル幅) 個の等しいセルに分け，セルの中央の値 fValue(区間, 比率) を
        /// セグメント（FromVal = ToVal = Average），セルの中央点（NAP，種別2），セルの境界点（BP），
        /// アクセス点（AP）と節点の ZVal に入れる
        /// </summary>
        private bool MakeCells(double dblCellWidth, Func<int, double, double> fValue)
        {
            ClearResults();
            List<string> lstSegment = new List<string>(), lstCell = new List<string>(), lstBoundary = new List<string>(), lstAP = new List<string>();
            // Cell point IDs follow the node count: with 10 nodes, the first cell centre gets 11.
            int intID = m_lstNode.Count;     // セルの点の番号は節点の後に続ける
            for (int e = 0; e < m_lstPiece.Count; e++)
            {
                // Weight 25 with width 10 gives 3 cells. The EPS keeps weight 20 at 2 cells, and a
                // zero-length piece still gets 1.
                int intN = Math.Max(1, (int)Math.Ceiling(PieceWeight(e) / dblCellWidth - EPS));
                string strFrom = NodeID(m_lstPiece[e].m_intFrom);
                for (int i = 0; i < intN; i++)
                {
                    double dblMid = (i + 0.5) / intN, dblEnd = (i + 1.0) / intN, dblV = fValue(e, dblMid);
                    lstCell.Add(PointRecord((++intID).ToString(), PointOnPiece(e, dblMid), 2, "", -1, -1, dblV, 2));
                    // The last cell ends at the To node. Inner boundaries get fresh IDs, so IDs
                    // alternate centre, boundary along the piece.
                    string strTo = i == intN - 1 ? NodeID(m_lstPiece[e].m_intTo) : (++intID).ToString();
                    if (i < intN - 1) lstBoundary.Add(PointRecord(strTo, PointOnPiece(e, dblEnd), 3, "", -1, -1, fValue(e, dblEnd), 2));
                    // The segment spans fraction i/n to (i+1)/n, with both end values set to the
                    // cell-centre value.
                    lstSegment.Add(SegmentRecord(lstSegment.Count + 1, e, (double)i / intN, dblEnd, strFrom, strTo, 0, dblV, dblV, "", 1));
                    strFrom = strTo;
                }
            }
            for (int p = 0; p < m_lstPoint.Count; p++)
            {
                // Every access point, base or not, gets a row with the value at its location.
                if (!m_lstPoint[p].m_blnAccess) continue;
                double dblFrac;
                int e = Locate(m_lstPoint[p], out dblFrac);
                lstAP.Add(PointRecord(m_lstPoint[p].m_lngID.ToString(), PointOnPiece(e, dblFrac), 1, "", p, m_lstPoint[p].m_dblDist, fValue(e, dblFrac), 1));
            }
            // 節点の値：接する各区間の端での値の平均
            m_aryNodeValue = new double[m_lstNode.Count];
            // A node's value is the mean of each adjoining piece's value at that node's end. A
            // node with no pieces keeps 0.
            for (int n = 0; n < m_lstNode.Count; n++)
                foreach (int e in m_lstNode[n].m_lstPiece)
                    m_aryNodeValue[n] += fValue(e, m_lstPiece[e].m_intFrom == n ? 0.0 : 1.0) / m_lstNode[n].m_lstPiece.Count;
            // The same list object is stored and remembered so that NodeValue can detect its
            // replacement.
            m_dicResult[List.Segment] = m_lstValueSegment = lstSegment;
            m_dicResult[List.NAP] = lstCell;
            m_dicResult[List.BP] = lstBoundary;
            m_dicResult[List.AP] = lstAP;
            return true;
        }

        #endregion
    }
}
