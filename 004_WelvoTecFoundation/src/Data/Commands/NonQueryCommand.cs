/*
 * Binds parameter values and the current transaction, then returns the row count from
 * ExecuteNonQuery.
 */
using System;

namespace WelvoTec.Foundation.Data.Commands;

internal class NonQueryCommand : ProfilerDatabaseCommand
{
	public NonQueryCommand(IProfilerDatabaseConnection connection, string commandText, Type parameterType) : base(connection, commandText, parameterType)
	{
	}

	public int Execute(object parameterValues)
	{
		CheckDisposed();

		UpdateUnderlyingCommand(parameterValues);

		return UnderlyingCommand.ExecuteNonQuery();
	}
}
