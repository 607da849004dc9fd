/*
 * Whether an accessor method belongs to a property or an event.
 */
namespace WelvoTec.Foundation.Data.Metadata;

public enum MethodSemanticsType
{
    Property,
    Event
}
