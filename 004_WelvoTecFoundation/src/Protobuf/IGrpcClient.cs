using System;

namespace WelvoTec.Foundation.Protobuf;

/// <summary>
/// A client connected to a <see cref="GrpcServer"/>; disposing it closes the connection.
/// </summary>
public interface IGrpcClient : IAsyncDisposable
{
}
