/*
 * Runs analyses over the network's pieces and nodes and stores each result as a list of
 * comma-separated text rows in m_dicResult under a List key. Random points come from RandomPoint.
 * The Delaunay diagram reads the per-node source and distance arrays, running CalcShortestPath
 * first when m_arySource is null, then traces one path per touching pair of cells with
 * PathBetween. Delaunay and clustering both group the nodes of base access points by point ID
 * through GroupNodes. DetectPolygon walks half-edges around the faces of the planar graph, and
 * OutputCluster computes the cluster table only when none is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SNAPLib
{
    /// <summary>
    /// Analyses on the network beyond the shortest paths: Delaunay diagram, clustering, random points and polygons.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "解析"

        // クラスタリングの向き（CalcShortestPath の向き。CalcCluster は向きを受け取らない）
        private int m_intPathDirection;

        /// <summary>ネットワーク上に長さに比例した一様分布で n 個のランダム点を作る（RP：PntID,X,Y,Z）</summary>
        public bool GenerateRandomPoints(int lngRandomPointCount)
        {
            // Fails on a non-positive count or a network with no links, and nothing is stored
            // then.
            if (lngRandomPointCount <= 0 || m_lstLink.Count == 0) return false;
            Random rnd = new Random();
            List<string> lst = new List<string>();
            // IDs run from 1 to n, and each row is ID,X,Y,Z formatted with F.
            for (int i = 1; i <= lngRandomPointCount; i++)
            {
                PSPoint pPoint = RandomPoint(rnd, false, i);
                lst.Add(string.Join(",", i, F(pPoint.m_dblX), F(pPoint.m_dblY), F(pPoint.m_dblZ)));
            }
            // Replaces any earlier RP list.
            m_dicResult[List.RP] = lst;
            Log("GenerateRandomPoints " + lngRandomPointCount);
            return true;
        }

        /// <summary>
        /// ネットワークドロネー図：ボロノイセルが接する（区間の両端の生成点が違う）二つの生成点を，
        /// その間の最短経路の区間で結ぶ。ラベル "A-B"（グループ番号），AcsPntID は辺の番号，FromVal/ToVal は経路の始点（A，一方通行で A から行けなければ B）からの距離
        /// </summary>
        public bool CalcDelaunay(int intDirection)
        {
            // An existing source labelling is reused, and it is computed here only when absent. If
            // that computation fails, nothing is produced.
            if (m_arySource == null && !CalcShortestPath(intDirection, -1, false)) return false;
            SortedDictionary<int, List<int>> dicGroup = GroupNodes();
            // 接するセルの組と，その間の経路の長さの上限（ボロノイの距離＋境界の区間）
            SortedDictionary<Tuple<int, int>, double> dicPair = new SortedDictionary<Tuple<int, int>, double>();
            // A piece whose end nodes take generators of different groups lies on a cell boundary.
            // Nodes with a negative source are skipped.
            for (int e = 0; e < m_lstPiece.Count; e++)
            {
                int intU = m_lstPiece[e].m_intFrom, intV = m_lstPiece[e].m_intTo;
                if (m_arySource[intU] < 0 || m_arySource[intV] < 0 || GroupOf(m_arySource[intU]) == GroupOf(m_arySource[intV])) continue;
                int a = m_lstPoint[m_arySource[intU]].m_lngID, b = m_lstPoint[m_arySource[intV]].m_lngID;
                // The key is the ordered pair of point IDs, so A-B and B-A share one entry, and
                // the SortedDictionary emits pairs in that order.
                Tuple<int, int> key = Tuple.Create(Math.Min(a, b), Math.Max(a, b));
                // Bound on the path between the two cells: distance to u, plus the piece, plus
                // distance to v. For example 3 + 2 + 4 gives 9, and the smallest bound over all
                // boundary pieces of the pair is kept.
                double dblBound = m_aryDist[intU] + PieceWeight(e) + m_aryDist[intV], dblOld;
                dicPair[key] = dicPair.TryGetValue(key, out dblOld) ? Math.Min(dblOld, dblBound) : dblBound;
            }
            List<string> lstRec = new List<string>();
            int intEdge = 0;
            foreach (KeyValuePair<Tuple<int, int>, double> kv in dicPair)
            {
                // 一方通行で A から B へ行けなければ B から A
                double[] aryDist;
                // Without one-way rules (0), the search is capped at the bound. Otherwise it runs
                // uncapped and, if A reaches no node of B, B to A is tried.
                List<int> lstPath = PathBetween(dicGroup[kv.Key.Item1], dicGroup[kv.Key.Item2], intDirection, intDirection == 0 ? kv.Value : -1, out aryDist)
                    ?? (intDirection == 0 ? null : PathBetween(dicGroup[kv.Key.Item2], dicGroup[kv.Key.Item1], intDirection, -1, out aryDist));
                if (lstPath == null || lstPath.Count == 0) continue;
                string strLabel = kv.Key.Item1 + "-" + kv.Key.Item2;
                // Labels are cut to 15 characters.
                if (strLabel.Length > 15) strLabel = strLabel.Substring(0, 15);
                // Only pairs that got a path are counted, so edge numbers have no gaps.
                intEdge++;
                foreach (int e in lstPath)
                {
                    PSPiece pPiece = m_lstPiece[e];
                    // Each path piece is written whole (fraction 0 to 1), and FromVal/ToVal are
                    // the distances from the start group at its two ends.
                    lstRec.Add(SegmentRecord(lstRec.Count + 1, e, 0.0, 1.0, NodeID(pPiece.m_intFrom), NodeID(pPiece.m_intTo), intEdge,
                        aryDist[pPiece.m_intFrom], aryDist[pPiece.m_intTo], strLabel, 1));
                }
            }
            m_dicResult[List.Delaunay] = lstRec;
            Log("CalcDelaunay " + intEdge);
            return true;
        }

        /// <summary>
        /// 階層的クラスタリング（最短距離法）：はじめはグループごとに一つのクラスタ，最も近い二つを順に併合する。
        /// クラスタ間の距離は両者のポイント間の最短経路距離の最小（一方通行では両向きの小さい方）。
        /// k 回目の併合でできるクラスタの番号は（グループ番号の最大）＋k
        /// </summary>
        public bool CalcCluster()
        {
            SortedDictionary<int, List<int>> dicGroup = GroupNodes();
            // Fails only when no base access point exists.
            if (dicGroup.Count == 0) return false;
            List<List<int>> lstGroup = dicGroup.Values.ToList();
            int intCount = lstGroup.Count;
            double[,] aryD = new double[intCount, intCount];
            for (int i = 0; i < intCount; i++)
            {
                // aryD[i,j] is the uncapped distance from group i's nodes to the nearest node of
                // group j. Under one-way rules it can differ from aryD[j,i].
                double[] aryDist = GroupDistance(lstGroup[i], m_intPathDirection, -1);
                for (int j = 0; j < intCount; j++) aryD[i, j] = lstGroup[j].Min(n => aryDist[n]);
            }
            List<Tuple<double, int, int>> lstPair = new List<Tuple<double, int, int>>();
            for (int i = 0; i < intCount; i++)
                for (int j = i + 1; j < intCount; j++)
                {
                    // Pairs use the smaller of the two directed distances. Pairs unreachable both
                    // ways are never merged, so several clusters can remain at the end.
                    double dbl = Math.Min(aryD[i, j], aryD[j, i]);
                    if (!double.IsInfinity(dbl)) lstPair.Add(Tuple.Create(dbl, i, j));
                }
            // 距離の短い組から（同じ距離なら番号の順に）併合する
            int[] aryRoot = Enumerable.Range(0, intCount).ToArray();
            // Union-find: aryRoot holds parents, aryNo holds each root's current cluster number
            // (starting as the group IDs), and arySize holds node counts.
            int[] aryNo = dicGroup.Keys.ToArray();
            int[] arySize = lstGroup.Select(l => l.Count).ToArray();
            // New numbers follow the largest group ID. With groups 1, 2 and 5, the first merge
            // creates 6.
            int intNext = aryNo.Max();
            // Root lookup with path halving: each step repoints a node at its grandparent.
            Func<int, int> fRoot = i => { while (aryRoot[i] != i) i = aryRoot[i] = aryRoot[aryRoot[i]]; return i; };
            List<string> lstRow = new List<string>();
            // OrderBy is stable, so equal distances keep the i, j order in which the pairs were
            // listed.
            foreach (Tuple<double, int, int> t in lstPair.OrderBy(t => t.Item1))
            {
                int a = fRoot(t.Item2), b = fRoot(t.Item3);
                // Skipping pairs already in one cluster is what makes the sorted pair list perform
                // single-linkage merging.
                if (a == b) continue;
                aryRoot[b] = a;
                arySize[a] += arySize[b];
                lstRow.Add(string.Join(",", lstRow.Count + 1, aryNo[a], aryNo[b], F(t.Item1), arySize[a], ++intNext));
                // The surviving root takes the new number, so later rows refer to the merged
                // cluster by it.
                aryNo[a] = intNext;
            }
            m_dicResult[List.Cluster] = lstRow;
            Log("CalcCluster " + lstRow.Count);
            return true;
        }

        /// <summary>
        /// 平面ネットワークの面：各節点で辺を角度の順に並べ，着いた節点で戻る辺の時計回りの次へ進んで面を一周する。
        /// 面積が正の面（有界な面）ごとに，その辺を Segment（AcsPntID に面の番号）へ，面を Polygon（番号,辺数,面積,周長）へ
        /// </summary>
        public bool DetectPolygon()
        {
            // Fails on a network with no pieces.
            if (m_lstPiece.Count == 0) return false;
            // 半辺 h：区間 h/2 を From→To（偶数）または To→From（奇数）
            Func<int, int> fTail = h => h % 2 == 0 ? m_lstPiece[h / 2].m_intFrom : m_lstPiece[h / 2].m_intTo;
            // h ^ 1 is the twin half-edge, so a head is the twin's tail. For example, 6 and 7 are
            // piece 3 in its two directions.
            Func<int, int> fHead = h => fTail(h ^ 1);
            Func<int, double> fAngle = h => Math.Atan2(m_lstNode[fHead(h)].m_dblY - m_lstNode[fTail(h)].m_dblY, m_lstNode[fHead(h)].m_dblX - m_lstNode[fTail(h)].m_dblX);
            List<int>[] aryOut = new List<int>[m_lstNode.Count];
            for (int n = 0; n < m_lstNode.Count; n++)
                aryOut[n] = m_lstNode[n].m_lstPiece.Select(e => m_lstPiece[e].m_intFrom == n ? 2 * e : 2 * e + 1).OrderBy(fAngle).ToList();
            // Marks visited half-edges so that each face walk is traced once.
            bool[] aryDone = new bool[2 * m_lstPiece.Count];
            List<string> lstSegment = new List<string>(), lstPolygon = new List<string>();
            for (int h0 = 0; h0 < aryDone.Length; h0++)
            {
                if (aryDone[h0]) continue;
                PSNode pO = m_lstNode[fTail(h0)];
                List<int> lstEdge = new List<int>();
                double dblArea = 0.0, dblWalk = 0.0;
                for (int h = h0; !aryDone[h];)
                {
                    aryDone[h] = true;
                    PSNode pT = m_lstNode[fTail(h)], pH = m_lstNode[fHead(h)];
                    // Shoelace term of the triangle formed by the walk's first node, tail and
                    // head. The sum is the signed face area.
                    dblArea += ((pT.m_dblX - pO.m_dblX) * (pH.m_dblY - pO.m_dblY) - (pH.m_dblX - pO.m_dblX) * (pT.m_dblY - pO.m_dblY)) / 2;
                    dblWalk += PieceLength(h / 2);
                    // A piece walked in both directions within one face is listed once.
                    if (!lstEdge.Contains(h / 2)) lstEdge.Add(h / 2);
                    List<int> lstOut = aryOut[fHead(h)];
                    // At the head, takes the entry just before the twin in counterclockwise order,
                    // wrapping with + Count - 1. This is the sharpest left turn, which keeps the
                    // face on the left.
                    h = lstOut[(lstOut.IndexOf(h ^ 1) + lstOut.Count - 1) % lstOut.Count];
                }
                // 外側の面（負）と面積のない面は除く
                if (dblArea <= 1e-9 * dblWalk * dblWalk) continue;
                int intFace = lstPolygon.Count + 1;
                foreach (int e in lstEdge)
                    lstSegment.Add(SegmentRecord(lstSegment.Count + 1, e, 0.0, 1.0, NodeID(m_lstPiece[e].m_intFrom), NodeID(m_lstPiece[e].m_intTo), intFace, 0.0, 0.0, "", 1));
                // Polygon row: face number, distinct pieces, area, and perimeter over distinct
                // pieces. dblWalk, by contrast, counts a twice-walked piece twice.
                lstPolygon.Add(string.Join(",", intFace, lstEdge.Count, F(dblArea), F(lstEdge.Sum(e => PieceLength(e)))));
            }
            m_dicResult[List.Segment] = lstSegment;
            m_dicResult[List.Polygon] = lstPolygon;
            Log("DetectPolygon " + lstPolygon.Count);
            return true;
        }

        /// <summary>併合の表：Step,Cluster1,Cluster2,Distance,Size,NewCluster</summary>
        private bool OutputCluster(string strFilePath)
        {
            // Uses the stored cluster rows if present; otherwise it computes them and fails if
            // that computation fails.
            if (!m_dicResult.ContainsKey(List.Cluster) && !CalcCluster()) return false;
            return WriteFile(strFilePath, "Step,Cluster1,Cluster2,Distance,Size,NewCluster", m_dicResult[List.Cluster]);
        }

        #endregion

        #region "生成点のグループと経路"

        /// <summary>グループ番号ごとの基準点（アクセス点）の節点。節点になっていなければ Devide する</summary>
        private SortedDictionary<int, List<int>> GroupNodes()
        {
            // Devide runs before grouping when any base access point has no node.
            if (m_lstPoint.Exists(p => p.m_blnBase && p.m_blnAccess && p.m_intNode < 0)) Devide();
            SortedDictionary<int, List<int>> dic = new SortedDictionary<int, List<int>>();
            foreach (PSPoint pPoint in m_lstPoint)
            {
                if (!pPoint.m_blnBase || !pPoint.m_blnAccess) continue;
                // Points sharing an ID form one group, so one generator can own several nodes.
                if (!dic.ContainsKey(pPoint.m_lngID)) dic[pPoint.m_lngID] = new List<int>();
                dic[pPoint.m_lngID].Add(pPoint.m_intNode);
            }
            return dic;
        }

        /// <summary>
        /// Every group node starts at distance 0, so each entry is the distance to the nearest
        /// group node. Callers pass -1 for no cap.
        /// </summary>
        private double[] GroupDistance(List<int> lstNode, int intDirection, double dblMax)
        {
            int[] arySource;
            return Dijkstra(new[] { lstNode.Select(n => new KeyValuePair<int, double>(n, 0.0)).ToList() }, intDirection, dblMax, out arySource);
        }

        /// <summary>節点群 lstFrom から最も近い lstTo の節点までの最短経路の区間（順に）。届かなければ null</summary>
        private List<int> PathBetween(List<int> lstFrom, List<int> lstTo, int intDirection, double dblMax, out double[] aryDist)
        {
            // The cap is widened by a relative 1e-9 plus EPS so that a path exactly at the bound
            // survives rounding.
            double[] ary = aryDist = GroupDistance(lstFrom, intDirection, dblMax < 0 ? -1 : dblMax * (1 + 1e-9) + EPS);
            // Takes the closest target node. An infinite distance there means no target is
            // reachable.
            int intNode = lstTo.OrderBy(n => ary[n]).First();
            if (double.IsInfinity(ary[intNode])) return null;
            // 距離がちょうど区間の重みだけ減る節点をたどって始点へ戻る
            List<int> lstPath = new List<int>();
            HashSet<int> setDone = new HashSet<int> { intNode };
            // Walks back from the target. A neighbour is a predecessor when its distance plus the
            // piece weight matches within a relative 1e-9 and the piece is passable towards the
            // node. setDone stops loops over zero-weight pieces.
            while (!lstFrom.Contains(intNode))
            {
                int intPrev = -1;
                foreach (int e in m_lstNode[intNode].m_lstPiece)
                {
                    bool blnForward = m_lstPiece[e].m_intTo == intNode;
                    int m = blnForward ? m_lstPiece[e].m_intFrom : m_lstPiece[e].m_intTo;
                    if (setDone.Contains(m) || !CanPass(e, blnForward, intDirection) || Math.Abs(ary[m] + PieceWeight(e) - ary[intNode]) > 1e-9 * (1 + ary[intNode])) continue;
                    intPrev = m;
                    lstPath.Add(e);
                    break;
                }
                // If no neighbour matches, the distances do not trace back, and null is returned.
                if (intPrev < 0) return null;
                setDone.Add(intPrev);
                intNode = intPrev;
            }
            // Pieces were collected target-first, so reversing gives source-to-target order.
            lstPath.Reverse();
            return lstPath;
        }

        #endregion
    }
}
