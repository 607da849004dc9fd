/*
 * Runs a command and converts the first column of its first row to TResult. The return value
 * reports whether any row came back, and later rows are never read.
 */
using Microsoft.Data.Sqlite;
using System;

namespace WelvoTec.Foundation.Data.Commands;

internal class ScalarCommand<TResult> : ProfilerDatabaseCommand
{
	/// <summary>
	/// Field initializers run before the base constructor. A type with no default mapping therefore
	/// throws before any SqliteCommand is created.
	/// </summary>
	private readonly TypeMapper<TResult> typeMapper = TypeMapper<TResult>.Default
		?? throw new InvalidOperationException($"There is no default type mapping for result type {typeof(TResult)}.");

	public ScalarCommand(IProfilerDatabaseConnection connection, string commandText, Type? parameterType) : base(connection, commandText, parameterType)
	{
	}

	public bool Execute(object parameterValues, out TResult result)
	{
		CheckDisposed();

		UpdateUnderlyingCommand(parameterValues);

		using SqliteDataReader reader = UnderlyingCommand.ExecuteReader();
		if (reader.Read())
		{
			result = typeMapper.ToOriginalValue(reader, 0);
			return true;
		}
		result = default;
		return false;
	}
}
