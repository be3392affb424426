using System.Diagnostics;
using Torritix.SupportAssist.Client.Agent.DataMigration;
using Xunit;

// One class, so that xunit never runs these side by side: they share the single-instance mutex.
public class ProgramTests : IDisposable
{
    private readonly List<Process> _started = [];

    private Process Start()
    {
        Process process = Process.Start(new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true });
        _started.Add(process);
        return process;
    }

    // Reads the output until a line holds the text; false where it ends or 30 s pass first.
    private static bool Prints(Process process, string text)
    {
        Task<bool> read = Task.Run(() =>
        {
            while (process.StandardOutput.ReadLine() is string line)
            {
                if (line.Contains(text)) return true;
            }
            return false;
        });
        return read.Wait(30000) && read.Result;
    }

    private static void Close(Process process)
    {
        process.StandardInput.WriteLine("DisposeAgent");
        Assert.True(Prints(process, "exiting DataMigration sub agent. signal status:True"));
        Assert.True(process.WaitForExit(30000));
        Assert.Equal(0, process.ExitCode);
    }

    [Fact]
    public void RunsUntilDisposeAgentEvent()
    {
        Process first = Start();
        Assert.True(Prints(first, "takes event DisposeAgent"));
        Close(first);
    }

    [Fact]
    public void SecondInstanceExitsAtOnce()
    {
        Process first = Start();
        Assert.True(Prints(first, "takes event DisposeAgent"));
        Process second = Start();
        Assert.True(second.WaitForExit(30000));
        Assert.Equal(0, second.ExitCode);
        Assert.Equal("", second.StandardOutput.ReadToEnd());
        Close(first);
    }

    // Ends any process that a failing test leaves running.
    public void Dispose() => _started.ForEach(process => process.Kill());
}
