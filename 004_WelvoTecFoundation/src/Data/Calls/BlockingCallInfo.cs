/*
 * Describes a node where the thread was blocked, identified only by a BlockingReason that also
 * serves as its call data and picks its display name.
 */
namespace WelvoTec.Foundation.Data.Calls;

public class BlockingCallInfo : CallInfo
{
    public BlockingReason BlockingReason { get; }

    public BlockingCallInfo( BlockingReason blockingReason)
    {
        BlockingReason = blockingReason;
    }

    public override CallType CallType => CallType.Blocking;

    /// <summary>
    /// The enum's integer value is the call data, so CallInfoProvider's
    /// (BlockingReason)(int)callData cast rebuilds the same reason from a stored row.
    /// </summary>
    public override long CallData => (int)BlockingReason;

    public override string Name
    {
        get
        {
            // A reason outside the five listed members throws NotImplementedException when Name is
            // read, not when the object is built.
            return BlockingReason switch
            {
                BlockingReason.Synchronization => Strings.WaitingForSynchronization,
                BlockingReason.Sleep => Strings.Sleeping,
                BlockingReason.InputOutput => Strings.WaitingForInputOutput,
                BlockingReason.WindowMessage => Strings.WaitingForUserInteraction,
                BlockingReason.Unknown => Strings.Blocking,
                _ => throw new NotImplementedException($"Unsupported blocking reason '{BlockingReason}'."),
            };
        }
    }

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitBlocking(this);
    }
}
