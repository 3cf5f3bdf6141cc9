/*
 * Collects the configuration of one Windows service, found by its exact service name, from three
 * sources in a fixed order. The Win32_Service WMI class supplies the logon account and desktop
 * interaction. The service's key under HKLM supplies the image path, start type, failure actions
 * and display text. The output of sc.exe qfailure supplies the reset period and the restart and
 * reboot delays. All values are kept as strings, and most flags are normalised to "0" or "1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.Util;

namespace TorvaTra.RALTALIX.SystemInfo
{
    [Obfuscation(ApplyToMembers = false)]
    // ReSharper disable once InconsistentNaming
    public class ServiceData
    {
        public string Name { get; set; }
        private const string PathServices = @"SYSTEM\CurrentControlSet\Services\{0}";
        private const string Query = "SELECT * FROM Win32_Service WHERE Name = '{0}'";
        private const string ScExePath = @"sc.exe";
        private const string ScArgForm = @"qfailure {0}";
        /// <summary>
        /// Used as the sc.exe timeout when the caller gives none; it is passed unchanged to
        /// ProcessUtil.Execute.
        /// </summary>
        private const int DefaultTimeout = 600000;
        private readonly int _timeout;

        public string Description { get; set; }
        public string DisplayName { get; set; }

        public string ImagePath { get; set; }
        public string StartupType { get; set; }
        public string LocalSystemAccount { get; set; }
        public string DesktopInteract { get; set; }
        public string Account { get; set; }
        public string AccountName { get; set; }

        public string FirstFailure { get; set; }
        public string SecondFailure { get; set; }
        public string SubsequentFailure { get; set; }
        public string ResetFailCountArterDays { get; set; }
        public string Restart { get; set; }
        public string FlrAtnOnNoCrhFlr { get; set; }
        public string PgmName { get; set; }
        public string CmdPrm { get; set; }
        public string CmdErrOp { get; set; }
        public string Reboot { get; set; }
        public string RbtMsgEnabled { get; set; }
        public string RebootMessage { get; set; }
        public string FailureCommand { get; set; }

        public string ScQfailureText { get; set; }

        public bool Exists { get; set; }

        public ServiceData(string name) : this(name, DefaultTimeout)
        {
        }
        
        /// <summary>
        /// If no installed service has exactly this ServiceName (the comparison is case-sensitive),
        /// Exists becomes false and the constructor returns before Name, the timeout or any other
        /// property is set. Otherwise the three Set calls must keep this order, because
        /// SetSCCmdString uses the RebootMessage and FailureCommand values that SetRegProperties
        /// reads.
        /// </summary>
        public ServiceData(string name, int scTimeout)
        {
            Exists = true;
            var lstServiceController = ServiceController.GetServices();
            var sc = lstServiceController.FirstOrDefault(o => o.ServiceName == name);
            if (sc == null)
            {
                Exists = false;
                return;
            }
            this.Name = name;
            _timeout = scTimeout;
            SetWin32ServiceProperties();
            SetRegProperties();
            SetSCCmdString();
        }

        public static RegDataDictionary GetServiceData(string name)
        {
            return GetServiceData(name, DefaultTimeout);
        }

        /// <summary>
        /// A missing service still yields a converted object whose Exists is false, and an sc.exe
        /// timeout propagates out of this call.
        /// </summary>
        public static RegDataDictionary GetServiceData(string name, int scTimeout)
        {
            var serviceData = new ServiceData(name, scTimeout);
            return RegDataDictionary.ConvertFrom(serviceData);
        }

        /// <summary>
        /// Only the low two bits of the byte are used: 0 gives 0, 1 gives 1, 2 gives 3 and 3 gives
        /// 2. For example, 0x06 has low bits 2 and yields 3.
        /// </summary>
        private static int GetFailureActionData(byte failureAction)
        {
            return (failureAction & 0x03) ^ ((failureAction & 0x02) >> 1);
        }

        private void SetRegProperties()
        {
            var keyName = string.Format(PathServices, Name);
            var dic = RegCommon.GetHKLMKeyValue(keyName);
            if (dic == null || dic.Count == 0) { return; }
            ImagePath = dic.GetValueOrDefault(@"ImagePath");
            FirstFailure = "0";
            SecondFailure = "0";
            SubsequentFailure = "0";
            string failureActionsStr = dic.GetValueOrDefault(@"FailureActions");
            // Bytes at offsets 20, 28 and 36 are read only when the array is long enough, and each
            // failure value otherwise keeps its default of "0". For example, a 24-byte value sets
            // only FirstFailure.
            byte[] failureActionsByte = CollectCommon.ConvertStringToBit(failureActionsStr);
            if (failureActionsByte.Length > 20)
            {
                FirstFailure = GetFailureActionData(failureActionsByte[20]).ToString();
            }
            if (failureActionsByte.Length > 28)
            {
                SecondFailure = GetFailureActionData(failureActionsByte[28]).ToString();
            }
            if (failureActionsByte.Length > 36)
            {
                SubsequentFailure = GetFailureActionData(failureActionsByte[36]).ToString();
            }
            var start = dic.GetValueOrDefault(@"Start");
            var delayedAutostart = dic.GetValueOrDefault(@"DelayedAutostart");
            StartupType = start;
            if (string.IsNullOrEmpty(delayedAutostart)) { delayedAutostart = "0"; }
            // The DelayedAutostart flag is appended only when Start is "2". So "2" with a flag of
            // 1 becomes "21", and "2" with no flag becomes "20". Other Start values pass through
            // unchanged, and a missing Start gives null.
            if (start == "2")
            {
                StartupType += delayedAutostart;
            }
            RebootMessage = dic.GetValueOrDefault(@"RebootMessage");
            FailureCommand = dic.GetValueOrDefault(@"FailureCommand");
            RbtMsgEnabled = "0";
            if (!string.IsNullOrEmpty(RebootMessage))
            {
                RbtMsgEnabled = "1";
            }

            SetFailureProgram(FailureCommand);

            FlrAtnOnNoCrhFlr = dic.GetValueOrDefault(@"FailureActionsOnNonCrashFailures");
            if (string.IsNullOrEmpty(FlrAtnOnNoCrhFlr)) { FlrAtnOnNoCrhFlr = "0"; }

            var displayName = dic.GetValueOrDefault(@"DisplayName");
            DisplayName = Common.ExternalLibraryMsg.ExtractMsgFromDLL(displayName);
            var description = dic.GetValueOrDefault(@"Description");
            Description = Common.ExternalLibraryMsg.ExtractMsgFromDLL(description);
        }

        private void SetWin32ServiceProperties()
        {
            var queryString = string.Format(Query, Name);
            // Only the first object returned is used, because the loop breaks after it. If the
            // query returns nothing, AccountName and the three flags stay null.
            using (var searcher = new ManagementObjectSearcher(queryString))
            {
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    using (managementObject)
                    {
                        AccountName = managementObject["StartName"]?.ToString();
                        LocalSystemAccount = "0";
                        Account = "1";
                        DesktopInteract = "0";
                        // The check ignores case, so "LocalSystem" sets LocalSystemAccount to "1"
                        // and Account to "0". Any other or missing StartName leaves Account at
                        // "1".
                        if (string.Equals(AccountName, "localSystem", StringComparison.CurrentCultureIgnoreCase))
                        {
                            LocalSystemAccount = "1";
                            Account = "0";
                        }
                        if (managementObject["DesktopInteract"] != null)
                        {
                            // DesktopInteract becomes "1" only when the WMI value parses as true;
                            // false, null or unparseable text leaves it at "0".
                            if (bool.TryParse(managementObject["DesktopInteract"].ToString(), out bool isInteract))
                            {
                                if (isInteract)
                                {
                                    DesktopInteract = "1";
                                }
                            }
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Splits the failure command into a program and its parameters, and records whether the
        /// /fail=%1% token was present. A leading quoted path takes precedence over the first
        /// space-separated word, and the parameters start one character after the program text. For
        /// example, "C:\a b\x.exe" /fail=%1% -v gives PgmName C:\a b\x.exe, CmdPrm -v and CmdErrOp
        /// "1". By contrast, x.exe -a matches no pattern and gives CmdPrm -a with CmdErrOp "0".
        /// </summary>
        private void SetFailureProgram(string command)
        {
            if (string.IsNullOrEmpty(command)) { return; }
            var pgm = command.Split(' ').First();
            var m = Regex.Match(command, "^(\"[^\"]*\")");
            if (m.Success)
            {
                pgm = m.Groups[1].Value;
            }
            var failError = "0";
            string prm = null;
            if (command.Length > pgm.Length)
            {
                prm = command.Substring(pgm.Length + 1);
                if (!string.IsNullOrEmpty(prm))
                {
                    // The patterns cover the token at the end, in the middle and at the start of
                    // the parameters. The first pattern that matches wins, and the token with its
                    // preceding space is then removed from the captured text.
                    string[] patterns =
                    {
                        @"(.*)\s+\/fail=%1%$",
                        @"^(.*\s+\/fail=%1%\s+.*)",
                        @"^\s*/fail=%1%\s+(.*)"
                    };
                    foreach (var ptn in patterns)
                    {
                        var match = Regex.Match(prm, ptn);
                        if (match.Success)
                        {
                            prm = match.Groups[1].Value.Replace(" /fail=%1%", string.Empty);
                            prm = prm.Trim();
                            failError = "1";
                            break;
                        }
                    }
                }

            }
            PgmName = pgm.Trim('"');
            CmdPrm = prm;
            CmdErrOp = failError;
        }

        private void SetSCCmdString()
        {
            // ScQfailureText keeps the raw sc.exe output. A TimeoutException, like any other
            // exception from the call, escapes to the constructor's caller and leaves the parsed
            // fields unset.
            ScQfailureText = null;

            var args = string.Format(ScArgForm, Name);
            try
            {
                ScQfailureText = ProcessUtil.Execute(ScExePath, args, _timeout);
            }
            catch (System.TimeoutException)
            {
                throw;
            }

            if (string.IsNullOrEmpty(ScQfailureText)) { return; }

            string scText = ScQfailureText;

            // Returns group 1 of the first case-insensitive match in the current scText, or null
            // when nothing matches. Because IgnorePatternWhitespace makes unescaped spaces
            // insignificant, the patterns write literal spaces as backslash-space.
            Func<string, string> ExecPtn = (ptn) =>
            {
                if (string.IsNullOrEmpty(scText)) { return null; }
                var m = Regex.Match(scText, ptn, RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    return m.Groups[1].Value;
                }
                return null;
            };

            // The negative lookbehind lets only the first REBOOT_MESSAGE label match. That label,
            // with the registry RebootMessage appended, is cut out of scText so the message text
            // cannot be read as a RESTART, REBOOT or RESET_PERIOD entry below. COMMAND_LINE and
            // FailureCommand are handled the same way.
            string rebootMessageHead = ExecPtn(@"(?<![\s\S]*[\ \t]*REBOOT_MESSAGE[\ \t]*:[\ \t]*[\s\S]*)[\r\n]([\ \t]*REBOOT_MESSAGE[\ \t]*:[\ \t]*)");
            if (!string.IsNullOrEmpty(rebootMessageHead))
            {
                rebootMessageHead += RebootMessage;
                scText = scText.Replace(rebootMessageHead, string.Empty);
            }
            string commandLineHead = ExecPtn(@"(?<![\s\S]*[\ \t]*COMMAND_LINE[\ \t]*:[\ \t]*[\s\S]*)[\r\n]([\ \t]*COMMAND_LINE[\ \t]*:[\ \t]*)");
            if (!string.IsNullOrEmpty(commandLineHead))
            {
                commandLineHead += FailureCommand;
                scText = scText.Replace(commandLineHead, string.Empty);
            }

            // Captures the first run of digits after the RESET_PERIOD label. Parsing it as a long
            // and printing it again drops leading zeros, so 0086400 becomes 86400, and a value
            // beyond the long range throws.
            string resetPeriod = ExecPtn(@"[\r\n][\ \t]*RESET_PERIOD[\ \t]*[^:]*:[\ \t]*(\d+)");
            if (!string.IsNullOrEmpty(resetPeriod))
            {
                var seconds = long.Parse(resetPeriod);
                ResetFailCountArterDays = seconds.ToString();
            }

            // RESTART must start a line or directly follow the FAILURE_ACTIONS label. The lazy
            // skip then stops at the first digits on that line, so "RESTART -- Delay = 60000
            // milliseconds." yields 60000. Only the first RESTART entry is read, and the REBOOT
            // pattern below works the same way.
            string restart = ExecPtn(@"(?<=(?:[\r\n][\ \t]*)|(?:[\r\n][\ \t]*FAILURE_ACTIONS[\ \t]*:[\ \t]*))RESTART[\ \t]+[^\d\r\n]*?(\d+)");
            if (!string.IsNullOrEmpty(restart))
            {
                var seconds = long.Parse(restart);
                Restart = seconds.ToString();
            }

            string reboot = ExecPtn(@"(?<=(?:[\r\n][\ \t]*)|(?:[\r\n][\ \t]*FAILURE_ACTIONS[\ \t]*:[\ \t]*))REBOOT[\ \t]+[^\d\r\n]*?(\d+)");
            if (!string.IsNullOrEmpty(reboot))
            {
                var seconds = long.Parse(reboot);
                Reboot = seconds.ToString();
            }
        }

    }
}
