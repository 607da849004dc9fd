/*
 * Metadata lookups by kind: generic parameters, parameters or custom attributes.
 */
namespace WelvoTec.Foundation.Data.Metadata;

public enum MetadataLookupType
{
    GenericParameters,
    Parameters,
    CustomAttributes
}
