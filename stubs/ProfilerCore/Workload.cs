// Part of the stand-in for the native profiler core: the program's own methods that it profiles.
using System.Runtime.CompilerServices;

namespace WelvoTec.ProfilerCore;

/// <summary>
/// A few methods to profile; each reports its calls to the recorder, as the core's hooks would.
/// </summary>
internal sealed class Workload(CallRecorder recorder)
{
    /// <summary>
    /// Runs the given number of rounds; with 0, runs until <paramref name="stop"/> is set.
    /// </summary>
    public void Run(int rounds, CancellationToken stop)
    {
        using var call = Enter();
        for (int round = 0; rounds == 0 ? !stop.IsCancellationRequested : round < rounds; round++)
        {
            Fibonacci(10);
            Pause();
        }
    }

    public int Fibonacci(int n)
    {
        using var call = Enter();
        return n < 2 ? n : Fibonacci(n - 1) + Fibonacci(n - 2);
    }

    public void Pause()
    {
        using var call = Enter();
        Thread.Sleep(20);
    }

    private IDisposable Enter([CallerMemberName] string methodName = "") => recorder.Enter(methodName);
}
