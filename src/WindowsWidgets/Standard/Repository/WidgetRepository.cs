/*
 * Resolves query objects from a child container that holds the widget database context.
 */
using Unity;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Repository
{
    public class WidgetRepository(IUnityContainer unityContainer, string connectionString) : IWidgetRepository
    {
        /// <summary>
        /// The child keeps these registrations out of the parent. It shares one WidgetContext,
        /// built here so the table exists at once, and each GetQuery call builds a new
        /// ExtensionInstanceQuery.
        /// </summary>
        private readonly IUnityContainer UnityContainer = unityContainer.CreateChildContainer()
            .RegisterInstance<IWidgetContext>(new WidgetContext(connectionString))
            .RegisterType<IExtensionInstanceQuery, ExtensionInstanceQuery>();

        public T GetQuery<T>() => UnityContainer.Resolve<T>();
    }
}
