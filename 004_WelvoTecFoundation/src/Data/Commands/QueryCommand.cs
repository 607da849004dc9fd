/*
 * Runs a row-returning command and lazily yields one TResult per row. When TResult has a default
 * type mapping, each row's first column is converted directly. Otherwise a new TResult is created
 * for each row, and the columns whose names match settable public properties are copied into it.
 * Because Execute is an iterator, binding and reading start only at enumeration. The reader stays
 * open until enumeration ends or the enumerator is disposed.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelvoTec.Foundation.Data.Commands;

internal class QueryCommand<TResult> : ProfilerDatabaseCommand where TResult : new()
{
	private readonly record struct ResultPropertyMapping(CommandProperty Property, int Ordinal);

	/// <summary>
	/// This is static per closed TResult. The static constructor chooses between direct mapping and
	/// property mapping once for all instances.
	/// </summary>
	private readonly static TypeMapper<TResult>? typeMapper;
	private readonly static Dictionary<string, CommandProperty>? resultProperties;

	static QueryCommand()
	{
		typeMapper = TypeMapper<TResult>.Default;
		if (typeMapper == null)
		{
			// The properties are keyed by exact name, so matching columns to them is
			// case-sensitive.
			resultProperties = CommandProperty.GetFromType(typeof(TResult))
				.Where(static p => p.HasSetter)
				.ToDictionary(static p => p.PropertyInfo.Name);
		}
	}

	public QueryCommand(IProfilerDatabaseConnection connection, string commandText, Type parameterType) : base(connection, commandText, parameterType)
	{
	}

	public IEnumerable<TResult> Execute(object parameterValues)
	{
		CheckDisposed();

		UpdateUnderlyingCommand(parameterValues);

		using SqliteDataReader reader = UnderlyingCommand.ExecuteReader();
		// An empty result ends enumeration before any column names are looked up.
		if (!reader.HasRows)
		{
			yield break;
		}

		if (typeMapper != null)
		{
			while (reader.Read())
			{
				yield return typeMapper.ToOriginalValue(reader, 0);
			}
		}
		else
		{
			List<ResultPropertyMapping> resultMappings = CreateResultPropertyMappings(reader);
			while (reader.Read())
			{
				yield return CreateResult(reader, resultMappings);
			}
		}
	}

	private static TResult CreateResult(SqliteDataReader reader, IEnumerable<ResultPropertyMapping> mappings)
	{
		var result = new TResult();
		foreach ((CommandProperty p, int ordinal) in mappings)
		{
			p.SetResultValue(result, reader, ordinal);
		}
		return result;
	}

	private static List<ResultPropertyMapping> CreateResultPropertyMappings(SqliteDataReader reader)
	{
		if (resultProperties == null)
		{
			throw new InvalidOperationException($"Result properties not initialized.");
		}

		var resultMappings = new List<ResultPropertyMapping>();
		int fieldCount = reader.VisibleFieldCount;
		for (int i = 0; i < fieldCount; i++)
		{
			string name = reader.GetName(i);
			// Unmatched columns are ignored. Properties that have no column keep their default
			// value, so selecting only Id and Name into ThreadRow leaves ProcessId at 0.
			if (resultProperties.TryGetValue(name, out CommandProperty? prop))
			{
				var mapping = new ResultPropertyMapping(prop, i);
				resultMappings.Add(mapping);
			}
		}
		return resultMappings;
	}

}
