/*
 * A value-equality key for the command cache. Two keys are equal when the command class, the
 * command text (compared ordinally and case-sensitively) and the parameter type all match. A null
 * parameter type equals only null. GetHashCode combines the same three values, so equal keys hash
 * alike for dictionary lookup.
 */
using System;

namespace WelvoTec.Foundation.Data.Commands;

internal class CommandKey : IEquatable<CommandKey>
{
	public Type CommandType { get; }
	public string CommandText { get; }
	public Type? ParameterType { get; }

	public CommandKey(Type commandType, string commandText, Type? parameterType)
	{
		CommandType = commandType ?? throw new ArgumentNullException(nameof(commandType));
		CommandText = commandText ?? throw new ArgumentNullException(nameof(commandText));
		ParameterType = parameterType;
	}

	public override bool Equals(object? obj)
	{
		return obj is CommandKey key && Equals(key);
	}

	public bool Equals(CommandKey? other)
	{
		return other != null
			&& CommandType == other.CommandType
			&& CommandText == other.CommandText
			&& ParameterType == other.ParameterType;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(CommandType, CommandText, ParameterType);
	}
}
