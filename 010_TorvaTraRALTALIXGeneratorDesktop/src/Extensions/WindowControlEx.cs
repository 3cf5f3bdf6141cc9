/*
 * Adds a TextBox extension that trims leading and trailing whitespace from its Text in place.
 */
using System;
using System.Windows.Controls;

namespace TorvaTra.RALTALIX.Generator.Desktop.Extensions
{
    /// <summary>
    /// ウィンドウのコントロールの拡張クラス
    /// </summary>
    public static class WindowControlEx
    {
        /// <summary>
        /// TextBoxのTextプロパティの前後の空白を除去する。
        /// </summary>
        public static void Optimize(this TextBox textbox)
        {
            // A null box or empty text is left as it is, so no assignment to Text happens.
            if (textbox == null || String.IsNullOrEmpty(textbox.Text))
            {
                return;
            }

            textbox.Text = textbox.Text.Trim();
        }
    }
}
