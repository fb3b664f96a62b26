/*
 * Static helpers shared by the dialogs: they split and check an output path, delete or copy every
 * file that shares a base name, and parse a text box into a number. Each check reports its own
 * problem in a message box and returns false, so callers only test the result and stop.
 * GetDirAndFileName returns the directory with its trailing separator, which CopyFile relies on
 * when it cuts the extension out of the paths it finds.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;


// 全般
namespace SNAP_ArcMap
{
    /// <summary>
    /// Holds only static members; the private constructor keeps it from being instantiated.
    /// </summary>
    internal class cmmnFunction
    {
        // このままデフォルトコンストラクタ
        private cmmnFunction()
        {
        }

        public static void SwapDouble(ref double dblA, ref double dblB)
        {
            double dblTemp = dblA;
            dblA = dblB;
            dblB = dblTemp;
        }

        // 出力に関わるパス文字列チェック
        public static bool GetDirAndFileName(string strPath,
                                                ref string strDir, ref string strFileName,
                                                bool blnCheckSameFileName)
        {
            // ディレクトリ名とファイル名を取得
            int intPos = strPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            // The directory keeps its trailing separator, so C:\data\out.csv gives C:\data\; with
            // no separator at all intPos is -1, the directory becomes empty and the existence
            // check below rejects it.
            strDir = strPath.Substring(0, intPos + 1);
            // Writing straight into the root of drive C is refused, and ToUpper makes c:\ match as
            // well.
            if (strDir.ToUpper() == "C:\\")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_119, "Error",
                                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }

            // ディレクトリの存在チェック
            if (System.IO.Directory.Exists(strDir) == false)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_120, "Error",
                                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }

            // The name is everything after the last separator, so a path ending in a separator
            // leaves it empty.
            strFileName = strPath.Substring(intPos + 1, strPath.Length - intPos - 1);
            if (strFileName == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_121, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
            // The extension is cut at the last dot, so out.csv becomes out and a.b.txt becomes
            // a.b; a dot at index 0 is kept, so a name such as .log stays whole.
            intPos = strFileName.LastIndexOf(".");
            if (intPos > 0)
            {
                strFileName = strFileName.Substring(0, intPos);
            }

            // 同名ファイルが存在チェック
            if (blnCheckSameFileName)
            {
                string[] aryFileName;
                // The pattern matches the base name with any extension, so an existing out.shp or
                // out.txt both trigger the overwrite prompt for out.
                aryFileName = System.IO.Directory.GetFiles(strDir, strFileName + ".*");
                if (aryFileName.Length > 0)
                {
                    DialogResult result;

                    // Japanese UI cultures get the Japanese prompt and every other culture gets
                    // the English one.
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja") ||
                        System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja-JP"))
                    {
                        result = MessageBox.Show("同名ファイル「" + strFileName + "」が存在します。上書きしてよろしいですか？", "確認",
                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else
                    {
                        result = MessageBox.Show(strFileName + " is existing. Do you overwrite it?", "Error",
                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    if (result == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every file in strDir named strFileName plus a dot and any extension, such as
        /// out.shp, out.dbf and out.shx for out; a name with no match deletes nothing.
        /// </summary>
        public static void DeleteSameFile(string strDir, string strFileName)
        {
            string[] aryFileName;

            aryFileName = System.IO.Directory.GetFiles(strDir, strFileName + ".*");

            foreach (string strDelFilePath in aryFileName)
            {
                System.IO.File.Delete(strDelFilePath);
            }
        }

        public static void CopyFile(string strDir, string strFileName1, string strFileName2)
        {
            string[] aryFileName;
            string strExt;

            aryFileName = System.IO.Directory.GetFiles(strDir, strFileName1 + ".*");
            foreach (string strFilePath in aryFileName)
            {
                // The extension is whatever follows the directory and old base name, so strDir
                // must end with a separator: with D:\o\ and a, D:\o\a.shp yields .shp and is
                // copied to D:\o\b.shp. The two-argument File.Copy does not overwrite, so an
                // existing target throws.
                strExt = strFilePath.Substring(strDir.Length + strFileName1.Length);
                System.IO.File.Copy(strFilePath, strDir + strFileName2 + strExt);
            }
        }

        // テキストボックスフォーカス時のカーソル位置設定処理
        public static void FocusTextBox(System.Windows.Forms.TextBox txtBox)
        {
            // Focus comes first, then the whole text is selected so the user can type over the
            // rejected value at once.
            txtBox.Focus();
            txtBox.SelectionStart = 0;
            txtBox.SelectionLength = txtBox.Text.Length;
        }

        // テキストボックスの数のチェック
        public static bool CheckTextBoxOfNumber(ref double dblNumber, System.Windows.Forms.TextBox txtBox, bool blnPlus)
        {
            // Parsing uses the current culture after trimming; any parse failure, empty text
            // included, lands in the catch, and dblNumber then keeps the caller's value.
            string strTemp = txtBox.Text.Trim();
            try
            {
                dblNumber = double.Parse(strTemp);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_122, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // テキストボックスフォーカス時のカーソル位置設定処理
                FocusTextBox(txtBox);

                return false;
            }

            // With blnPlus set, zero and negatives are rejected, so 0 fails and 0.5 passes; with
            // it cleared, any parsed value is accepted, negatives included.
            if (blnPlus == true && dblNumber <= 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_123, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // テキストボックスフォーカス時のカーソル位置設定処理
                FocusTextBox(txtBox);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Same flow as the double overload but with int.Parse, so text such as 1.5, or a value
        /// beyond the int range, fails parsing and shows its own message.
        /// </summary>
        public static bool CheckTextBoxOfNumber(ref int intNumber, System.Windows.Forms.TextBox txtBox, bool blnPlus)
        {
            string strTemp = txtBox.Text.Trim();
            try
            {
                intNumber = int.Parse(strTemp);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_124, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // テキストボックスフォーカス時のカーソル位置設定処理
                FocusTextBox(txtBox);

                return false;
            }

            if (blnPlus == true && intNumber <= 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_125, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // テキストボックスフォーカス時のカーソル位置設定処理
                FocusTextBox(txtBox);

                return false;
            }

            return true;
        }

    }
}
