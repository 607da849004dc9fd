// Stand-in for ActiproSoftware's fluent UserPromptBuilder.
namespace ActiproSoftware.Windows.Controls;

public class UserPromptBuilder
{
    private readonly UserPromptControl prompt = new();

    public static UserPromptBuilder Configure() => new();

    public UserPromptBuilder WithContent(object content)
    {
        prompt.Content = content;
        return this;
    }

    public UserPromptBuilder WithStandardButtons(UserPromptStandardButtons buttons)
    {
        prompt.StandardButtons = buttons;
        return this;
    }

    public UserPromptBuilder WithStatusImage(UserPromptStandardImage image)
    {
        prompt.StandardStatusImage = image;
        return this;
    }

    public UserPromptBuilder WithCheckBox(object content, bool isChecked = false)
    {
        prompt.CheckBoxContent = content;
        prompt.IsChecked = isChecked;
        return this;
    }

    public UserPromptControl BuildWithoutShowing() => prompt;
}
