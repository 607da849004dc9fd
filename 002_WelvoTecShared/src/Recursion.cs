/*
 * Each RecursiveCall yields the child calls to run. Execute walks them depth-first, finishing a
 * child's iterator before its parent resumes.
 */
namespace WelvoTec.Shared;

/// <summary>
/// Uses lazy enumerables and an explicit stack instead of recursion with potentially unbounded stack usage.
/// </summary>
public static class Recursion
{
    public static void Execute(RecursiveCall rootCall)
    {
        ArgumentNullException.ThrowIfNull(rootCall);

        var activeEnumerators = new Stack<IEnumerator<RecursiveCall>>();
        try
        {
            activeEnumerators.Push(rootCall().GetEnumerator());

            while (activeEnumerators.Count > 0)
            {
                var enumerator = activeEnumerators.Peek();
                // The top iterator runs to its next yield; each yielded call is invoked and
                // pushed.
                if (enumerator.MoveNext())
                {
                    var call = enumerator.Current;
                    activeEnumerators.Push(call().GetEnumerator());
                }
                else
                {
                    activeEnumerators.Pop().Dispose();
                }
            }
        }
        finally
        {
            // On an exception, enumerators still on the stack are disposed top first, so their
            // finally blocks run.
            foreach (var enumerator in activeEnumerators)
            {
                enumerator.Dispose();
            }
        }
    }
}

public delegate IEnumerable<RecursiveCall> RecursiveCall();
