/*
 * Holds a time limit in milliseconds and an untyped Data object for subclasses. Each subclass
 * implements Exec, which takes an ExecData and reports success or failure.
 */
using TorvaTra.RALTALIX.CollectSequence;

namespace TorvaTra.RALTALIX.Config
{
    abstract class ConfigBase
    {
        /// <summary>処理実行間隔上限 [ms]</summary>
        internal int Timeout { get; set; }
        internal object Data { get; set; }
        protected ConfigBase(int timeout) { Timeout = timeout; }
        /// <summary>
        /// 設定情報実行
        /// </summary>
        /// <param name="data">ExecData</param>
        /// <returns>true：成功、false：失敗</returns>
        internal abstract bool Exec(ExecData data);
    }
}
