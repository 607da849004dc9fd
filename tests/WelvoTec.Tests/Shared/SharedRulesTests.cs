/*
 * Pins the behaviour of the helpers in WelvoTec.Shared through their public results. It covers
 * path cleaning and comparison, a Recursion runner driven by iterators that yield RecursiveCall
 * callbacks, a MutableLookup with a key comparer, Range equality, and an async dispose action.
 * Each test builds its own inputs.
 */
using WelvoTec.Shared;

namespace WelvoTec.Tests.Shared;

public class SharedRulesTests
{
    [Fact]
    public void PathHelper_CleansFileNamesAndComparesPaths()
    {
        // Worked example: " a - b\0  c " loses its outer spaces and the NUL, the spaces around the
        // dash are dropped, and the double space collapses, giving "a-b c".
        Assert.Equal("a-b c", PathHelper.FormatFileName(" a - b\0  c "));
        // The ".." segment is resolved before comparing, so /tmp/x/../y equals /tmp/y.
        Assert.True(PathHelper.PathEquals("/tmp/x/../y", "/tmp/y"));
        Assert.False(PathHelper.PathEquals(null, "/tmp/y"));
        // "..foo" is an ordinary name, not a parent segment, so the path stays under /tmp/a.
        Assert.True(PathHelper.IsSubPath("/tmp/a", "/tmp/a/..foo"));
        Assert.False(PathHelper.IsSubPath("/tmp/a", "/tmp/b"));
        // A trailing separator does not change the normalized form.
        Assert.Equal(PathHelper.NormalizeDirectoryPath("/tmp/a"), PathHelper.NormalizeDirectoryPath("/tmp/a/"));
    }

    [Fact]
    public void Recursion_RunsChildrenBeforeParentResumesAndDisposesFramesOnError()
    {
        var order = new List<string>();
        // Each yielded RecursiveCall runs to completion before Node resumes, so order records each
        // entry and, with a leading "/", each exit.
        IEnumerable<RecursiveCall> Node(string name, int depth)
        {
            order.Add(name);
            if (depth > 0)
            {
                yield return () => Node(name + "a", depth - 1);
                yield return () => Node(name + "b", depth - 1);
            }
            order.Add("/" + name);
        }
        Recursion.Execute(() => Node("r", 1));
        // Trace: r enters, ra enters and leaves, rb enters and leaves, then r leaves.
        Assert.Equal(["r", "ra", "/ra", "rb", "/rb", "/r"], order);

        // Deep enough to overflow the thread stack if it recursed.
        var depth = 0;
        IEnumerable<RecursiveCall> Deep(int n)
        {
            depth = Math.Max(depth, n);
            if (n < 200_000)
            {
                // Every level yields one child, giving 200,000 nested calls that Execute has to
                // run without growing the thread stack.
                yield return () => Deep(n + 1);
            }
        }
        Recursion.Execute(() => Deep(0));
        Assert.Equal(200_000, depth);

        var disposed = false;
        IEnumerable<RecursiveCall> Outer()
        {
            try
            {
                // The child throws when Execute invokes it, while Outer is suspended inside its
                // try block.
                yield return () => throw new InvalidOperationException();
            }
            finally
            {
                disposed = true;
            }
        }
        Assert.Throws<InvalidOperationException>(() => Recursion.Execute(Outer));
        // The finally ran, so Execute disposed the suspended Outer iterator while the exception
        // passed through.
        Assert.True(disposed);
    }

    [Fact]
    public void MutableLookup_GroupsByKeyAndAnswersMissingKeysEmpty()
    {
        // With OrdinalIgnoreCase, "a" and "A" fall into one group.
        var lookup = new MutableLookup<string, int>(StringComparer.OrdinalIgnoreCase);
        lookup.Add("a", 1);
        lookup.Add("A", 2);
        lookup.Add("b", 3);
        ILookup<string, int> asLookup = lookup;

        // Values come back in the order they were added.
        Assert.Equal([1, 2], asLookup["a"]);
        Assert.Empty(asLookup["missing"]);
        Assert.True(asLookup.Contains("B"));
        // Count counts groups ("a" and "b"), not values.
        Assert.Equal(2, asLookup.Count);
        Assert.Throws<ArgumentNullException>(() => lookup.Add(null!, 1));
    }

    [Fact]
    public void Range_IsEqualWhenBothBoundsAre()
    {
        Assert.Equal(new Range<int>(1, 2), new Range<int>(1, 2));
        // Bound order matters: (1, 2) and (2, 1) differ.
        Assert.True(new Range<int>(1, 2) != new Range<int>(2, 1));
        Assert.Equal(new Range<int>(1, 2).GetHashCode(), new Range<int>(1, 2).GetHashCode());
    }

    [Fact]
    public async Task DisposeActions_RunOnce()
    {
        var runs = 0;
        var action = new AsyncDisposeAction(() => { runs++; return Task.CompletedTask; });
        await action.DisposeAsync();
        // A second DisposeAsync does not run the action again.
        await action.DisposeAsync();
        Assert.Equal(1, runs);
    }
}
