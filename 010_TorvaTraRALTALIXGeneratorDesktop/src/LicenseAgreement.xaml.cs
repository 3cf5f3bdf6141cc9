/*
 * Page that shows the license terms, loaded as RTF into its rich text box when it is built; the
 * owning window attaches its own handlers to the next and cancel buttons.
 */
using TorvaTra.RALTALIX.Generator.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TorvaTra.RALTALIX.Generator.Desktop
{
    /// <summary>
    /// LicenseAgreement.xaml の相互作用ロジック
    /// </summary>
    public partial class LicenseAgreement : Page
    {
        /// <summary>
        /// Keeps the configuration it was given; the parameterless constructor passes null.
        /// </summary>
        private GeneratorConfig _config;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LicenseAgreement() : this(null)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="config">アプリケーション設定</param>
        public LicenseAgreement(GeneratorConfig config)
        {
            // This must run first so the TextLicenseAgreement document exists before it is filled.
            InitializeComponent();
            this._config = config;
            this.SetLicenseAgreement();
        }

        /// <summary>
        /// ライセンス規約を設定する。
        /// </summary>
        private void SetLicenseAgreement()
        {
            TextRange range;
            // The range spans the whole document, so loading replaces its content instead of
            // appending to it.
            range = new TextRange(TextLicenseAgreement.Document.ContentStart, TextLicenseAgreement.Document.ContentEnd);
            // The using block disposes the resource stream right after loading.
            using (var stream = AssemblyMng.GetLicenceAgreementStream())
            {
                range.Load(stream, DataFormats.Rtf);
            }
            // Line height is set after loading because the loaded RTF creates new blocks, which
            // would not carry an earlier setting.
            foreach (Block block in TextLicenseAgreement.Document.Blocks)
            {
                block.LineHeight = 16;
            }
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
