using System;
using System.Text;
using System.Xml.Linq;
using TorvaTra.RALTALIX.Policy;
using TorvaTra.RALTALIX.Util;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.Tools
{
    [Collection(StandInCollection.Name)]
    public class PolicyTests
    {
        /// <summary>
        /// gpresult /V text as printed, and the /X report re-declared as UTF-8 text.
        /// </summary>
        [Fact]
        public void GPResultReturnsTextAndXmlReport()
        {
            StandIns.Save("RALTALIX_STUB_GPRESULT_TEXT", "RSOP data for EXAMPLE\\WS01 on WS01 : Logging Mode\r\n    Applied Group Policy Objects\r\n        Default Domain Policy\r\n");
            Assert.Equal("RSOP data for EXAMPLE\\WS01 on WS01 : Logging Mode\n    Applied Group Policy Objects\n        Default Domain Policy", GPResult.GetResult("60000").Replace("\r\n", "\n"));

            // gpresult writes its XML report as UTF-16.
            StandIns.Save("RALTALIX_STUB_GPRESULT_XML", "<?xml version=\"1.0\" encoding=\"utf-16\"?><Rsop><ComputerResults><Name>EXAMPLE\\WS01</Name><GPO><Name>既定のドメイン ポリシー</Name></GPO></ComputerResults></Rsop>", Encoding.Unicode);
            var report = GPResult.GetXmlResult("60000");
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", report, StringComparison.OrdinalIgnoreCase);
            Assert.Equal("既定のドメイン ポリシー", XDocument.Parse(report).Root.Element("ComputerResults").Element("GPO").Element("Name").Value);

            Assert.Throws<ArgumentException>(() => GPResult.GetResult("abc"));
        }

        /// <summary>
        /// A Windows program that is not there ends in the process error that names it, not in an
        /// error of the clean-up.
        /// </summary>
        [Fact]
        public void MissingProgramGivesProcessError()
        {
            var ex = Assert.Throws<ExternalProgramException>(() => ProcessUtil.Execute("raltalix-missing-tool.exe", string.Empty, 1000));
            Assert.Contains("raltalix-missing-tool.exe", ex.Message);
        }

        /// <summary>
        /// The nine account policy values from the System Access section of the exported INF.
        /// </summary>
        [Fact]
        public void AccountPolicyReadsSystemAccessFromExport()
        {
            StandIns.Save("RALTALIX_STUB_SECEDIT_INF",
                "[Unicode]\r\nUnicode=yes\r\n[System Access]\r\nMinimumPasswordAge = 1\r\nMaximumPasswordAge = 42\r\n" +
                "MinimumPasswordLength = 7\r\nPasswordComplexity = 1\r\nPasswordHistorySize = 24\r\nLockoutBadCount = 5\r\n" +
                "ResetLockoutCount = 30\r\nLockoutDuration = 30\r\nNewAdministratorName = \"Administrator\"\r\nClearTextPassword = 0\r\n" +
                "[Event Audit]\r\nAuditSystemEvents = 0\r\n[Version]\r\nsignature=\"$CHICAGO$\"\r\n", Encoding.Unicode);

            var policy = new AccountPolicy(true, 60000);

            Assert.Equal(new[] { "1", "42", "7", "1", "24", "0", "5", "30", "30" },
                         new[] { policy.MinimumPasswordAge, policy.MaximumPasswordAge, policy.MinimumPasswordLength, policy.PasswordComplexity,
                                 policy.PasswordHistorySize, policy.ClearTextPassword, policy.LockoutBadCount, policy.ResetLockoutCount, policy.LockoutDuration });
            Assert.Equal("\"Administrator\"", policy.Data["newadministratorname"]);
            Assert.False(policy.Data.ContainsKey("AuditSystemEvents"));
        }
    }
}
