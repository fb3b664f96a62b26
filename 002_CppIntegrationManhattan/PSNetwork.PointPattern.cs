/*
 * Computes nearest-neighbour shares and K-function curves on the network for observed points and
 * for random simulations, and writes them out. Execute builds distances from accessible base
 * points (rows) to the same base points or to accessible non-base points (columns), bins them by
 * the interval, and turns them into cumulative values with Statistic. It stores the observed,
 * mean, lower and upper curves in m_aryValue and the method in m_mthResult. OutputResult accepts
 * only the method of the last successful Execute, and the R script reads the observed and expected
 * files written before it. ExecuteNND and ExecuteVCNND leave record lists in m_dicResult instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SNAPLib
{
    /// <summary>
    /// Nearest-neighbour distance and K-function methods (global, cross, Voronoi cross and local) with their
    /// simulation envelopes, and their CSV and R outputs.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "最近隣距離法・K関数法"

        // 結果：[0]観測値 [1]期待値（シミュレーションの平均） [2]下側 [3]上側 × 行（大域は1行，局所は基準点ごと）× 距離 t = k・間隔（k = 0～K）
        private Method m_mthResult = Method.None;
        /// <summary>
        /// Bin width: value index k holds the distances up to k·m_dblInterval.
        /// </summary>
        private double m_dblInterval;
        /// <summary>
        /// Highest bin index; every curve row has m_intK + 1 entries.
        /// </summary>
        private int m_intK;
        private double[][][] m_aryValue;
        private string[] m_aryRowKey;     // 局所の行：BaseFID,BaseID
        /// <summary>
        /// Paths of the last observed and expected CSVs. The R script needs both, and Execute
        /// clears them so that a script never reads files from an earlier run.
        /// </summary>
        private string m_strObservedPath, m_strExpectedPath;

        /// <summary>
        /// Counting methods add every row within t of a column; the other methods add only the
        /// column's nearest row.
        /// </summary>
        private static bool IsCount(Method mth) { return mth == Method.KF || mth == Method.CKF || mth == Method.LocalCKF; }
        private static bool IsLocal(Method mth) { return mth == Method.LocalCNND || mth == Method.LocalCKF; }

        /// <summary>
        /// 観測値と，ランダムな点（NND・KF は基準点，ほかは非基準点を置き換える）によるシミュレーションの期待値・包絡線を求める。
        /// 距離は基準点から測る。VCKF と LocalCNND は各基準点の勢力圏にある非基準点の数を観測と同じにする
        /// </summary>
        public bool Execute(Method mth, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower)
        {
            // Cleared first so that a failed call leaves no method for OutputResult to match.
            m_mthResult = Method.None;
            // Needs at least one simulation, a positive interval and an envelope percentage in (0,
            // 100]. NaN fails every comparison and is refused as well.
            if (lngSimulationCount < 1 || !(dblInterval > 0) || !(dblUpperLower > 0 && dblUpperLower <= 100)) return false;
            // With blnOne the pattern is among the base points themselves, so simulations replace
            // them. Otherwise the non-base points are replaced and the base points stay fixed.
            bool blnOne = mth == Method.NND || mth == Method.KF, blnVoronoi = mth == Method.VCKF || mth == Method.LocalCNND;
            int[] aryFID = FIDs();
            // Row indices into m_lstPoint are kept for the BaseFID,BaseID keys of the local
            // output.
            List<int> lstRowNo = Enumerable.Range(0, m_lstPoint.Count).Where(p => m_lstPoint[p].m_blnBase && m_lstPoint[p].m_blnAccess).ToList();
            List<PSPoint> lstRow = lstRowNo.Select(p => m_lstPoint[p]).ToList();
            List<PSPoint> lstCol = blnOne ? lstRow : m_lstPoint.Where(p => !p.m_blnBase && p.m_blnAccess).ToList();
            // Nearest neighbours among base points need at least two of them, because each point's
            // distance to itself is excluded.
            if (lstRow.Count < (blnOne ? 2 : 1) || lstCol.Count == 0) return false;
            double[][] aryFrom = lstRow.Select(p => DistanceFrom(p, intDirection)).ToArray();
            // aryD is indexed by column first: aryD[col][row] is the network distance from the row
            // point to the column point. It is ∞ for the point itself and for unreachable pairs.
            double[][] aryD = lstCol.Select(q => Column(lstRow, aryFrom, q, intDirection)).ToArray();
            // 距離の範囲：観測された最大の距離（最近隣型は最近隣距離）
            double dblMax = aryD.SelectMany(c => IsCount(mth) ? c : new[] { c.Min() }).Where(d => !double.IsInfinity(d)).DefaultIfEmpty(0).Max();
            m_dblInterval = dblInterval;
            // K bins cover the largest finite distance, and EPS keeps an exact multiple from
            // gaining a bin. With dblMax 250 and interval 100, ceil(2.5) gives K = 3; with 200,
            // ceil(2 − 1e-9) gives K = 2. At least one bin is kept even when nothing is reachable.
            m_intK = Math.Max(1, (int)Math.Ceiling(dblMax / dblInterval - EPS));
            int[] aryCell = null;
            if (blnVoronoi)
            {
                aryCell = new int[lstRow.Count + 1];     // 最後はどの基準点からも届かない点
                // Counts the observed columns per nearest row. SimulateCross reproduces these
                // counts, so each base point's catchment keeps its observed number of points in
                // every simulation.
                foreach (double[] c in aryD) aryCell[Nearest(c)]++;
            }
            // The generator is unseeded, so the envelopes differ between runs.
            Random rnd = new Random();
            double[][][] arySim = new double[lngSimulationCount][][];
            for (int s = 0; s < lngSimulationCount; s++)
            {
                double[][] arySimD = blnOne ? SimulateOne(rnd, lstRow.Count, intDirection) : SimulateCross(rnd, lstRow, aryFrom, lstCol.Count, aryCell, intDirection);
                // Rejection sampling gave up. The whole run fails and the result cleared above
                // stays cleared.
                if (arySimD == null) return false;
                // Only each simulation's statistic is kept, not its distances.
                arySim[s] = Statistic(mth, arySimD);
            }
            m_aryValue = new double[4][][];
            // Stored before Envelope, which sizes the other three curves from m_aryValue[0].
            m_aryValue[0] = Statistic(mth, aryD);
            Envelope(arySim, dblUpperLower);
            m_aryRowKey = lstRowNo.Select(p => aryFID[p] + "," + m_lstPoint[p].m_lngID).ToArray();
            m_strObservedPath = m_strExpectedPath = null;
            // Set last, so the method is recorded only once all curves and keys exist.
            m_mthResult = mth;
            Log("Execute " + mth);
            return true;
        }

        /// <summary>各ポイントのレイヤ内の番号（基準点・非基準点それぞれの追加順）</summary>
        private int[] FIDs()
        {
            int[] ary = new int[m_lstPoint.Count], aryCount = new int[2];
            // Separate counters per kind: points added as base, non-base, base get FIDs 0, 0, 1.
            for (int p = 0; p < ary.Length; p++) ary[p] = aryCount[m_lstPoint[p].m_blnBase ? 0 : 1]++;
            return ary;
        }

        /// <summary>行の各点から点 q までの距離（同じ点は∞）</summary>
        private double[] Column(List<PSPoint> lstRow, double[][] aryFrom, PSPoint q, int intDirection)
        {
            double[] c = new double[lstRow.Count];
            // Identity is by reference, so only a point compared with itself gets ∞; random points
            // never match a row.
            for (int i = 0; i < c.Length; i++) c[i] = lstRow[i] == q ? double.PositiveInfinity : DistanceTo(lstRow[i], aryFrom[i], q, intDirection);
            return c;
        }

        /// <summary>最も近い行（どこからも届かなければ行数）</summary>
        private static int Nearest(double[] c)
        {
            // n starts at the row count, which means "none reached". The first finite distance
            // replaces it, then any strictly smaller one, so ties keep the lower row.
            int n = c.Length;
            for (int i = 0; i < c.Length; i++)
                if (!double.IsInfinity(c[i]) && (n == c.Length || c[i] < c[n])) n = i;
            return n;
        }

        /// <summary>ランダムな基準点 intCount 個の間の距離</summary>
        private double[][] SimulateOne(Random rnd, int intCount, int intDirection)
        {
            // Random points are numbered 0 to intCount−1 and take the role of the observed base
            // points; each one's distance to itself is ∞ through Column.
            List<PSPoint> lst = Enumerable.Range(0, intCount).Select(i => RandomPoint(rnd, true, i)).ToList();
            double[][] aryFrom = lst.Select(p => DistanceFrom(p, intDirection)).ToArray();
            return lst.Select(q => Column(lst, aryFrom, q, intDirection)).ToArray();
        }

        /// <summary>ランダムな非基準点 intCount 個への距離。aryCell があれば勢力圏（観測と同じ Nearest）ごとの点数を合わせる（棄却法）</summary>
        private double[][] SimulateCross(Random rnd, List<PSPoint> lstRow, double[][] aryFrom, int intCount, int[] aryCell, int intDirection)
        {
            // Copy of the required counts. Each accepted point uses one slot of its nearest row,
            // including the last slot for unreachable points.
            int[] aryNeed = aryCell == null ? null : (int[])aryCell.Clone();
            List<double[]> lst = new List<double[]>();
            for (int intTry = 0; lst.Count < intCount; intTry++)
            {
                // Bounded at 10 000 tries per needed point, so counts that random points can
                // hardly meet end the run instead of looping on.
                if (intTry > 10000 * intCount) return null;
                double[] c = Column(lstRow, aryFrom, RandomPoint(rnd, false, 0), intDirection);
                // The post-decrement tests the count before using it, so a point whose catchment
                // is already full is discarded. That slot then goes negative, which only keeps it
                // at or below zero.
                if (aryNeed != null && aryNeed[Nearest(c)]-- <= 0) continue;
                lst.Add(c);
            }
            return lst.ToArray();
        }

        /// <summary>
        /// 距離 t ごとの累積値。NND・CNND：最近の基準点まで t 以内の点の割合，LocalCNND：勢力圏の点のうち t 以内の割合，
        /// KF：L・(t 以内の組の数)/(n(n-1))，CKF・VCKF：L・(t 以内の組・最近の組の数)/(基準点数・非基準点数)，LocalCKF：L・(t 以内の点の数)/非基準点数（L は総リンク長）
        /// </summary>
        private double[][] Statistic(Method mth, double[][] aryD)
        {
            // Number of rows (base points); every column holds one entry per row.
            int intRow = aryD[0].Length;
            bool blnLocal = IsLocal(mth);
            // Local methods keep one curve per row; global methods keep a single curve.
            double[][] aryV = new double[blnLocal ? intRow : 1][];
            for (int r = 0; r < aryV.Length; r++) aryV[r] = new double[m_intK + 1];
            double[] aryN = new double[aryV.Length];
            foreach (double[] c in aryD)
            {
                int n = Nearest(c);
                // aryN counts the columns that have a reachable nearest row, per row for local
                // methods. LocalCNND scales by it.
                if (n < c.Length) aryN[blnLocal ? n : 0]++;
                for (int i = 0; i < c.Length; i++)
                {
                    // Non-counting methods look only at the nearest row. When no row is reachable,
                    // n equals the row count and nothing is added.
                    if (!IsCount(mth) && i != n) continue;
                    // Bin index of a distance: 150 with interval 100 gives ceil(1.5) = 2, so it
                    // counts from t = 200 on, and exactly 200 also gives 2. ∞ stays ∞ and falls
                    // outside every bin; 0 lands in bin 0.
                    double dblK = Math.Ceiling(c[i] / m_dblInterval - EPS);
                    if (dblK <= m_intK) aryV[blnLocal ? i : 0][Math.Max(0, (int)dblK)]++;
                }
            }
            // L is the total logical length of all links, used as the area term of the K
            // functions.
            double dblL = m_lstLink.Sum(l => l.m_dblLogicalLength), dblCol = aryD.Length;
            for (int r = 0; r < aryV.Length; r++)
            {
                // Scale per method. For KF with 4 base points and L = 1000, each ordered pair adds
                // 1000/(4·3) ≈ 83.3, and every pair is counted once from each end.
                double dblScale = mth == Method.NND || mth == Method.CNND ? 1 / dblCol : mth == Method.LocalCNND ? 1 / aryN[r]
                    : mth == Method.KF ? dblL / (dblCol * (dblCol - 1)) : mth == Method.LocalCKF ? dblL / dblCol : dblL / (intRow * dblCol);
                double dblSum = 0;
                // The running sum makes each bin cumulative: value k counts all distances up to
                // k·interval.
                for (int k = 0; k <= m_intK; k++) { dblSum += aryV[r][k]; aryV[r][k] = dblSum * dblScale; }
            }
            return aryV;
        }

        /// <summary>シミュレーションの平均と，上側・下側それぞれ dblUpperLower/2 % の値</summary>
        private void Envelope(double[][][] arySim, double dblUpperLower)
        {
            // intRank is the number of simulations left outside on each side. With 99 simulations
            // and 5 %, 99·5/200 = 2.475 gives 2, so lower = sorted[2] and upper = sorted[96].
            int intS = arySim.Length, intRank = (int)(intS * dblUpperLower / 200);
            // The mean, lower and upper curves get the same shape as the observed curves.
            for (int v = 1; v <= 3; v++) m_aryValue[v] = m_aryValue[0].Select(a => new double[a.Length]).ToArray();
            for (int r = 0; r < m_aryValue[0].Length; r++)
                for (int k = 0; k <= m_intK; k++)
                {
                    double[] ary = arySim.Select(a => a[r][k]).OrderBy(d => d).ToArray();
                    m_aryValue[1][r][k] = ary.Average();
                    m_aryValue[2][r][k] = ary[intRank];
                    m_aryValue[3][r][k] = ary[intS - 1 - intRank];
                }
        }

        /// <summary>各基準点の最近隣の基準点と距離（リスト NND：FID,ID,NearestFID,NearestID,Distance）</summary>
        public bool ExecuteNND()
        {
            List<PSPoint> lstBase = m_lstPoint.Where(p => p.m_blnBase).ToList();
            if (lstBase.Count < 2) return false;
            // Non-accessible base points get no distance array. DistanceTo returns ∞ for them
            // before reading the array, so they never become anyone's nearest neighbour but still
            // get a record.
            double[][] aryFrom = lstBase.Select(p => p.m_blnAccess ? DistanceFrom(p, 0) : null).ToArray();
            List<string> lst = new List<string>();
            for (int j = 0; j < lstBase.Count; j++)
            {
                // c[i] is the distance from base point i to base point j, and ∞ for j itself.
                double[] c = Column(lstBase, aryFrom, lstBase[j], 0);
                int n = Nearest(c);
                bool blnFound = n < c.Length;
                // FIDs are positions among the base points, so n doubles as the neighbour's FID.
                // -1 marks a point with no reachable neighbour.
                lst.Add(string.Join(",", j, lstBase[j].m_lngID, blnFound ? n : -1, blnFound ? lstBase[n].m_lngID : -1, F(blnFound ? c[n] : -1)));
            }
            m_dicResult[List.NND] = lst;
            return true;
        }

        /// <summary>
        /// ボロノイ最近隣距離：各非基準点の勢力圏（最寄りの基準点）と距離（VCNNDObserved：NonBaseFID,NonBaseID,BaseFID,BaseID,Distance），
        /// 各基準点の勢力圏の非基準点数・長さ・一様な点の平均距離（VCNNDExpected：BaseFID,BaseID,Count,Length,Expected）
        /// </summary>
        public bool ExecuteVCNND(int intDirection)
        {
            // Access points must become nodes before the unlimited shortest-path run, which fills
            // m_aryDist and m_arySource.
            if (!Devide() || !CalcShortestPath(intDirection, -1, false)) return false;
            double[] aryLen = new double[m_lstPoint.Count], aryInt = new double[m_lstPoint.Count];
            // Adds length and length-weighted distance per generator. The length guard also keeps
            // a -1 source out of the arrays, because an unreached side always gets zero length.
            Action<int, double, double> fAdd = (s, dblLen, dblAverage) => { if (dblLen > 0) { aryLen[s] += dblLen; aryInt[s] += dblLen * dblAverage; } };
            for (int e = 0; e < m_lstPiece.Count; e++)
            {
                // 区間上の距離 min(dU + s, dV + w - s) を From側・To側の生成点に分けて積分する
                PSPiece pPiece = m_lstPiece[e];
                double dblW = PieceWeight(e);
                double dblDU = CanPass(e, true, intDirection) ? m_aryDist[pPiece.m_intFrom] : double.PositiveInfinity;
                double dblDV = CanPass(e, false, intDirection) ? m_aryDist[pPiece.m_intTo] : double.PositiveInfinity;
                if (double.IsInfinity(dblDU) && double.IsInfinity(dblDV)) continue;
                // Split point s where dU + s = dV + w − s. With w = 10, dU = 2 and dV = 6, s = 7:
                // 70 % goes to the From side with mean 2 + 3.5 = 5.5, and 30 % goes to the To side
                // with mean 6 + 1.5 = 7.5.
                double dblS = double.IsInfinity(dblDV) ? dblW : double.IsInfinity(dblDU) ? 0 : Math.Max(0, Math.Min(dblW, (dblDV + dblW - dblDU) / 2));
                // A zero-weight piece goes wholly to the nearer end.
                double dblF = dblW > 0 ? dblS / dblW : (dblDU <= dblDV ? 1 : 0);
                // The shares are applied to physical length, while the mean distances are in
                // logical weight units.
                fAdd(m_arySource[pPiece.m_intFrom], dblF * PieceLength(e), dblDU + dblS / 2);
                fAdd(m_arySource[pPiece.m_intTo], (1 - dblF) * PieceLength(e), dblDV + (dblW - dblS) / 2);
            }
            int[] aryFID = FIDs(), aryCount = new int[m_lstPoint.Count];
            List<string> lstObserved = new List<string>(), lstExpected = new List<string>();
            for (int p = 0; p < m_lstPoint.Count; p++)
            {
                PSPoint q = m_lstPoint[p];
                if (q.m_blnBase) continue;
                // Non-accessible points have no node and get -1 for generator and distance.
                int s = q.m_blnAccess ? m_arySource[q.m_intNode] : -1;
                if (s >= 0) aryCount[s]++;
                lstObserved.Add(string.Join(",", aryFID[p], q.m_lngID, s < 0 ? -1 : aryFID[s], s < 0 ? -1 : m_lstPoint[s].m_lngID, F(s < 0 ? -1 : m_aryDist[q.m_intNode])));
            }
            for (int p = 0; p < m_lstPoint.Count; p++)
                if (m_lstPoint[p].m_blnBase)
                    lstExpected.Add(string.Join(",", aryFID[p], m_lstPoint[p].m_lngID, aryCount[p], F(aryLen[p]), F(aryLen[p] > 0 ? aryInt[p] / aryLen[p] : -1)));
            m_dicResult[List.VCNNDObserved] = lstObserved;
            m_dicResult[List.VCNNDExpected] = lstExpected;
            return true;
        }

        /// <summary>局所クロスK関数を求め，観測値・期待値・Rグラフィックスの三つのファイルを書く</summary>
        public bool ExecuteLocalCKF(int intDirection, int intSimulationCount, double dblInterval, double dblUpperLower, string strPath1, string strPath2, string strPath3)
        {
            // The order matters: the R script can be written only after both CSVs have recorded
            // their paths.
            return Execute(Method.LocalCKF, intDirection, intSimulationCount, dblInterval, dblUpperLower)
                && OutputResult(Table.Observed, Method.LocalCKF, strPath1) && OutputResult(Table.Expected, Method.LocalCKF, strPath2)
                && OutputResult(Table.RGraphics, Method.LocalCKF, strPath3);
        }

        /// <summary>
        /// 観測値 [BaseFID,BaseID,]Distance,Observed，期待値 [BaseFID,BaseID,]Distance,Expected,Lower,Upper（局所は基準点ごと），
        /// R：直前の二つのファイルを読んで描く。拡張子のないパスには .csv / .R を付ける
        /// </summary>
        private bool OutputResult(Table tbl, Method mth, string strFilePath)
        {
            if (tbl == Table.Cluster) return OutputCluster(strFilePath);
            // A method other than that of the last successful Execute is refused, so files never
            // mix results.
            if (mth != m_mthResult || string.IsNullOrEmpty(strFilePath)) return false;
            // For example, "out" becomes "out.csv", or "out.R" for the script. A path that already
            // has any extension is kept as it is.
            if (!Path.HasExtension(strFilePath)) strFilePath += tbl == Table.RGraphics ? ".R" : ".csv";
            if (tbl == Table.RGraphics) return m_strObservedPath != null && m_strExpectedPath != null && WriteFile(strFilePath, null, RScript(mth));
            bool blnLocal = IsLocal(mth);
            // Observed writes curve 0; expected writes the mean, lower and upper curves (1, 2, 3).
            int[] aryColumn = tbl == Table.Observed ? new[] { 0 } : new[] { 1, 2, 3 };
            List<string> lstRow = new List<string>();
            // Bin 0 (t = 0) is not written, so rows start at t = interval.
            for (int r = 0; r < m_aryValue[0].Length; r++)
                for (int k = 1; k <= m_intK; k++)
                    lstRow.Add((blnLocal ? m_aryRowKey[r] + "," : "") + F(k * m_dblInterval) + string.Concat(aryColumn.Select(v => "," + F(m_aryValue[v][r][k]))));
            string strHeader = (blnLocal ? "BaseFID,BaseID," : "") + (tbl == Table.Observed ? "Distance,Observed" : "Distance,Expected,Lower,Upper");
            if (!WriteFile(strFilePath, strHeader, lstRow)) return false;
            // Remembered for RScript, which reads these files back.
            if (tbl == Table.Observed) m_strObservedPath = strFilePath; else m_strExpectedPath = strFilePath;
            return true;
        }

        /// <summary>観測値を実線，期待値を破線，包絡線を点線で描く R スクリプト（局所は基準点ごとに一枚）</summary>
        private string[] RScript(Method mth)
        {
            // Local plots add the base point's FID to the title. Backslashes in the paths become
            // '/' inside the R string literals. Global files have no BaseFID column, so the script
            // sets it to 0 and loops once.
            string strTitle = IsLocal(mth) ? "paste(\"" + mth + ", base point\", id)" : "\"" + mth + "\"";
            return new[] {
                "obs <- read.csv(\"" + m_strObservedPath.Replace('\\', '/') + "\")",
                "sim <- read.csv(\"" + m_strExpectedPath.Replace('\\', '/') + "\")",
                "if (is.null(obs$BaseFID)) obs$BaseFID <- sim$BaseFID <- 0",
                "for (id in unique(obs$BaseFID)) {",
                "  o <- obs[obs$BaseFID == id, ]; s <- sim[sim$BaseFID == id, ]",
                "  plot(o$Distance, o$Observed, type = \"l\", ylim = range(o$Observed, s$Lower, s$Upper, finite = TRUE), xlab = \"Distance\", ylab = \""
                    + (IsCount(mth) || mth == Method.VCKF ? "K(t)" : "Share of points") + "\", main = " + strTitle + ")",
                "  lines(s$Distance, s$Expected, lty = 2)",
                "  lines(s$Distance, s$Lower, lty = 3); lines(s$Distance, s$Upper, lty = 3)",
                "  legend(\"topleft\", c(\"Observed\", \"Expected\", \"Envelope\"), lty = 1:3)",
                "}" };
        }

        #endregion
    }
}
