/*
 * Hashes a few machine properties into a 20-character identifier, and reads or deletes the licence
 * key stored as the "Key" value under a fixed subkey of the current user's registry. The check
 * itself accepts nothing: CheckLicenseKey returns 1 for any input and leaves strFrom and strTo as
 * they were, so no key read here is ever reported valid.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace SNAPLib
{
    /// <summary>
    /// The licence calls. There is no key scheme to check against here, so every key is refused.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "ライセンス"

        private const string LICENSE_SUBKEY = @"SOFTWARE\LORDATOR\APS";

        /// <summary>このマシンの識別子（20文字）</summary>
        public string GetPCID()
        {
            // Machine name, platform and processor count are joined by '|', so the identifier
            // changes if any of the three changes.
            string strMachine = Environment.MachineName + "|" + Environment.OSVersion.Platform + "|" + Environment.ProcessorCount;
            using (SHA256 sha = SHA256.Create())
            {
                byte[] aryHash = sha.ComputeHash(Encoding.UTF8.GetBytes(strMachine));
                // BitConverter gives upper-case hex pairs joined by '-'. With the dashes removed,
                // the 32-byte hash is 64 characters, and the first 20 (10 bytes) are kept.
                return BitConverter.ToString(aryHash).Replace("-", "").Substring(0, 20);
            }
        }

        /// <summary>登録されたライセンスキー（なければ空文字）</summary>
        public string GetLicenseKey()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LICENSE_SUBKEY))
            {
                // OpenSubKey gives null when the subkey does not exist, and then the key reads as
                // an empty string.
                object objKey = key == null ? null : key.GetValue("Key");
                return objKey == null ? "" : objKey.ToString();
            }
        }

        /// <summary>0 のとき有効。照合する鍵の方式がないため，どのキーも拒否する（1）</summary>
        public int CheckLicenseKey(string strPCID, string strLicenseKey, ref string strFrom, ref string strTo) { return 1; }

        /// <summary>登録されたライセンスキーを削除する（0:正常）</summary>
        public int DeleteLicenseKey()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LICENSE_SUBKEY, true))
            {
                // The value is deleted only when it is present. The method returns 0 whether or
                // not anything was removed.
                if (key != null && key.GetValue("Key") != null) key.DeleteValue("Key");
            }
            return 0;
        }

        #endregion
    }
}
