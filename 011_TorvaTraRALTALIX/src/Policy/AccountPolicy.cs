/*
 * Collects the local account and lockout policy by building on SecEdit, passing its base
 * constructor "SECURITYPOLICY" and "System Access". The public constructors chain to the
 * two-argument one: the parameterless one passes mergedpolicy false, and both pass a timeout of
 * -1. That constructor calls Exec and then copies nine named entries of the inherited Data into
 * string properties. The values stay as the strings found in Data, with no conversion to numbers
 * or flags.
 */
using TorvaTra.RALTALIX.System32;
using System.Collections.Generic;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.Policy
{
    /// <summary>
    /// アカウントポリシー設定クラス
    /// </summary>
    public class AccountPolicy : SecEdit
    {
        /// <summary>
        /// パスワードの最短使用期間
        /// </summary>
        public string MinimumPasswordAge { get; set; }
        /// <summary>
        /// パスワードの最長使用期間
        /// </summary>
        public string MaximumPasswordAge { get; set; }
        /// <summary>
        /// 最小パスワード長
        /// </summary>
        public string MinimumPasswordLength { get; set; }
        /// <summary>
        /// パスワードは複雑さの要件を満たす必要がある
        /// </summary>
        public string PasswordComplexity { get; set; }
        /// <summary>
        /// パスワードの履歴を記録する
        /// </summary>
        public string PasswordHistorySize { get; set; }
        /// <summary>
        /// 暗号化を元に戻せる状態でパスワードを保存する
        /// </summary>
        public string ClearTextPassword { get; set; }
        /// <summary>
        /// アカウントのロックアウトのしきい値
        /// </summary>
        public string LockoutBadCount { get; set; }
        /// <summary>
        /// ロックアウトカウンターをリセットする
        /// </summary>
        public string ResetLockoutCount { get; set; }
        /// <summary>
        /// ロックアウト期間
        /// </summary>
        public string LockoutDuration { get; set; }

        /// <summary>
        /// アカウントポリシーを取得する
        /// </summary>
        public AccountPolicy()
          : this(false, -1) { }

        /// <summary>
        /// ドメインの場合、マージポリシー情報は取得する
        /// </summary>
        /// <param name="mergedpolicy">マージしたポリシー情報取得ON/OFF</param>
        public AccountPolicy(bool mergedpolicy)
          : this(mergedpolicy, -1) { }
        /// <summary>
        /// ドメインの場合、マージポリシー情報を取得する
        /// </summary>
        /// <param name="mergedpolicy">マージしたポリシー情報取得ON/OFF</param>
        /// <param name="timeout">タイムアウト［ミリ秒］</param>
        public AccountPolicy(bool mergedpolicy, int timeout)
          : base("SECURITYPOLICY", "System Access", mergedpolicy, timeout)
        {
            // SecEdit領域情報を取得して、再度セットする
            Exec();

            // These reads must stay after Exec(), because they copy from Data as it stands when
            // they run. A name absent from Data yields null through the fallback argument.
            MinimumPasswordAge = Data.GetValueOrDefault("MinimumPasswordAge", null);
            MaximumPasswordAge = Data.GetValueOrDefault("MaximumPasswordAge", null);
            MinimumPasswordLength = Data.GetValueOrDefault("MinimumPasswordLength", null);
            PasswordComplexity = Data.GetValueOrDefault("PasswordComplexity", null);
            PasswordHistorySize = Data.GetValueOrDefault("PasswordHistorySize", null);
            ClearTextPassword = Data.GetValueOrDefault("ClearTextPassword", null);
            LockoutBadCount = Data.GetValueOrDefault("LockoutBadCount", null);
            ResetLockoutCount = Data.GetValueOrDefault("ResetLockoutCount", null);
            // All nine properties have public setters, so callers can replace the values copied
            // here after construction.
            LockoutDuration = Data.GetValueOrDefault("LockoutDuration", null);
        }
    }
}
