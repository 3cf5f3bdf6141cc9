/*
 * Checks how SDDL.CreateSDDL splits a descriptor string, and how FileSystemSecurityUtil handles a
 * folder path that does not exist. The first string carries a DACL and the second a SACL, so both
 * ACL prefixes go through the same parser. Each parenthesised entry becomes one ListAce string and
 * one parsed ACE, even when the entry is too short to fill its fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorvaTra.RALTALIX.Security;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.Tools
{
    /// <summary>
    /// SDDL text into owner/group, the ACL header and one ACE per parenthesised entry.
    /// </summary>
    public class SddlTests
    {
        [Fact]
        public void ParsesDaclAndSaclText()
        {
            // "O:BA" and "G:SY" come before "D:", and the flags "PAI" stay with the ACL header
            // rather than with any ACE.
            var sddl = SDDL.CreateSDDL("O:BAG:SYD:PAI(A;OICI;FA;;;SY)(A;OICIIO;0x1200a9;;;S-1-5-32-545)");

            Assert.Equal(new[] { "O:BA", "G:SY" }, sddl.SIDs);
            Assert.Equal("D:PAI", sddl.ACL);
            Assert.Equal(new[] { "A;OICI;FA;;;SY", "A;OICIIO;0x1200a9;;;S-1-5-32-545" }, sddl.ListAce);
            var users = sddl.ACEs[1];
            Assert.Equal(new[] { "A", "OICIIO", "0x1200a9", "", "", "S-1-5-32-545" },
                         new[] { users.AceType, users.AceFlgs, users.Rights, users.ObjGUID, users.InheritObj, users.AccountSID });
            // The records are ordered by the resolved account name.
            var accounts = sddl.RegDataDicACEs.Select(r => r.GetValue("Account")?.ToString()).ToList();
            // The list is compared with its own sorted copy under the default string comparer, so
            // the check holds without fixing which names the SIDs resolve to.
            Assert.Equal(accounts.OrderBy(a => a, Comparer<string>.Default), accounts);

            var sacl = SDDL.CreateSDDL("O:BAG:SYS:AI(AU;OICISA;FA;;;WD)(OU;CIIOFA;WP;bf967a86-0de6-11d0-a285-00aa003049e2;;S-1-1-0)(AU;SA)");

            Assert.Equal("S:AI", sacl.ACL);
            Assert.Equal(3, sacl.ACEs.Count);
            Assert.Equal("AU|OICISA|FA|WD", string.Join("|", sacl.ACEs[0].AceType, sacl.ACEs[0].AceFlgs, sacl.ACEs[0].Rights, sacl.ACEs[0].AccountSID));
            // The OU entry carries an object GUID as its fourth field, which lands in ObjGUID.
            Assert.Equal("bf967a86-0de6-11d0-a285-00aa003049e2", sacl.ACEs[1].ObjGUID);
            // Fewer than six parts leave the ACE empty.
            Assert.Null(sacl.ACEs[2].AceType);
        }

        [Fact]
        public void MissingFolderHasNoSddlAndNoRules()
        {
            // A fresh GUID under the temp folder names a folder that does not exist; the result is
            // a null SDDL in Item1 and an empty rule list in Item2 rather than an exception.
            var result = FileSystemSecurityUtil.GetDirectoryAccessRulesData(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));

            Assert.Null(result.Item1);
            Assert.Empty(result.Item2);
        }
    }
}
