/*
 * Checks how FROptionArgs parses "-name:value" options, and how GetDesignTarget maps a design file
 * name to a target. A value may hold colons of its own, as a time does, and a repeated parameter
 * takes its last value. A missing design, an unknown format or a parameter without a value each
 * end in ArgumentException.
 */
using System;
using System.IO;
using TorvaTra.RALTALIX.FRDesignCore;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.FastReport
{
    /// <summary>
    /// The report command-line options and the design target.
    /// </summary>
    public class FROptionArgsTests
    {
        [Fact]
        public void ReadsTheOptionsAndFindsTheDesignWithoutItsExtension()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var design = Path.Combine(dir, "Server.W1");
            // Only "Server.W1.frx" exists, so a DesignFile ending in ".frx" shows that a design
            // given without an extension is resolved by adding one.
            File.WriteAllText(design + ".frx", "<Report/>");

            var args = new FROptionArgs(new[]
            {
                "-in:" + design, "-out:" + Path.Combine(dir, "out.docx"), "-data:" + dir,
                "-format:docx", "-params:Version:1.0", "-params:Time:12:30", "-params:Version:2.0", "-debug",
            });

            Assert.Equal(design + ".frx", args.DesignFile);
            Assert.Equal((dir, Path.Combine(dir, "out.docx"), FRExportType.DOCX), (args.DataDir, args.OutFile, args.ExportType));
            Assert.Equal("2.0", args.Parameters["Version"]);
            Assert.Equal("12:30", args.Parameters["Time"]);
            Assert.True(args.DetailLogOut);
            // OpenAfterExport stays false because no option turns it on.
            Assert.False(args.OpenAfterExport);
            Assert.Equal("windows", args.GetDesignTarget());
        }

        [Theory]
        [InlineData("Server.W1.json", "windows")]
        [InlineData("Server.L12.frx", "linux")]
        [InlineData("Account.aws2", "aws")]
        [InlineData("Cluster.VM1.json", "vmware")]
        [InlineData("Server.json", null)]
        public void DesignTargetComesFromTheNameBeforeTheExtension(string file, string target)
        {
            // In these cases the letters of the dotted part after the base name pick the target,
            // with digits dropped: W1 gives windows, L12 linux, VM1 vmware and aws2 aws, while
            // Server.json has no such part and gives null.
            Assert.Equal(target, new FROptionArgs { DesignFile = file }.GetDesignTarget());
        }

        [Theory]
        [InlineData("-out:{0}/o.pdf")]
        [InlineData("-in:{0}/missing", "-out:{0}/o.pdf")]
        [InlineData("-in:{0}/d.frx", "-out:{0}/o.pdf", "-format:html")]
        [InlineData("-in:{0}/d.frx", "-out:{0}/o.pdf", "-params:NoValue")]
        public void RejectsAMissingDesignOrABadFormatOrParameter(params string[] options)
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, "d.frx"), "<Report/>");
            // Each {0} becomes a fresh folder that holds d.frx, so each case fails for only one
            // reason: no -in, a design that does not exist, the html format, or a parameter with
            // no value.
            Assert.Throws<ArgumentException>(() => new FROptionArgs(Array.ConvertAll(options, o => string.Format(o, dir))));
        }
    }
}
