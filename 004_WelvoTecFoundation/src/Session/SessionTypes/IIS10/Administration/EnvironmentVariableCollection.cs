/*
 * Typed collection of EnvironmentVariable elements. The name indexer finds entries
 * case-insensitively, and Add creates, fills and appends a new element.
 */
using Microsoft.Web.Administration;

namespace WelvoTec.Foundation.Session.SessionTypes.IIS10.Administration;

internal sealed class EnvironmentVariableCollection : ConfigurationElementCollectionBase<EnvironmentVariable>
{
	/// <summary>
	/// Hides the base indexer. Returns the first case-insensitive name match, or null, so duplicate
	/// names resolve to the earliest entry.
	/// </summary>
	public new EnvironmentVariable? this[string name] => this.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));

	public EnvironmentVariable Add(string name, string value)
	{
		ArgumentNullException.ThrowIfNull(name);
		ArgumentNullException.ThrowIfNull(value);

		var env = CreateElement();
		env.Name = name;
		env.Value = value;
		Add(env);

		return env;
	}

	protected override EnvironmentVariable CreateNewElement(string elementTagName)
	{
		return new EnvironmentVariable();
	}
}
