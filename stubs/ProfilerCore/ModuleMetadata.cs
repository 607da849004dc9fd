// Part of the stand-in for the native profiler core: describes a loaded module as the core does.
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using Google.Protobuf;
using WelvoTec.Foundation.Data.Metadata.Serialization;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.ProfilerCore;

/// <summary>
/// Reads a module file with System.Reflection.Metadata into an AddModule request: its identity and
/// one closed batch of metadata (the AssemblyDefinition, TypeRefs, TypeDefs, MethodDefs with their
/// signatures, and Params), in the shapes of metadata.proto.
/// </summary>
internal static class ModuleMetadata
{
    public static AddModuleRequest CreateAddModuleRequest(string fileName)
    {
        using var peReader = new PEReader(File.OpenRead(fileName));
        var reader = peReader.GetMetadataReader();
        var module = reader.GetModuleDefinition();
        var request = new AddModuleRequest
        {
            FileName = fileName,
            ModuleVersionId = ByteString.CopyFrom(reader.GetGuid(module.Mvid).ToByteArray()),
            Name = reader.GetString(module.Name),
            BuiltForRuntimeVersion = reader.MetadataVersion,
        };

        if (reader.IsAssembly)
        {
            var assembly = reader.GetAssemblyDefinition();
            request.AssemblyDefinitionToken = MetadataTokens.GetToken(EntityHandle.AssemblyDefinition);
            request.Metadata.Add(new MetadataMessage
            {
                Token = (uint)request.AssemblyDefinitionToken,
                AssemblyDefinition = new AssemblyDefinitionMessage
                {
                    HashAlgorithm = (AssemblyHashAlgorithm)assembly.HashAlgorithm,
                    MajorVersion = (uint)assembly.Version.Major,
                    MinorVersion = (uint)assembly.Version.Minor,
                    BuildNumber = (uint)assembly.Version.Build,
                    RevisionNumber = (uint)assembly.Version.Revision,
                    Flags = (uint)assembly.Flags,
                    PublicKey = ByteString.CopyFrom(reader.GetBlobBytes(assembly.PublicKey)),
                    Name = reader.GetString(assembly.Name),
                    Culture = reader.GetString(assembly.Culture),
                },
            });
        }

        foreach (var handle in reader.TypeReferences)
        {
            var type = reader.GetTypeReference(handle);
            request.Metadata.Add(new MetadataMessage
            {
                Token = (uint)MetadataTokens.GetToken(handle),
                TypeReference = new TypeReferenceMessage
                {
                    RawName = GetRawName(reader, type.Namespace, type.Name),
                    ResolutionScopeToken = GetToken(type.ResolutionScope),
                },
            });
        }

        foreach (var handle in reader.TypeDefinitions)
        {
            var type = reader.GetTypeDefinition(handle);
            request.Metadata.Add(new MetadataMessage
            {
                Token = (uint)MetadataTokens.GetToken(handle),
                TypeDefinition = new TypeDefinitionMessage
                {
                    RawName = GetRawName(reader, type.Namespace, type.Name),
                    Attributes = (uint)type.Attributes,
                    EnclosingTypeToken = GetToken(type.GetDeclaringType()),
                },
            });
        }

        foreach (var handle in reader.MethodDefinitions)
        {
            var method = reader.GetMethodDefinition(handle);
            int token = MetadataTokens.GetToken(handle);
            request.Metadata.Add(new MetadataMessage
            {
                Token = (uint)token,
                MethodDefinition = new MethodDefinitionMessage
                {
                    DeclaringTypeToken = (uint)MetadataTokens.GetToken(method.GetDeclaringType()),
                    Name = reader.GetString(method.Name),
                    Attributes = (uint)method.Attributes,
                    ImplementationAttributes = (uint)method.ImplAttributes,
                    RelativeVirtualAddress = (uint)method.RelativeVirtualAddress,
                    Signature = SignatureMessageProvider.ToMessage(method.DecodeSignature(SignatureMessageProvider.Instance, null)),
                },
            });

            foreach (var parameterHandle in method.GetParameters())
            {
                var parameter = reader.GetParameter(parameterHandle);
                request.Metadata.Add(new MetadataMessage
                {
                    Token = (uint)MetadataTokens.GetToken(parameterHandle),
                    Parameter = new ParameterMessage
                    {
                        ParentToken = (uint)token,
                        SequenceNumber = (uint)parameter.SequenceNumber,
                        Name = reader.GetString(parameter.Name),
                        Attributes = (uint)parameter.Attributes,
                    },
                });
            }
        }

        return request;
    }

    /// <summary>
    /// An absent token travels as 0 (a nil handle would still carry its table).
    /// </summary>
    private static uint GetToken(EntityHandle handle) => handle.IsNil ? 0 : (uint)MetadataTokens.GetToken(handle);

    /// <summary>
    /// The raw name the metadata API gives: "Namespace.Name", or the bare name without a namespace.
    /// </summary>
    private static string GetRawName(MetadataReader reader, StringHandle @namespace, StringHandle name)
        {
        string ns = reader.GetString(@namespace);
        return ns.Length == 0 ? reader.GetString(name) : ns + "." + reader.GetString(name);
    }
}
