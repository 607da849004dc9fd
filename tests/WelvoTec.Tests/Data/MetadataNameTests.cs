/*
 * Writes hand-built metadata for N.Box`1<T> with the generic method U[] Map<U>(T item, int count)
 * into a new database, then checks that the C#, F# and Visual Basic string generators name the
 * method as read back. Each record is a protobuf message saved as bytes in the Metadata table.
 * Rows in Types and Methods point at those records by Metadata Id, so the Id order of the array
 * below matters. Each test instance has its own temporary directory, which Dispose deletes with
 * everything in it.
 */
using System.Reflection;
using Google.Protobuf;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Metadata.Serialization;
using WelvoTec.Foundation.Data.Metadata.Signatures.Serialization;
using WelvoTec.Foundation.Data.StringGeneration;

namespace WelvoTec.Tests.Data;

public class MetadataNameTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets a fresh directory.
    /// </summary>
    private readonly string directory = Directory.CreateTempSubdirectory("welvotec-data-").FullName;

    public void Dispose() => Directory.Delete(directory, recursive: true);

    /// <summary>
    /// Builds the signature element of a primitive type, here only Int32 for the count parameter.
    /// </summary>
    private static SignatureElementMessage Primitive(PrimitiveTypeCode code) => new() { PrimitiveType = new() { TypeCode = code } };

    [Fact]
    public void GenericMethodFromMetadata_IsNamedInCSharpFSharpAndVisualBasic()
    {
        // N.Box`1<T> { U[] Map<U>(T item, int count) }, as the core describes it.
        const uint type = 0x02000002, method = 0x06000001, typeParameter = 0x2A000001, methodParameter = 0x2A000002;
        // 0x30 is the ECMA-335 calling convention HASTHIS (0x20) with GENERIC (0x10): an instance
        // method with generic parameters. Method parameter index 0 is U and type parameter index 0
        // is T, so the return type reads U[] and the first parameter reads T.
        var signature = new SignatureMessage
        {
            Header = 0x30,
            MethodSignature = new()
            {
                GenericParameterCount = 1,
                RequiredParameterCount = 2,
                ReturnType = new() { SzArrayType = new() { ElementType = new() { GenericMethodParameter = new() { Index = 0 } } } },
                ParameterTypes = { new SignatureElementMessage { GenericTypeParameter = new() { Index = 0 } }, Primitive(PrimitiveTypeCode.Int32) },
            },
        };
        // Row Ids follow the array order (i + 1 below), so the type definition is Metadata row 1
        // and the method definition is row 3. The Types and Methods rows rely on this. Parameter
        // sequence numbers start at 1 because in ECMA-335 the number 0 stands for the return
        // value.
        MetadataMessage[] metadata =
        [
            new() { Token = type, TypeDefinition = new() { RawName = "N.Box`1", Attributes = (uint)TypeAttributes.Public } },
            new() { Token = typeParameter, GenericParameter = new() { ParentToken = type, Index = 0, Name = "T" } },
            new() { Token = method, MethodDefinition = new() { DeclaringTypeToken = type, Name = "Map", Attributes = (uint)MethodAttributes.Public, Signature = signature } },
            new() { Token = methodParameter, GenericParameter = new() { ParentToken = method, Index = 0, Name = "U" } },
            new() { Token = 0x08000001, Parameter = new() { ParentToken = method, SequenceNumber = 1, Name = "item" } },
            new() { Token = 0x08000002, Parameter = new() { ParentToken = method, SequenceNumber = 2, Name = "count" } },
        ];

        var database = ProfilerDatabase.Create(Path.Combine(directory, "metadata.wtp"));
        using (var connection = database.OpenConnection())
        {
            connection.ExecuteNonQuery("insert into Modules (Id, FileName) values (1, '/app/N.dll')");
            // Tokens are stored as int. Every token here is below 0x80000000, so the cast keeps
            // its value.
            connection.ExecuteNonQueries("insert into Metadata (Id, ModuleId, Token, Data) values (@Id, 1, @Token, @Data)",
                metadata.Select((m, i) => new { Id = i + 1, Token = (int)m.Token, Data = m.ToByteArray() }));
            connection.ExecuteNonQuery("insert into Types (Id, BaseTypeId, TypeDefinitionMetadataId) values (1, null, 1)");
            // Methods row 1 belongs to Types row 1 and takes its definition from Metadata row 3,
            // the Map record.
            connection.ExecuteNonQuery("insert into Methods (Id, DeclaringTypeId, MethodDefinitionMetadataId) values (1, 1, 3)");
        }

        // The definition is read through a newly opened database over the file, and Methods[1] is
        // the Methods row with Id 1.
        var definition = ProfilerDatabase.Open(database.FileName).Objects.Methods[1].MethodDefinition;

        // The namespace N and the arity suffix `1 are dropped ("N.Box`1" becomes "Box<T>"), and
        // the return type U[] is not part of the name in any of the three languages.
        Assert.Equal("Box<T>.Map<U>(T item, int count)", new CSharpStringGenerator().FormatMethodDefinition(definition));
        Assert.Equal("Box<'T>.Map<'U>(item: 'T, count: int)", new FSharpStringGenerator().FormatMethodDefinition(definition));
        Assert.Equal("Box(Of T).Map(Of U)(item As T, count As Integer)", new VisualBasicStringGenerator().FormatMethodDefinition(definition));
    }
}
