namespace SNAPLib
{
    /// <summary>
    /// The licence calls.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "ライセンス"

        public string GetPCID() { return ""; }
        public string GetLicenseKey() { return ""; }
        public int CheckLicenseKey(string strPCID, string strLicenseKey, ref string strFrom, ref string strTo) { return -1; }
        public int DeleteLicenseKey() { return -1; }

        #endregion
    }
}
