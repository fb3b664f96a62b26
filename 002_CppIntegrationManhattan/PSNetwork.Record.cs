/*
 * Turns the network, points and analysis results into comma-separated record strings, serves them
 * through a per-list cursor, and writes tables to CSV. BuildList returns a list already stored in
 * m_dicResult, such as the Voronoi segments and boundary points from CalcShortestPath. Otherwise
 * it builds segments, network nodes, or accessible and non-accessible points from the current
 * network. MoveFirst snapshots that list for the cursor, which MoveNext, EOL and GetRecord walk.
 * Output writes the distance, segment, node and link tables itself, hands analysis tables to
 * OutputResult, and writes through WriteFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SNAPLib
{
    /// <summary>
    /// Record lists (the strings the add-in's shapefile writers split) and the CSV outputs.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "レコードの作成"

        /// <summary>
        /// Node IDs are 1-based: node index 0 becomes "1".
        /// </summary>
        private string NodeID(int n) { return (n + 1).ToString(); }

        private double[] PointOnPiece(int e, double dblFrac)
        {
            PSPiece pPiece = m_lstPiece[e];
            double[] ary = new double[3];
            // A piece fraction maps into the link's fraction: a piece spanning 0.4 to 0.8, at 0.5,
            // is link position 0.6.
            PointOnLink(pPiece.m_intLink, pPiece.m_dblT0 + dblFrac * (pPiece.m_dblT1 - pPiece.m_dblT0), out ary[0], out ary[1], out ary[2]);
            return ary;
        }

        /// <summary>
        /// セグメントレコード：SgtID,FromX,FromY,FromZ,ToX,ToY,ToZ,FromPntID,ToPntID,Length,Weight,AcsPntID,GroupNo,FromVal,ToVal,Average,Delaunay,TargetFlg
        /// （区間 e の比率 dblF0～dblF1 の部分）
        /// </summary>
        private string SegmentRecord(int intNo, int e, double dblF0, double dblF1, string strFromID, string strToID, long lngAcsPntID, double dblFromVal, double dblToVal, string strDelaunay, int intTarget)
        {
            // Length and weight are scaled by the covered share, so the part from 0.25 to 0.75 of
            // a 40-unit piece reports 20.
            double[] aryF = PointOnPiece(e, dblF0), aryT = PointOnPiece(e, dblF1);
            return string.Join(",", new string[] {
                intNo.ToString(), F(aryF[0]), F(aryF[1]), F(aryF[2]), F(aryT[0]), F(aryT[1]), F(aryT[2]), strFromID, strToID,
                F(PieceLength(e) * (dblF1 - dblF0)), F(PieceWeight(e) * (dblF1 - dblF0)), lngAcsPntID.ToString(), m_lstLink[m_lstPiece[e].m_intLink].m_lngID.ToString(),
                F(dblFromVal), F(dblToVal), F((dblFromVal + dblToVal) / 2), strDelaunay, intTarget.ToString() });
        }

        /// <summary>
        /// ポイントレコード：PntID,X,Y,Z,PntType,AcsPntID,AcsPntFID,Dist,ZVal,SgtCnt,OutputFlg
        /// （PntType 0:節点 1:アクセス点 2:非アクセス点 3:境界点）
        /// </summary>
        private string PointRecord(string strID, double[] aryXYZ, int intType, string strAcsPntID, long lngAcsPntFID, double dblDist, double dblZVal, int intSgtCnt)
        {
            // An infinite (unreached) distance is written as -1, and OutputFlg is always 1.
            return string.Join(",", new string[] {
                strID, F(aryXYZ[0]), F(aryXYZ[1]), F(aryXYZ[2]), intType.ToString(), strAcsPntID, lngAcsPntFID.ToString(),
                F(double.IsInfinity(dblDist) ? -1 : dblDist), F(dblZVal), intSgtCnt.ToString(), "1" });
        }

        private List<string> BuildList(List lst)
        {
            List<string> lstRec;
            // Stored analysis results take precedence over lists rebuilt from the network.
            if (m_dicResult.TryGetValue(lst, out lstRec)) return lstRec;
            lstRec = new List<string>();
            switch (lst)
            {
                case List.Segment:
                    // ネットワークの区間（ClassifyNetwork の後は AcsPntID に連結成分の番号）
                    for (int e = 0; e < m_lstPiece.Count; e++)
                        lstRec.Add(SegmentRecord(e + 1, e, 0.0, 1.0, NodeID(m_lstPiece[e].m_intFrom), NodeID(m_lstPiece[e].m_intTo),
                            m_blnClassified ? m_lstPiece[e].m_intNetworkNo : 0, 0.0, 0.0, "", 1));
                    break;
                case List.NP:
                    // Lists only the original network nodes. The access-point nodes that Devide
                    // appends after m_intNetworkNodeCount are left out.
                    for (int n = 0; n < m_intNetworkNodeCount; n++)
                    {
                        PSNode pNode = m_lstNode[n];
                        // Without a shortest-path run, the generator group is empty, AcsPntFID is
                        // -1 and the distance is -1.
                        int intSource = m_arySource == null ? -1 : m_arySource[n];
                        lstRec.Add(PointRecord(NodeID(n), new double[] { pNode.m_dblX, pNode.m_dblY, pNode.m_dblZ }, 0,
                            intSource < 0 ? "" : GroupOf(intSource).ToString(), intSource, m_aryDist == null ? -1 : m_aryDist[n], NodeValue(n), pNode.m_lstPiece.Count));
                    }
                    break;
                case List.AP:
                case List.NAP:
                    for (int p = 0; p < m_lstPoint.Count; p++)
                    {
                        PSPoint pPoint = m_lstPoint[p];
                        // AP takes the accessible points; NAP takes the rest.
                        if (pPoint.m_blnAccess != (lst == List.AP)) continue;
                        double[] aryXYZ = new double[3];
                        // Accessible points are placed at their connection point on the link;
                        // other points stay at their own coordinates.
                        if (pPoint.m_blnAccess) PointOnLink(pPoint.m_intLink, pPoint.m_dblT, out aryXYZ[0], out aryXYZ[1], out aryXYZ[2]);
                        else aryXYZ = new double[] { pPoint.m_dblX, pPoint.m_dblY, pPoint.m_dblZ };
                        // AcsPntFID is the point's index in m_lstPoint. SgtCnt is the node's piece
                        // count, or 1 for an accessible point that has not yet been made a node.
                        lstRec.Add(PointRecord(pPoint.m_lngID.ToString(), aryXYZ, pPoint.m_blnAccess ? 1 : 2, pPoint.m_intNode < 0 ? "" : NodeID(pPoint.m_intNode),
                            p, pPoint.m_dblDist, pPoint.m_dblZValue, pPoint.m_intNode < 0 ? (pPoint.m_blnAccess ? 1 : 0) : m_lstNode[pPoint.m_intNode].m_lstPiece.Count));
                    }
                    break;
            }
            return lstRec;
        }

        #endregion

        #region "レコードの読み出し"

        public bool MoveFirst(List lst)
        {
            // The list is built once here, so later network changes do not reach this snapshot
            // until MoveFirst is called again.
            m_dicRecord[lst] = BuildList(lst);
            m_dicCursor[lst] = 0;
            return m_dicRecord[lst].Count > 0;
        }

        public bool MoveNext(List lst)
        {
            // Without a prior MoveFirst there is no cursor to advance.
            if (!m_dicCursor.ContainsKey(lst)) return false;
            m_dicCursor[lst]++;
            return !EOL(lst);
        }

        public bool EOL(List lst)
        {
            // Also true after InitNodeOutputFlg has dropped the snapshot, until MoveFirst rebuilds
            // it.
            return !m_dicRecord.ContainsKey(lst) || m_dicCursor[lst] >= m_dicRecord[lst].Count;
        }

        public string GetRecord(List lst)
        {
            return EOL(lst) ? null : m_dicRecord[lst][m_dicCursor[lst]];
        }

        /// <summary>ポイントレコードの出力フラグ（OutputFlg）を初期化する：各リストの点は一度ずつ出力される</summary>
        public bool InitNodeOutputFlg()
        {
            // Dropping the point-list snapshots means every point is listed again after the next
            // MoveFirst.
            foreach (List lst in new List[] { List.NP, List.AP, List.NAP, List.BP }) m_dicRecord.Remove(lst);
            return true;
        }

        #endregion

        #region "ファイル出力"

        public bool Output(Table tbl, Method mth, string strFilePath, int intDirection)
        {
            List<string> lstRow = new List<string>();
            string strHeader;
            switch (tbl)
            {
                case Table.B2B:
                case Table.B2NB:
                    strHeader = tbl == Table.B2B ? "FromFID,FromID,ToFID,ToID,Distance" : "BaseFID,BaseID,NonBaseFID,NonBaseID,Distance";
                    List<PSPoint> lstFrom = m_lstPoint.Where(p => p.m_blnBase).ToList();
                    // B2B pairs base points with each other; B2NB pairs base points with non-base
                    // points. The FIDs are positions in these two lists.
                    List<PSPoint> lstTo = m_lstPoint.Where(p => p.m_blnBase == (tbl == Table.B2B)).ToList();
                    for (int i = 0; i < lstFrom.Count; i++)
                    {
                        // One shortest-path run per origin. A non-accessible origin gives -1 to
                        // every target.
                        double[] aryDist = lstFrom[i].m_blnAccess ? DistanceFrom(lstFrom[i], intDirection) : null;
                        for (int j = 0; j < lstTo.Count; j++)
                        {
                            // Self-pairs are skipped only in B2B, where both lists are the same.
                            if (tbl == Table.B2B && i == j) continue;
                            double dblDist = aryDist == null ? double.PositiveInfinity : DistanceTo(lstFrom[i], aryDist, lstTo[j], intDirection);
                            lstRow.Add(string.Join(",", i, lstFrom[i].m_lngID, j, lstTo[j].m_lngID, F(double.IsInfinity(dblDist) ? -1 : dblDist)));
                        }
                    }
                    break;
                case Table.Segment:
                    strHeader = "SgtID,FromPntID,ToPntID,FromX,FromY,FromZ,ToX,ToY,ToZ,Length,Weight,GroupNo,Direction";
                    for (int e = 0; e < m_lstPiece.Count; e++)
                    {
                        PSPiece pPiece = m_lstPiece[e];
                        double[] aryF = PointOnPiece(e, 0.0), aryT = PointOnPiece(e, 1.0);
                        // Direction copies the link's m_blnDirection as 1 or 0.
                        lstRow.Add(string.Join(",", e + 1, NodeID(pPiece.m_intFrom), NodeID(pPiece.m_intTo), F(aryF[0]), F(aryF[1]), F(aryF[2]), F(aryT[0]), F(aryT[1]), F(aryT[2]),
                            F(PieceLength(e)), F(PieceWeight(e)), m_lstLink[pPiece.m_intLink].m_lngID, m_lstLink[pPiece.m_intLink].m_blnDirection ? 1 : 0));
                    }
                    break;
                case Table.Node:
                    strHeader = "PntID,X,Y,Z,PntType,SgtCnt";
                    // Unlike List.NP, this table includes the access-point nodes, which carry type
                    // 1.
                    for (int n = 0; n < m_lstNode.Count; n++)
                        lstRow.Add(string.Join(",", NodeID(n), F(m_lstNode[n].m_dblX), F(m_lstNode[n].m_dblY), F(m_lstNode[n].m_dblZ), m_lstNode[n].m_intType, m_lstNode[n].m_lstPiece.Count));
                    break;
                case Table.Link:
                    strHeader = "PntID,SgtID";
                    for (int n = 0; n < m_lstNode.Count; n++)
                        foreach (int e in m_lstNode[n].m_lstPiece) lstRow.Add(NodeID(n) + "," + (e + 1));
                    break;
                default:
                    // Observed, Expected, RGraphics and Cluster go to OutputResult.
                    return OutputResult(tbl, mth, strFilePath);
            }
            return WriteFile(strFilePath, strHeader, lstRow);
        }

        /// <summary>ヘッダ行と各行を書く</summary>
        private bool WriteFile(string strFilePath, string strHeader, IEnumerable<string> lstRow)
        {
            if (string.IsNullOrEmpty(strFilePath)) return false;
            // I/O and permission failures return false; any other exception propagates to the
            // caller.
            try
            {
                // Overwrites any existing file, writing UTF-8 without a byte-order mark.
                using (StreamWriter sw = new StreamWriter(strFilePath, false, new UTF8Encoding(false)))
                {
                    // A null header writes only the rows, as for the R script.
                    if (strHeader != null) sw.WriteLine(strHeader);
                    foreach (string strRow in lstRow) sw.WriteLine(strRow);
                }
                Log("Output " + strFilePath);
                return true;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }

        #endregion
    }
}
