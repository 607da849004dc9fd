/*
 * Marks objects that expose the ProfiledMethod they refer to.
 */
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Calls;

public interface IHasMethod
{
    public ProfiledMethod Method { get; }
}
