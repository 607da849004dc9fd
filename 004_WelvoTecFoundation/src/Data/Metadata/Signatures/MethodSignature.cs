/*
 * Holds a method signature: its header, generic parameter count, required parameter count, return
 * type and parameter types. The constructor checks the counts. Attach records the module and then
 * attaches the return type followed by each parameter type, so the whole element tree ends up
 * bound to one module.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection.Metadata;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class MethodSignature : Signature
{
    public MethodSignature(
        SignatureHeader header,
        int genericParameterCount,
        int requiredParameterCount,
        SignatureElement returnType,
        IEnumerable<SignatureElement> parameterTypes) : base(header)
    {
        if (genericParameterCount < 0)
        {
            throw Argument.Negative(genericParameterCount, "genericParameterCount");
        }

        if (requiredParameterCount < 0)
        {
            throw Argument.Negative(requiredParameterCount, "requiredParameterCount");
        }

        ArgumentNullException.ThrowIfNull(parameterTypes);

        GenericParameterCount = genericParameterCount;
        RequiredParameterCount = requiredParameterCount;
        ReturnType = returnType ?? throw new ArgumentNullException("returnType");
        ParameterTypes = parameterTypes.ToReadOnlyCollection();

        // The check uses the copied collection, so the count matches what is stored. Example:
        // three parameter types with requiredParameterCount 4 throws, while 3 or fewer, including
        // 0, is accepted.
        if (requiredParameterCount > ParameterTypes.Count)
        {
            throw new ArgumentOutOfRangeException(
                "requiredParameterCount",
                requiredParameterCount,
                "Number of required parameters is greater than number of available parameters.");
        }
    }

    public int GenericParameterCount { get; }

    public int RequiredParameterCount { get; }

    public SignatureElement ReturnType { get; }

    public ReadOnlyCollection<SignatureElement> ParameterTypes { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        // Each element can be attached only once, so a node shared between the return type and a
        // parameter type makes the second Attach throw.
        ReturnType.Attach(module);

        foreach (var parameterType in ParameterTypes)
        {
            parameterType.Attach(module);
        }
    }
}
