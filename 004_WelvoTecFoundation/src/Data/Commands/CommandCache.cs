/*
 * Caches command objects so each combination of command class, command text and parameter type is
 * built only once and then reused. GetCommand runs the supplied factory only when no entry exists
 * for that key, and stores the result. Dispose disposes every cached command. The plain Dictionary
 * has no locking.
 */
using System;
using System.Collections.Generic;

namespace WelvoTec.Foundation.Data.Commands;

internal class CommandCache : IDisposable
{
	private readonly Dictionary<CommandKey, ProfilerDatabaseCommand> commands = [];
	private bool disposed;

	public TCommand GetCommand<TCommand>(string commandText, Type parameterType, Func<TCommand> createCommand)
		where TCommand : ProfilerDatabaseCommand
	{
		CheckDisposed();
		ArgumentNullException.ThrowIfNull(commandText);
		ArgumentNullException.ThrowIfNull(createCommand);

		var key = new CommandKey(typeof(TCommand), commandText, parameterType);
		// The key includes typeof(TCommand), so any entry found under it was produced by a
		// Func<TCommand>, and the cast at the return succeeds.
		if (!commands.TryGetValue(key, out ProfilerDatabaseCommand? command))
		{
			command = createCommand();
			commands.Add(key, command);
		}

		return (TCommand)command;
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposed)
		{
			return;
		}

		if (disposing)
		{
			// This releases each cached command's underlying SqliteCommand. The dictionary itself
			// is not cleared.
			foreach (ProfilerDatabaseCommand command in commands.Values)
			{
				command.Dispose();
			}
		}

		disposed = true;
	}

	private void CheckDisposed()
	{
		ObjectDisposedException.ThrowIf(disposed, this);
	}
}
