/*
 * The base for SQLite commands that are bound to one connection. The constructor creates the
 * SqliteCommand and adds one named parameter for each readable property of the parameter type.
 * Each execution copies values from a supplied object into those parameters and attaches the
 * connection's current transaction. Subclasses call CheckDisposed, then UpdateUnderlyingCommand,
 * and then execute.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelvoTec.Foundation.Data.Commands;

internal abstract class ProfilerDatabaseCommand : IDisposable
{
	private readonly struct ParameterPropertyMapping
	{
		public ParameterPropertyMapping(SqliteParameter parameter, CommandProperty property)

		{
			Parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
			Property = property ?? throw new ArgumentNullException(nameof(property));
		}

		public SqliteParameter Parameter { get; }
		public CommandProperty Property { get; }
	}

	private readonly Type? parameterType;
	private readonly ParameterPropertyMapping[] parameterMappings;
	private bool disposed;

	public IProfilerDatabaseConnection Connection { get; }
	protected SqliteCommand UnderlyingCommand { get; }

	protected ProfilerDatabaseCommand(IProfilerDatabaseConnection connection, string commandText, Type? parameterType)
	{
		Connection = connection ?? throw new ArgumentNullException(nameof(connection));

		UnderlyingCommand = connection.UnderlyingConnection.CreateCommand();
		UnderlyingCommand.CommandText = commandText ?? throw new ArgumentNullException(nameof(commandText));

		this.parameterType = parameterType;
		// The mappings are kept as an array, so every execution reuses the same SqliteParameter
		// objects and only rewrites their values.
		parameterMappings = CreateParameterMappings(UnderlyingCommand, parameterType).ToArray();
	}

	private static IEnumerable<ParameterPropertyMapping> CreateParameterMappings(SqliteCommand underlyingCommand, Type? parameterType)
	{
		if (parameterType != null)
		{
			IEnumerable<CommandProperty> parameterProperties = CommandProperty.GetFromType(parameterType);
			foreach (CommandProperty p in parameterProperties)
			{
				// Properties without a public getter are skipped. A readable property with no
				// default mapping makes construction fail.
				if (p.HasGetter)
				{
					if (p.SqliteType == null)
					{
						throw new InvalidOperationException($"There is no default type mapping for parameter property '{p.PropertyInfo.Name}'.");
					}

					// For example, a ThreadId property binds to @ThreadId in the command text.
					SqliteParameter parameter = underlyingCommand.Parameters.Add("@" + p.PropertyInfo.Name, p.SqliteType.Value);
					yield return new ParameterPropertyMapping(parameter, p);
				}
			}
		}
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
			UnderlyingCommand.Dispose();
		}

		disposed = true;
	}

	protected void CheckDisposed()
	{
		ObjectDisposedException.ThrowIf(disposed, this);
	}

	protected void UpdateUnderlyingCommand(object parameterValues)
	{
		if (parameterType != null)
		{
			ArgumentNullException.ThrowIfNull(parameterValues);

			// An exact type match is required, so an instance of a subclass of parameterType is
			// rejected.
			if (parameterValues.GetType() != parameterType)
			{
				throw new ArgumentException("parameterValues has invalid type.", nameof(parameterValues));
			}
		}
		else if (parameterValues != null)
		{
			throw new ArgumentException("Command does not take any parameters.", nameof(parameterValues));
		}

		// This is null only when the command has no parameter type, which leaves nothing to bind.
		if (parameterValues != null)
		{
			foreach (ParameterPropertyMapping mapping in parameterMappings)
			{
				mapping.Parameter.Value = mapping.Property.GetParameterValue(parameterValues);
			}
		}

		// The transaction is read again on every execution, so the command joins whatever
		// transaction is open at that moment, or none when it is null.
		UnderlyingCommand.Transaction = Connection.Transaction?.UnderlyingTransaction;
	}
}
