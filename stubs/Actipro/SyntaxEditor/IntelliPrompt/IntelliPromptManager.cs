// Stand-in for ActiproSoftware's IntelliPrompt manager: the open sessions of a SyntaxEditor.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;

public class IntelliPromptManager
{
    private readonly List<IIntelliPromptSession> sessions = [];

    public void CloseSessions(IntelliPromptSessionTypes sessionTypes)
    {
        foreach (var session in sessions.Where(s => (s.SessionType & sessionTypes) != 0).ToList())
        {
            session.Close(true);
        }
    }

    internal void Add(IIntelliPromptSession session) => sessions.Add(session);

    internal void Remove(IIntelliPromptSession session) => sessions.Remove(session);
}
