using System.Globalization;

namespace RalleTia.Core.Diagnostics;

// Diagnostic log: nothing is written until a sink is set.
public static class TransferLog
{
    private static readonly Lock Gate = new();
    private static Action<string>? _sink;

    public static void SetSink(Action<string>? sink)
    {
        using (Gate.EnterScope())
            _sink = sink;
    }

    public static void Info(string category, string message) => Write("INFO", category, message);

    public static void Warn(string category, string message) => Write("WARN", category, message);

    public static void Error(string category, string message) => Write("ERROR", category, message);

    public static void Debug(string category, string message) => Write("DEBUG", category, message);

    private static void Write(string level, string category, string message)
    {
        // The timestamp is local time with invariant formatting, so the line layout never depends
        // on the user's culture.
        var line = string.Create(CultureInfo.InvariantCulture, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level,-5} [{category}] {message}");
        using (Gate.EnterScope())
        {
            // The sink runs under the lock, so lines from different threads are never interleaved,
            // and a throwing sink is swallowed.
            try { _sink?.Invoke(line); }
            // Diagnostics must never break a transfer.
            catch (Exception) { }
        }
    }
}

// Daily log files; files older than seven days are deleted.
public sealed class FileLogSink
{
    private readonly string _directory;

    public FileLogSink(string directory)
    {
        _directory = directory;
        try
        {
            Directory.CreateDirectory(directory);
            // Age is judged by last write time, so a file that is still being appended to is never
            // removed.
            foreach (var file in new DirectoryInfo(directory).EnumerateFiles("transfer-*.log").Where(f => f.LastWriteTimeUtc < DateTime.UtcNow.AddDays(-7)))
                file.Delete();
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            // a cleanup that can't finish isn't a reason to stop logging
        }
    }

    public void Write(string line)
    {
        // The file name follows the local date, so a process running past midnight starts a new
        // file.
        try { File.AppendAllText(Path.Combine(_directory, string.Create(CultureInfo.InvariantCulture, $"transfer-{DateTime.Now:yyyyMMdd}.log")), line + Environment.NewLine); }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            // diagnostics are elective: a failed log append never breaks a transfer
        }
    }
}
