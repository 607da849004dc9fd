/*
 * A delegate that creates an exception grid tree for a given session database.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations;

delegate IExceptionGridTree ExceptionGridTreeFactory(ISessionDatabase database);
