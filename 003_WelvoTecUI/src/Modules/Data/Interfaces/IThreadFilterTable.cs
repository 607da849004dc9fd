/*
 * An asynchronously disposable handle to a named thread filter table and its optional connection.
 */
using System;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IThreadFilterTable : IAsyncDisposable
{
    ISessionDatabaseConnection? Connection { get; }
    string TableName { get; }
}
