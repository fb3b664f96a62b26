// Stand-in for ArcObjects' ESRI.ArcGIS.CartoUI: the table histogram the SNAP add-in classifies from.
// It reads a numeric field of a feature class through a feature cursor.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.CartoUI
{
    public interface IHistogram
    {
        void GetHistogram(out object values, out object frequencies);
    }

    /// <summary>Distinct values (double[], ascending) of the field and how often each occurs (int[]).</summary>
    public class TableHistogramClass : ITableHistogram, IHistogram
    {
        private string m_strField;
        private ITable m_table;

        public string Field { set { m_strField = value; } }
        public ITable Table { set { m_table = value; } }

        public void GetHistogram(out object values, out object frequencies)
        {
            SortedDictionary<double, int> counts = new SortedDictionary<double, int>();
            IFeatureClass pFeatureClass = (IFeatureClass)m_table;
            int intField = pFeatureClass.FindField(m_strField);
            IFeatureCursor pCursor = pFeatureClass.Search(null, false);
            for (IFeature pFeature = pCursor.NextFeature(); pFeature != null; pFeature = pCursor.NextFeature())
            {
                object value = pFeature.get_Value(intField);
                if (value == null || value is string) continue;
                double dblValue = Convert.ToDouble(value);
                int intCount;
                counts.TryGetValue(dblValue, out intCount);
                counts[dblValue] = intCount + 1;
            }
            values = counts.Keys.ToArray();
            frequencies = counts.Values.ToArray();
        }
    }
}
