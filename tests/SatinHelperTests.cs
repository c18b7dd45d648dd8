/*
 * Checks SatinHelper's logging, program folder lookup and key-value file reading. The constructor
 * points the static log file at a fresh temporary folder, so each test's Log() sees only its own
 * lines.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using SatinCommon;
using Xunit;

public class SatinHelperTests
{
    readonly string dir = Directory.CreateTempSubdirectory().FullName;

    public SatinHelperTests()
    {
        // The log name is static, so resetting it per test keeps tests from writing to one shared
        // log.
        SatinHelper.logfilename = Path.Combine(dir, "Common.txt");
    }

    string[] Log() => File.ReadAllLines(SatinHelper.logfilename);

    [Fact]
    public void InitLogsVersion()
    {
        SatinHelper.Init();
        Assert.EndsWith(" V" + typeof(SatinHelper).Assembly.GetName().Version + " SatinCommon", Log()[0]);
    }

    [Fact]
    public void WriteLogAppendsStampedLinesAndThrowsWhenNoFolderTakesIt()
    {
        SatinHelper.WriteLog("one");
        SatinHelper.WriteLog("two");
        var lines = Log();
        Assert.Equal(2, lines.Length);
        Assert.EndsWith(" two", lines[1]);
        // The first 19 characters hold the timestamp, which must fall within five seconds of now.
        var stamp = DateTime.ParseExact(lines[0].Substring(0, 19), "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        Assert.InRange((DateTime.Now - stamp).TotalSeconds, 0, 5);

        // A missing folder makes WriteLog throw instead of creating it.
        SatinHelper.logfilename = Path.Combine(dir, "missing", "Common.txt");
        Assert.Throws<DirectoryNotFoundException>(() => SatinHelper.WriteLog("lost"));
    }

    [Fact]
    public void GetExecutablePathIsProcessFolder()
    {
        Assert.Equal(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), SatinHelper.getExecutablePath());
    }

    [Fact]
    public void OpenInputFileLogsMissingFile()
    {
        var name = Path.Combine(dir, "none.ini");
        Assert.Null(SatinHelper.openInputFile(name));
        Assert.EndsWith(" Error opening file " + name, Log()[0]);
    }

    [Fact]
    public void GetNextItemGivesTrimmedPairsUntilEof()
    {
        var name = Path.Combine(dir, "s.ini");
        // The comment line and the line with two equals signs should be skipped, with spaces
        // around keys and values trimmed.
        File.WriteAllText(name, "# comment\n a = 1 \nb=c=d\nkey= value\n");
        var reader = SatinHelper.openInputFile(name);
        Assert.Equal(new[] { "a", "1" }, SatinHelper.getNextItem(reader));
        Assert.Equal(new[] { "key", "value" }, SatinHelper.getNextItem(reader));
        Assert.Equal(new[] { "EOF", "true" }, SatinHelper.getNextItem(reader));
        // Reaching EOF is expected to have closed the reader.
        Assert.Throws<ObjectDisposedException>(() => reader.ReadLine());
    }
}
