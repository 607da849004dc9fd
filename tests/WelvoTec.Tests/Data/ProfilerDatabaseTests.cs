/*
 * Exercises ProfilerDatabase end to end on files in a temporary directory that each test instance
 * creates and Dispose deletes. One test writes a process, a thread, a header flag and a module
 * with embedded symbols in one write transaction. It then copies the file and checks both a reopen
 * that shares the loaded objects and a fresh reopen. The other tests check that AsyncDataWriter
 * fails the flush of a failed batch and keeps writing, that a cancelled temporary id table is
 * dropped, and that Open refuses foreign format versions and files that are not databases.
 */
using System.Reflection;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Tests.Data;

public class ProfilerDatabaseTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own directory and file
    /// names never collide between tests.
    /// </summary>
    private readonly string directory = Directory.CreateTempSubdirectory("welvotec-data-").FullName;

    public void Dispose() => Directory.Delete(directory, recursive: true);

    [Fact]
    public void CreatedDatabase_IsWrittenSavedAsCopyAndReopened()
    {
        var database = ProfilerDatabase.Create(Path.Combine(directory, "session.wtp"));
        using (var connection = database.OpenConnection())
        using (var transaction = connection.BeginTransaction(LockMode.Write))
        {
            connection.ExecuteNonQuery("insert into Processes (Id, SystemProcessId, ExecutablePath) values (@Id, @SystemProcessId, @ExecutablePath)",
                new { Id = 1, SystemProcessId = 4711, ExecutablePath = "/app/app.exe" });
            connection.ExecuteNonQuery("insert into Threads (Id, ProcessId, SystemThreadId, CreationTime, Name) values (1, 1, 12, 0, null)");
            // The thread was inserted with a null name, so reading Main back later proves this
            // parameterised update reached the file.
            connection.ExecuteNonQuery("update Threads set Name = @Name where Id = @ThreadId", new { Name = "Main", ThreadId = 1 });
            connection.Headers.HitCountsAvailable = true;

            // A module whose symbols are embedded: its file blob is its symbol store.
            using (var module = File.OpenRead(typeof(ProfilerDatabaseTests).Assembly.Location))
                connection.ExecuteNonQuery("insert into Modules (Id, FileName, FileBlobId) values (1, @FileName, @FileBlobId)",
                    new { FileName = module.Name, FileBlobId = connection.CreateBlob(module) });
            // The symbol store row has no file name, because the store is the module's own blob.
            connection.ExecuteNonQuery("insert into SymbolStores (Format, FileName) values (@Format, null)", new { Format = SymbolFormat.PortableEmbedded });
            // LastInsertRowId is read straight after the SymbolStores insert; any insert in
            // between would link the module to the wrong row.
            connection.ExecuteNonQuery("update Modules set SymbolStoreId = @Id where Id = 1", new { Id = connection.LastInsertRowId });
            transaction.Commit();
        }

        // Saving copies the file and opens the copy with the objects already loaded.
        var savePath = Path.Combine(directory, "saved.wtp");
        // Clears the target path first, so the copy never meets a file left behind by an earlier
        // run.
        ProfilerDatabase.Delete(savePath);
        ProfilerDatabase.Copy(database.FileName, savePath);
        // Passing database.Objects hands the already loaded objects to the copy; the Assert.Same
        // below checks that it is the very same instance.
        var saved = ProfilerDatabase.Open(savePath, database.Objects);
        // Opening without objects reads the copy from scratch, so the checks that follow prove the
        // data reached the file itself.
        var reopened = ProfilerDatabase.Open(savePath);

        using var savedConnection = reopened.OpenConnection();
        var process = savedConnection.ExecuteQuery<ProcessRow>("select * from Processes where Id = @Id", new { Id = 1 }).Single();
        Assert.Equal((4711, "/app/app.exe"), (process.SystemProcessId, process.ExecutablePath));
        var thread = savedConnection.ExecuteQuery<ThreadRow>("select * from Threads where Id = @Id", new { Id = 1 }).Single();
        Assert.Equal((1L, 12, "Main"), (thread.ProcessId, thread.SystemThreadId, thread.Name));
        Assert.True(savedConnection.Headers.HitCountsAvailable);
        Assert.Same(database.Objects, saved.Objects);

        // Module id 1 is the row inserted above; GetMethod looks up the running test method by its
        // metadata token, so sequence points exist only if the test assembly carries embedded
        // portable symbols.
        using var symbols = new SymbolStoreProvider(savedConnection, new SymbolReaderFactory()).TryCreateSymbolReader(1);
        Assert.Equal(SymbolFormat.PortableEmbedded, symbols.SymbolFormat);
        Assert.NotEmpty(symbols.GetMethod(MethodBase.GetCurrentMethod()!.MetadataToken)!.GetSequencePoints());
    }

    [Fact]
    public async Task AsyncDataWriter_FailsTheFlushOfAFailedBatchAndGoesOnWriting()
    {
        var database = ProfilerDatabase.Create(Path.Combine(directory, "writer.wtp"));
        await using var writer = new AsyncDataWriter(database);

        await writer.EnqueueAsync(_ => throw new InvalidOperationException("write failed"));
        // WaitAsync bounds the wait at ten seconds, so a flush that never completes fails the test
        // instead of hanging it.
        await Assert.ThrowsAsync<InvalidOperationException>(() => writer.FlushAsync().WaitAsync(TimeSpan.FromSeconds(10)));

        // A batch queued after the failure must still be written, which the count of exactly one
        // row checks.
        await writer.EnqueueAsync(connection => connection.ExecuteNonQuery("insert into Processes (Id, SystemProcessId, ExecutablePath) values (1, 4711, 'app')"));
        await writer.FlushAsync().WaitAsync(TimeSpan.FromSeconds(10));
        using var connection = database.OpenConnection();
        Assert.Equal(1L, connection.ExecuteScalar<long>("select count(*) from Processes"));
    }

    [Fact]
    public void CreateTemporaryIdTable_DropsTheTableWhenTheInsertIsCancelled()
    {
        var database = ProfilerDatabase.Create(Path.Combine(directory, "ids.wtp"));
        using var connection = database.OpenConnection();

        // The token is already cancelled, so creating the table with id 1 never completes and must
        // throw.
        Assert.ThrowsAny<OperationCanceledException>(() => connection.CreateTemporaryIdTable("Ids", [1L], new CancellationToken(canceled: true)));

        // Creating a table of the same name succeeds only if the cancelled call dropped its table;
        // disposing drops this one again.
        using (connection.CreateTemporaryIdTable("Ids", [1L, 2L]))
            Assert.Equal(2L, connection.ExecuteScalar<long>("select count(*) from Ids"));
    }

    [Fact]
    public void Open_RefusesOtherFormatVersionsAndOtherFiles()
    {
        var database = ProfilerDatabase.Create(Path.Combine(directory, "old.wtp"));
        using (var connection = database.OpenConnection())
            connection.Headers.FormatVersion = 1;

        var exception = Assert.Throws<ProfilerDatabaseFormatException>(() => ProfilerDatabase.Open(database.FileName));
        // The exception carries the version it found in the file, here the 1 written above.
        Assert.Equal(1, exception.FormatVersion);

        var textFile = Path.Combine(directory, "text.wtp");
        // The text is long enough to cover a header, so the refusal comes from its content and not
        // from the file being too short.
        File.WriteAllText(textFile, "This is not a database, but a text long enough to fill the header of one.....");
        Assert.Throws<ProfilerDatabaseFormatException>(() => ProfilerDatabase.Open(textFile));
    }
}
