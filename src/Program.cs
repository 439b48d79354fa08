/*
 * Starts a widget extension process and runs it until it exits. Main fills a Unity container from
 * the encrypted JSON argument, starts the IPC server in the background, shows a WidgetWindow with
 * a splash view model, then loads resources, assemblies and saved data on a worker thread before
 * swapping in WidgetViewModel. The static container and the IsLoaded flag are shared by every
 * handler below. Saving to the widget repository happens on a timer tick and when the window is
 * deactivated, and teardown happens on process exit; each of these does its work only after
 * loading has finished.
 */
using ExtensionHosting;
using ExtensionHosting.Models;
using ExtensionHosting.Models.Extension.Core;
using ExtensionHosting.Models.Extension.Interfaces;
using ExtensionHosting.Models.IPC.Client;
using ExtensionHosting.Models.IPC.Interfaces;
using ExtensionHosting.Models.IPC.Server;
using ExtensionHosting.Models.Services;
using ExtensionHosting.Models.Services.Interfaces;
using ExtensionHosting.Models.Static;
using ExtensionHosting.Models.Themes.Interfaces;
using ExtensionHosting.ViewModels.Menu;
using ExtensionHosting.ViewModels.Widgets;
using ExtensionHosting.Views.Widgets;
using Newtonsoft.Json;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Core;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Services;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using ExtensionHosting.Wpf.Extensions;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ExtensionHosting.Models.ERRORS;
using WindowsWidgets.Standard.Common.Utilities.Helpers;
using ExtensionHosting.Models.ERRORS.Interfaces;
using WindowsWidgets.Standard.Repository;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;
using WindowsWidgets.Standard.Repository.Maps;
using WindowsWidgets.Standard.Repository.Maps.Interfaces;
using Unity.Lifetime;
using ExtensionHosting.Models.IPC.Interfaces.Client;
using ExtensionHosting.Models.IPC.Interfaces.Server;

namespace ExtensionProcess
{
    internal class Program
    {
        /// <summary>
        /// Set to true by the loader task only after the UI has switched to WidgetViewModel. Until
        /// then, saving and teardown do nothing, because the data and view model they touch do not
        /// exist yet.
        /// </summary>
        private static bool IsLoaded = false;
        /// <summary>
        /// Assigned first thing in Main and read by every static handler, so none of them may run
        /// before Main has created it.
        /// </summary>
        private static IUnityContainer UnityContainer;

        /// <summary>
        /// WPF windows and the Application object need a single-threaded apartment thread, so Main
        /// must keep this attribute.
        /// </summary>
        [STAThread]
        [LoaderOptimization(LoaderOptimization.DomainMask)]
        private static void Main(string[] args)
        {
            try
            {
                // Subscribed before anything else so that the Environment.Exit call at the end of
                // Main also runs teardown.
                AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;

                UnityContainer = new UnityContainer();
                //Extension.............

                UnityContainer.RegisterSingleton<App>();
                // App is a singleton, so this same instance later gets the new resources and runs
                // the message loop.
                UnityContainer.Resolve<App>().UnityContainer = UnityContainer;

                //ViewModel-------------------
                UnityContainer.RegisterSingleton<SplashScreenViewModel>();
                // Registration order matters below: later lines resolve IExtensionArguments and
                // IFileService while registering, so those registrations must stay earlier than
                // the lines that use them.
                UnityContainer.RegisterSingleton<WidgetWindow>();
                //Mapping----
                UnityContainer.RegisterSingleton<IMapping, Mapping>();
                //Args----
                UnityContainer.RegisterInstance<IExtensionArguments>(JsonConvert.DeserializeObject<ExtensionArguments>(BasicHashFunction.Decrypt(args[0])));

                //Service-------------------------
                UnityContainer.RegisterSingleton<IWindowService, WindowService>();
                UnityContainer.RegisterSingleton<IWindowCheckerService, WindowCheckerService>();
                UnityContainer.RegisterSingleton<IWindowsUserSessionService, WindowsUserSessionService>();
                UnityContainer.RegisterSingleton<IFileService, FileService>();
                UnityContainer.RegisterSingleton<IPluginAssemblyLoadContext, PluginAssemblyLoadContext>();
                UnityContainer.RegisterSingleton<IExtensionAssemblyLoader, ExtensionAssemblyLoader>();

                UnityContainer.RegisterSingleton<IExtensionResourceDictionaryLoader, ExtensionResourceDictionaryLoader>();
                UnityContainer.RegisterSingleton<IWidgetFunctions, WidgetFunctions>();
                //IPC-----------
                UnityContainer.RegisterSingleton<IClientIPCCaller<ILauncherFunctions>, ClientIPCCaller<ILauncherFunctions>>();
                // The server is built at once with the extension identifier and registered as an
                // instance, so the server started in the background task is the one terminated at
                // exit.
                UnityContainer.RegisterInstance<IHostIPCServer>(new HostIPCServer<IWidgetFunctions>(UnityContainer, UnityContainer.Resolve<IExtensionArguments>().ExtensionIdentifier));

                // The value CreateFileIfNotExists returns is placed after "Data Source=". For a
                // LocalAppDataPath of C:\X, the file it is given is C:\X\Data\WidgetData.db.
                UnityContainer.RegisterInstance<IWidgetRepository>(new WidgetRepository(UnityContainer, $"Data Source={UnityContainer.Resolve<IFileService>().CreateFileIfNotExists(Path.Combine(UnityContainer.Resolve<IExtensionArguments>().LocalAppDataPath, "Data", "WidgetData.db"))}"));

                //Common-----
                UnityContainer.RegisterSingleton<IMemoryOptimizationService, MemoryOptimizationService>();
                // ContainerControlledLifetimeManager keeps this one constants object shared across
                // all resolves. LogDisplayName comes from the catalog's package family name.
                UnityContainer.RegisterInstance(typeof(ICommonConstants), new CommonConstants()
                {
                    IsBetaRelease = false,
                    LogDisplayName = UnityContainer.Resolve<IExtensionArguments>().WidgetExtensionCatalog.PackageFamilyName,
                    CommonHostEndpoint = "IWidgetHostFunctionsEndpoint",
                    TrustedPackageFamilyNames = new string[] { "48405QuabeZa.ProWidgetsforWidgetsLauncher_agy8jafheqhng", "48405QuabeZa.WidgetLauncherBeta_agy8jafheqhng", "48405QuabeZa.WidgetsFree_agy8jafheqhng" },
                    SupportedNetVersions = new string[] { "netcoreapp3.0" }
                }, new ContainerControlledLifetimeManager());
                // Registered last, so an exception thrown during the registrations above finds no
                // logger. The outer catch checks for this case.
                UnityContainer.RegisterSingleton<IErrorLogService, ErrorLogService>();


                // Started without awaiting so Main can go on to build the window; a failure inside
                // this task is logged.
                Task.Run(async () =>
                {
                    //Server---------------------------
                    await UnityContainer.Resolve<IHostIPCServer>().CreateServer();
                }).ContinueWith(task => UnityContainer.Resolve<IErrorLogService>().LogException("App Exception", "Widget Server Thread", task.Exception, false), TaskContinuationOptions.OnlyOnFaulted);


                // If the user launched the widget, the splash view model is shown at once.
                // Otherwise the window stays hidden until loading finishes.
                WidgetWindow mainWindow = UnityContainer.Resolve<WidgetWindow>();
                mainWindow.DataContext = UnityContainer.Resolve<SplashScreenViewModel>();
                mainWindow.Topmost = UnityContainer.Resolve<IExtensionArguments>().IsTopMost;
                mainWindow.Deactivated += MainWindow_Deactivated;
                if (UnityContainer.Resolve<IExtensionArguments>().IsUserLaunched)
                {
                    mainWindow.Show();
                    UnityContainer.Resolve<IMemoryOptimizationService>().TryMinimizeMemory();
                }

                // Loading runs off the UI thread so that App.Run below can start pumping messages
                // and draw the splash screen.
                Task.Run(() =>
                {
                    try
                    {
                        // Both loaders must be initialized before GetResourceDictionaries is read
                        // and the resources are applied to the App.
                        UnityContainer.Resolve<IExtensionResourceDictionaryLoader>().Initialize();
                        UnityContainer.Resolve<IExtensionAssemblyLoader>().Initialize();
                        UnityContainer.Resolve<App>().ChangeAppResource(UnityContainer.Resolve<IExtensionResourceDictionaryLoader>().GetResourceDictionaries(),  UnityContainer.Resolve<IExtensionArguments>().SkinExtensionSerializedSettings);


                        // Saved data is loaded before WidgetViewModel is resolved, so the view
                        // model can use it.
                        UnityContainer.Resolve<IWidgetFunctions>().LoadAllSaveableData(UnityContainer.Resolve<IExtensionArguments>().ExtensionIdentifier);

                        // Invoke blocks this worker until the dispatcher runs the delegate, which
                        // can happen only once App.Run is pumping. IsLoaded therefore turns true
                        // only after the UI has switched.
                        mainWindow.Dispatcher.Invoke(() =>
                        {
                            mainWindow.DataContext = UnityContainer.Resolve<WidgetViewModel>();
                            if (!UnityContainer.Resolve<IExtensionArguments>().IsUserLaunched)
                            {
                                mainWindow.Show();
                                UnityContainer.Resolve<IMemoryOptimizationService>().TryMinimizeMemory();
                            }
                        }, DispatcherPriority.Background);
                        IsLoaded = true;
                    }
                    catch (Exception e)
                    {
                        // A failure here leaves IsLoaded false, which turns off periodic saving
                        // and exit teardown.
                        UnityContainer.Resolve<IErrorLogService>().LogException("App Exception", "Widget UI Thread", e, false);
                    }
                });

                // TimerService is resolved as a concrete type, not through a registration. The
                // handler is attached after InitializeTimer(60).
                ITimerService timerService = UnityContainer.Resolve<TimerService>();
                timerService.InitializeTimer(60);
                timerService.OnTimerIntervalTrigger += OnTimer_MinimizeMemoryAndSave;
                UnityContainer.Resolve<App>().Run();
            }
            catch (Exception e)
            {
                // This guards against exceptions thrown before the error log service was
                // registered.
                if (UnityContainer.IsRegistered<IErrorLogService>())
                {
                    UnityContainer.Resolve<IErrorLogService>().LogException("App Exception", "Main Program", e, false);
                }
            }
            // Reached when Run returns or after an error is logged. The exit code is always -1,
            // and the exit raises ProcessExit.
            Environment.Exit(-1);
        }

        /// <summary>
        /// Runs on each timer tick. It trims memory, then writes all saveable data to the
        /// repository under the extension identifier.
        /// </summary>
        private static void OnTimer_MinimizeMemoryAndSave()
        {
            try
            {
                if (IsLoaded)
                {
                    UnityContainer.Resolve<IMemoryOptimizationService>().TryMinimizeMemory();
                    // Guid.Parse throws if ExtensionIdentifier is not a GUID. That error is caught
                    // below and logged, and no data is saved.
                    UnityContainer.Resolve<IWidgetRepository>().GetQuery<IExtensionInstanceQuery>().UpdateWidgetData(Guid.Parse(UnityContainer.Resolve<IExtensionArguments>().ExtensionIdentifier), UnityContainer.Resolve<IWidgetFunctions>().GetAllSaveableData());
                }
            }
            catch (Exception e)
            {
                UnityContainer.Resolve<IErrorLogService>().LogException("App Exception", "Widget Save Thread", e, false);
            }
        }
        //-------------------------
        // Event
        //-------------------------
        private static void MainWindow_Deactivated(object sender, EventArgs e)
        {
            try
            {
                if (IsLoaded)
                {
                    // Saving whenever the window loses activation keeps the stored data current
                    // between timer ticks.
                    UnityContainer.Resolve<IWidgetRepository>().GetQuery<IExtensionInstanceQuery>().UpdateWidgetData(Guid.Parse(UnityContainer.Resolve<IExtensionArguments>().ExtensionIdentifier),
                        UnityContainer.Resolve<IWidgetFunctions>().GetAllSaveableData());
                }
            }
            catch (Exception ex)
            {
                UnityContainer.Resolve<IErrorLogService>().LogException("App Exception", "Widget Save Thread", ex, false);
            }
        }
        /// <summary>
        /// Runs on process exit, including through Environment.Exit, to dispose the widget and stop
        /// the IPC server once loaded.
        /// </summary>
        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            // Before loading has finished, there is no widget view model or loaded state to
            // release, so nothing is torn down.
            if (IsLoaded)
            {
                UnityContainer.Resolve<WidgetViewModel>().Dispose();
                UnityContainer.Resolve<IHostIPCServer>().TerminateServer();
            }
        }
    }
}
