namespace TorvaTra.RALTALIX.Generator.Core
{
    /// <summary>
    /// Carries the current status and the text to display for progress messages.
    /// </summary>
    public class ProgressEventArgs
    {
        /// <summary>
        /// 現在のステータス
        /// </summary>
        public ProgressStatus Status { get; set; }

        /// <summary>
        /// 表示するメッセージ
        /// </summary>
        public string Message { get; set; }
    }
}
