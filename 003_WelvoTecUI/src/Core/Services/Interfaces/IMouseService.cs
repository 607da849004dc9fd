using System;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for mouse operation. 
/// </summary>
internal interface IMouseService
{
    /// <summary>
    /// Gets an <see cref="IDisposable"/> that manages the current ViewModel's asynchronous wait cursor.
    /// </summary>
    IDisposable BeginAsyncWaitCursor();
}
