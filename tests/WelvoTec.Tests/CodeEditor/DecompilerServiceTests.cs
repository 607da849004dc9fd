using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Implementations;
using WelvoTec.UI.Modules.Session.Implementations.Internal;

namespace WelvoTec.Tests.CodeEditor;

public class DecompilerServiceTests
{
    private sealed class Sample
    {
        public int Sum(int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++)
            {
                sum += i;
            }
            return sum;
        }
    }

    [Fact]
    public async Task Decompile_ReadsTheModuleFromTheFileAndMapsEachMethodsILToItsLines()
    {
        // The Guid's N format gives 32 hex digits without hyphens, so runs running at the same
        // time never share a file.
        string path = Path.Combine(Path.GetTempPath(), $"welvotec-{Guid.NewGuid():N}.wtp");
        var database = ProfilerDatabase.Create(path);
        try
        {
            // The module is this test assembly, stored in the file as a recorded session stores it.
            string modulePath = typeof(Sample).Assembly.Location;
            using (var connection = database.OpenConnection())
            using (var file = File.OpenRead(modulePath))
            {
                long blobId = connection.CreateBlob(file);
                connection.ExecuteNonQuery("insert into Modules (Id, FileName, FileBlobId) values (1, @FileName, @FileBlobId)",
                    new { FileName = modulePath, FileBlobId = blobId });
            }

            // Disposed when the try block ends, before finally deletes the file.
            await using var source = new SessionDatabaseSource(database);
            var result = await new DecompilerService().DecompileAsync(source.SessionDatabase, new ProfiledModule(1, null), typeof(Sample).MetadataToken);

            var method = Assert.Single(result.Methods);
            // Metadata tokens come from the compiled assembly, so the expected token is read by
            // reflection rather than written out.
            Assert.Equal(typeof(Sample).GetMethod(nameof(Sample.Sum))!.MetadataToken, method.MethodDefinitionToken);
            // The sequences cover the IL from offset 0 on, in order, and their lines are lines of
            // the decompiled code.
            Assert.Equal(0, method.Sequences[0].Offset);
            Assert.Equal(method.Sequences.OrderBy(s => s.Offset), method.Sequences);
            string[] lines = result.Code.Split('\n');
            // StartLine counts from 1 and the split array from 0, hence the -1. Hidden sequences
            // are skipped because their lines are not checked against the code.
            var visible = method.Sequences.Where(s => !s.IsHidden).Select(s => lines[s.StartLine - 1]).ToList();
            Assert.Contains(visible, line => line.Contains("= 0;"));
            Assert.Contains(visible, line => line.Contains("return"));
        }
        finally
        {
            ProfilerDatabase.Delete(path);
        }
    }
}
