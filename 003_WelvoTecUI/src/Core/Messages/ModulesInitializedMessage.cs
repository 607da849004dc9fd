/*
 * Empty class with no data; only its type carries meaning.
 */
namespace WelvoTec.UI.Core.Messages;

internal class ModulesInitializedMessage
{
}
