namespace TorvaTra.RALTALIXReportLib.Convert
{
    /// <summary>
    /// Class WindowsServiceSettings
    /// </summary>
    public static class WindowsServiceSettings
    {
        /// <summary>
        /// Converts the service failure.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertServiceFailure(string value)
        {
            // Input is trimmed before lookup so " 1 " still maps; null stays null through the ?.
            // operator.
            return Common.GetMappingDataValue(value?.Trim(), new (string, string)[]
            {
                ("0", "何もしない"),
                ("1", "サービスを再起動する"),
                ("2", "プログラムを実行する"),
                ("3", "コンピューターを再起動する"),
            });
        }

        /// <summary>
        /// Converts the reset fail count artar days.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertResetFailCountArterDays(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // The value is taken as seconds and shown in days, followed by a fixed suffix.
            return Common.ConvertSecToDay(value.Trim()) + " 日後に行う";
        }

        /// <summary>
        /// Converts the service restart.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertServiceRestart(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Unlike ConvertReboot, the value is not trimmed before conversion.
            return Common.ConvertMsToMin(value) + " 分後に行う";
        }

        /// <summary>
        /// Converts the type of the startup.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertStartupType(string value)
        {
            // 20 and 21 are distinct codes here so delayed automatic start gets its own label.
            return Common.GetMappingDataValue(value?.Trim(), new (string, string)[]
            {
                ("20", "自動"),
                ("21", "自動 (遅延開始)"),
                ("3", "手動"),
                ("4", "無効"),
            });
        }

        /// <summary>
        /// Converts the reboot.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertReboot(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // The value is taken as milliseconds and shown in minutes with the 分 unit.
            return Common.ConvertMsToMin(value.Trim()) + " 分";
        }
    }
}
