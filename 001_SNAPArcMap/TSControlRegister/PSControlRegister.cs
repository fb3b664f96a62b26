using System;
using System.Globalization;
using Microsoft.Win32;

namespace TSControlRegister
{
    /// <summary>
    /// LORDATOR settings in the registry (HKCU\SOFTWARE\LORDATOR\Setting)
    /// </summary>
    public class PSControlRegister
    {
        private const string m_strSubKey = @"SOFTWARE\LORDATOR\Setting";

        private RegistryKey m_pKey;
        private string m_strDefaultPath;

        /// <summary>
        /// Open the registry key (created when missing)
        /// </summary>
        public void OpenSubKey()
        {
            // CreateSubKey opens the key writable and creates it when absent, so the Set methods
            // work right after this.
            m_pKey = Registry.CurrentUser.CreateSubKey(m_strSubKey);
        }

        /// <summary>
        /// Close the registry key
        /// </summary>
        public void CloseSubKey()
        {
            if (m_pKey != null) m_pKey.Close();
            // Nulled so later Get calls return their defaults and Set calls do nothing.
            m_pKey = null;
        }

        /// <summary>
        /// Default output folder (the user's home folder while unset)
        /// </summary>
        public string GetDefaultKey()
        {
            return GetValue("DefaultPath", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
        }

        /// <summary>
        /// Stage a new default output folder (written by SetDefaultKey)
        /// </summary>
        public void SetDefaultPath(string strPath)
        {
            // Held in memory only; nothing is written until SetDefaultKey runs with the key open.
            m_strDefaultPath = strPath;
        }

        /// <summary>
        /// Write the staged default output folder
        /// </summary>
        public void SetDefaultKey()
        {
            if (m_pKey != null && m_strDefaultPath != null) m_pKey.SetValue("DefaultPath", m_strDefaultPath);
        }

        /// <summary>
        /// Tolerance for sharing vertices (0 while unset)
        /// </summary>
        public double GetVertexTolerance()
        {
            return Convert.ToDouble(GetValue("VertexTolerance", "0"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Write the tolerance for sharing vertices
        /// </summary>
        public void SetVertexTolerance(double dblVertexTolerance)
        {
            // "R" with the invariant culture round-trips exactly and always uses a dot, e.g. 0.25
            // is stored as "0.25" on any locale.
            if (m_pKey != null) m_pKey.SetValue("VertexTolerance", dblVertexTolerance.ToString("R", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Folder of the R scripts ("" while unset)
        /// </summary>
        public string GetRScriptsKey()
        {
            return GetValue("RScriptsPath", "");
        }

        private string GetValue(string strName, string strDefault)
        {
            object objValue = (m_pKey == null) ? null : m_pKey.GetValue(strName);
            // A closed key or a missing value gives the default; any stored type comes back as its
            // ToString text.
            return (objValue == null) ? strDefault : objValue.ToString();
        }
    }
}
