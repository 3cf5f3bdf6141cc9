/*
 * Shows an indeterminate progress bar while it runs a given action on a background thread, then
 * reports the outcome in its text and in public flags that the owner reads after ShowDialog
 * returns. The work starts from the Loaded event, so the owner must set the description texts
 * before showing the window. On success or failure the window stays open with OK enabled; on
 * cancellation it marks itself completed and closes by itself.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TorvaTra.RALTALIX.Generator.Desktop
{
    /// <summary>
    /// ProgressWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ProgressWindow : Window
    {
        /// <summary> バックグラウンド処理 </summary>
        public System.ComponentModel.DoWorkEventHandler BackgroundEventHandler;

        /// <summary> 処理済み </summary>
        public bool IsCompleted = false;

        /// <summary> 処理失敗 </summary>
        public bool IsFailed = false;

        /// <summary> 処理キャンセル </summary>
        public bool IsCanceled = false;

        /// <summary> 処理開始時メッセージ </summary>
        public string InitializeDescriptionText { get; set; }

        /// <summary> 処理正常終了時メッセージ </summary>
        public string SuccessDescriptionText { get; set; }

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="action">バックグラウンド処理</param>
        /// <param name="token">キャンセル用</param>
        public ProgressWindow(Action action, CancellationToken token)
        {
            InitializeComponent();
            // The code after the await resumes on the UI thread, so controls can be updated
            // directly once the work ends.
            Loaded += async (sender, e) =>
            {
                DescriptionProgress.Text = InitializeDescriptionText;
                this.RefreshStartedControl();

                try
                {
                    // The token only stops a task that has not started yet; once it is running,
                    // the action has to watch for cancellation itself.
                    await Task.Run(() => action(), token);

                    DescriptionProgress.Text = SuccessDescriptionText;
                }
                catch (OperationCanceledException canceledException)
                {
                    this.WriteErrorDescription(canceledException.Message);
                    // IsCompleted is set before Close so that an owner's Closing handler that
                    // waits for completion lets this close go through.
                    this.IsCompleted = true;
                    this.IsCanceled = true;
                    this.Close();
                    return;
                }
                catch (Exception exception)
                {
                    var msg = exception.Message;
                    if (exception.InnerException != null)
                    {
                        // For example, outer message A with inner message B is shown as A and B on
                        // two lines; deeper inner exceptions are not shown.
                        msg += "\r\n" + exception.InnerException.Message;
                    }
                    this.WriteErrorDescription(msg);
                    // A failure leaves the window open with the error in red until the user
                    // presses OK.
                    this.IsFailed = true;
                }
                this.RefreshCompletedControl();
                // Set only after OK is enabled, marking the point from which closing is allowed.
                this.IsCompleted = true;
                return;
            };
        }

        private void RefreshCompletedControl()
        {
            this.BtnOK.IsEnabled = true;
            this.MarqueeProgressBar.IsIndeterminate = false;
        }

        private void RefreshStartedControl()
        {
            this.BtnOK.IsEnabled = false;
            this.MarqueeProgressBar.IsIndeterminate = true;
        }

        /// <summary>
        /// エラー時の表示を設定
        /// </summary>
        /// <param name="msg"></param>
        internal void WriteErrorDescription(string msg)
        {
            // The red brush stays for the life of the window, since nothing here resets it.
            DescriptionProgress.Foreground = new SolidColorBrush(Colors.Red);
            DescriptionProgress.Text = msg;
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
