/*
 * Loads an XML settings file once, when the object is constructed, and answers XPath queries
 * against that loaded document with the text of the first matching element.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TorvaTra.RALTALIXReportLib
{
    /// <summary>
    /// 設定ファイル取得クラス
    /// </summary>
    internal class SettingXml
    {
        #region フィールド

        /// <summary>
        /// XDocumentオブジェクト
        /// </summary>
        private XDocument _xdoc;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// 設定ファイルを読み込む
        /// </summary>
        /// <param name="path">設定ファイルのパス</param>
        internal SettingXml(string path)
        {
            // A missing or malformed file fails here in the constructor, not later in GetValue.
            this._xdoc = XDocument.Load(path);

        }

        #endregion
        #region インスタンスメソッド

        /// <summary>
        /// XPathで指定した要素の値を取得
        /// </summary>
        /// <param name="xpath">XPath</param>
        /// <returns>値</returns>
        internal string GetValue(string xpath)
        {
            string rtVal = null;

            var elems = _xdoc.XPathSelectElements(xpath).Select(item => item);

            //2個以上(配置が複数場所に存在する場合)は先頭要素を取る
            foreach (var elem in elems)
            {
                // Value joins all descendant text of the first match; when nothing matches, the
                // loop never runs and null is returned.
                rtVal = elem.Value;
                break;
            }

            return rtVal;
        }
        #endregion
    }
}
