// Stand-in for the maker's web API helpers: retries a call that failed for want of a connection
// (an HTTP request error or a timeout), waiting 0.5 s, 1 s, ... between tries; an answer from the
// server, such as problem details, is not retried.
namespace WelvoTec.Web.Client.Helpers;

public static class WebApiHelper
{
    public static async Task<T> RetryAsync<T>(Func<Task<T>> call, int tries, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(call);
        ArgumentOutOfRangeException.ThrowIfLessThan(tries, 1);
        for (var attempt = 1; ; attempt++)
        {
            try
            {
                return await call().ConfigureAwait(false);
            }
            catch (Exception ex) when (attempt < tries && IsTransient(ex, cancellationToken))
            {
                await Task.Delay(TimeSpan.FromMilliseconds(500 << (attempt - 1)), cancellationToken).ConfigureAwait(false);
            }
        }
    }

    public static Task RetryAsync(Func<Task> call, int tries, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(call);
        return RetryAsync(async () =>
        {
            await call().ConfigureAwait(false);
            return true;
        }, tries, cancellationToken);
    }

    private static bool IsTransient(Exception exception, CancellationToken cancellationToken)
        => exception is HttpRequestException || exception is TaskCanceledException && !cancellationToken.IsCancellationRequested;
}
