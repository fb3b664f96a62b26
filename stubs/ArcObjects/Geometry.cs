// Stand-in for ArcObjects' ESRI.ArcGIS.Geometry: points, polylines (paths of points), segments and envelopes
// as the SNAP add-in calls them.
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryNull = 0,
        esriGeometryPoint = 1,
        esriGeometryMultipoint = 2,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4
    }

    public interface IGeometry { }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
    }

    public interface IPolyline : IGeometry
    {
        IPoint FromPoint { set; }
        IPoint ToPoint { set; }
    }

    public interface ISegmentCollection
    {
        int SegmentCount { get; }
        ISegment get_Segment(int index);
    }

    public interface ISegment
    {
        double Length { get; }
        IPoint FromPoint { get; }
        IPoint ToPoint { get; }
    }

    public interface IEnvelope
    {
        double XMin { get; }
        double XMax { get; }
        double YMin { get; }
        double YMax { get; }
        double ZMin { get; }
        double ZMax { get; }
    }

    public interface IZAware
    {
        bool ZAware { get; set; }
    }

    public class PointClass : IPoint, IZAware
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; } = double.NaN;
        public bool ZAware { get; set; }

        internal PointClass Copy()
        {
            return new PointClass { X = X, Y = Y, Z = Z, ZAware = ZAware };
        }
    }

    /// <summary>A polyline of one or more paths; its segments run between consecutive points of each path.</summary>
    public class PolylineClass : IPolyline, ISegmentCollection, IZAware
    {
        internal readonly List<List<PointClass>> m_paths = new List<List<PointClass>>();

        public bool ZAware { get; set; }

        public IPoint FromPoint
        {
            set
            {
                PointClass pPoint = ((PointClass)value).Copy();
                if (m_paths.Count == 0) m_paths.Add(new List<PointClass> { pPoint, pPoint.Copy() });
                else m_paths[0][0] = pPoint;
            }
        }

        public IPoint ToPoint
        {
            set
            {
                PointClass pPoint = ((PointClass)value).Copy();
                if (m_paths.Count == 0) m_paths.Add(new List<PointClass> { pPoint.Copy(), pPoint });
                else m_paths[m_paths.Count - 1][m_paths[m_paths.Count - 1].Count - 1] = pPoint;
            }
        }

        public int SegmentCount
        {
            get
            {
                int intCount = 0;
                foreach (List<PointClass> path in m_paths) intCount += Math.Max(0, path.Count - 1);
                return intCount;
            }
        }

        /// <summary>
        /// Each call builds a new segment over copies of the two points, so changing the segment
        /// leaves the polyline as it was; in ArcObjects the segment returned belongs to the
        /// polyline itself.
        /// </summary>
        public ISegment get_Segment(int index)
        {
            foreach (List<PointClass> path in m_paths)
            {
                if (index < path.Count - 1) return new LineSegment(path[index].Copy(), path[index + 1].Copy());
                index -= Math.Max(0, path.Count - 1);
            }
            throw new ArgumentOutOfRangeException("index");
        }

        internal PolylineClass Copy()
        {
            PolylineClass pCopy = new PolylineClass { ZAware = ZAware };
            foreach (List<PointClass> path in m_paths) pCopy.m_paths.Add(path.ConvertAll(p => p.Copy()));
            return pCopy;
        }
    }

    internal sealed class LineSegment : ISegment
    {
        public IPoint FromPoint { get; private set; }
        public IPoint ToPoint { get; private set; }

        internal LineSegment(IPoint pFrom, IPoint pTo)
        {
            FromPoint = pFrom;
            ToPoint = pTo;
        }

        /// <summary>2D length, as ArcObjects measures a segment.</summary>
        public double Length
        {
            get { return Math.Sqrt(Math.Pow(ToPoint.X - FromPoint.X, 2) + Math.Pow(ToPoint.Y - FromPoint.Y, 2)); }
        }
    }

    internal sealed class Envelope : IEnvelope
    {
        public double XMin { get; private set; } = double.NaN;
        public double XMax { get; private set; } = double.NaN;
        public double YMin { get; private set; } = double.NaN;
        public double YMax { get; private set; } = double.NaN;
        public double ZMin { get; private set; } = double.NaN;
        public double ZMax { get; private set; } = double.NaN;

        /// <summary>Grows the envelope to take in a point; Z only when blnHasZ.</summary>
        internal void Add(IPoint pPoint, bool blnHasZ)
        {
            XMin = double.IsNaN(XMin) ? pPoint.X : Math.Min(XMin, pPoint.X);
            XMax = double.IsNaN(XMax) ? pPoint.X : Math.Max(XMax, pPoint.X);
            YMin = double.IsNaN(YMin) ? pPoint.Y : Math.Min(YMin, pPoint.Y);
            YMax = double.IsNaN(YMax) ? pPoint.Y : Math.Max(YMax, pPoint.Y);
            if (!blnHasZ || double.IsNaN(pPoint.Z)) return;
            ZMin = double.IsNaN(ZMin) ? pPoint.Z : Math.Min(ZMin, pPoint.Z);
            ZMax = double.IsNaN(ZMax) ? pPoint.Z : Math.Max(ZMax, pPoint.Z);
        }
    }

    internal static class GeometryCopy
    {
        internal static IGeometry Copy(IGeometry pGeometry)
        {
            if (pGeometry is PointClass) return ((PointClass)pGeometry).Copy();
            if (pGeometry is PolylineClass) return ((PolylineClass)pGeometry).Copy();
            return pGeometry;
        }

        /// <summary>Every point of a point or polyline.</summary>
        internal static IEnumerable<PointClass> Points(IGeometry pGeometry)
        {
            if (pGeometry is PointClass) yield return (PointClass)pGeometry;
            PolylineClass pLine = pGeometry as PolylineClass;
            if (pLine == null) yield break;
            foreach (List<PointClass> path in pLine.m_paths)
                foreach (PointClass pPoint in path) yield return pPoint;
        }
    }
}
