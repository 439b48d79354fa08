/*
 * Runs the host's startup wiring against TestWidget, a widget defined in this assembly, using a
 * fresh temp folder and instance id for each test. Start builds the container and loads the widget
 * and its stored data. The facts then check argument decoding, load-context isolation, saving and
 * reloading through SQLite, the timer, serving data over a named pipe, and ordered error logging.
 */
using ExtensionHosting.Models;
using ExtensionHosting.Models.ERRORS;
using ExtensionHosting.Models.ERRORS.Interfaces;
using ExtensionHosting.Models.Extension.Core;
using ExtensionHosting.Models.Extension.Interfaces;
using ExtensionHosting.Models.IPC.Interfaces;
using ExtensionHosting.Models.IPC.Server;
using ExtensionHosting.Models.Services;
using ExtensionHosting.Models.Static;
using Newtonsoft.Json;
using ServiceWire.NamedPipes;
using System.Runtime.Loader;
using System.Text;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Services;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Common.Utilities.Helpers;
using WindowsWidgets.Standard.Repository;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;
using Xunit;

namespace ExtensionProcess.Tests
{
    /// <summary>
    /// Minimal widget that returns whatever data it was last given and has no view; its data stays
    /// null until LoadSaveableData runs.
    /// </summary>
    public class TestWidget : IWidgetExtension
    {
        private string Data;
        public object View => null;
        public string GetSaveableData() => Data;
        public void LoadSaveableData(string saveableData) => Data = saveableData;
        public void Dispose() { }
    }

    public class ProgramTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, database
        /// and log.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Guid Id = Guid.NewGuid();

        /// <summary>
        /// Property names and order mirror ExtensionArguments, so deserializing and serializing
        /// again reproduces this exact string. AssemblyPath is this test assembly, which makes
        /// TestWidget the extension.
        /// </summary>
        private string Json => JsonConvert.SerializeObject(new { ExtensionIdentifier = Id.ToString(), LocalAppDataPath = Folder, IsTopMost = true, IsUserLaunched = true,
            SkinExtensionSerializedSettings = "{}", WidgetExtensionCatalog = new { PackageFamilyName = "Test", AssemblyPath = typeof(TestWidget).Assembly.Location } });

        // Joins and loads the classes as Program.Main does.
        private IUnityContainer Start()
        {
            // Base64-encodes the JSON and decodes it again with Decrypt, so the arguments pass
            // through Decrypt before deserialization.
            IUnityContainer container = new UnityContainer()
                .RegisterInstance<IExtensionArguments>(JsonConvert.DeserializeObject<ExtensionArguments>(BasicHashFunction.Decrypt(Convert.ToBase64String(Encoding.UTF8.GetBytes(Json)))))
                .RegisterSingleton<IFileService, FileService>()
                .RegisterSingleton<IPluginAssemblyLoadContext, PluginAssemblyLoadContext>()
                .RegisterSingleton<IExtensionAssemblyLoader, ExtensionAssemblyLoader>()
                .RegisterSingleton<IWidgetFunctions, WidgetFunctions>()
                .RegisterSingleton<IErrorLogService, ErrorLogService>()
                .RegisterInstance<ICommonConstants>(new CommonConstants { LogDisplayName = "Test" });
            // Registered after the other services because it needs the container and the file
            // service; the database ends up at Folder\Data\WidgetData.db.
            container.RegisterInstance<IWidgetRepository>(new WidgetRepository(container, $"Data Source={container.Resolve<IFileService>().CreateFileIfNotExists(Path.Combine(Folder, "Data", "WidgetData.db"))}"));
            // Must come before the next line, which reads WidgetExtension.
            container.Resolve<IExtensionAssemblyLoader>().Initialize();
            // On a first start no row exists, so the widget receives null.
            container.Resolve<IWidgetFunctions>().LoadAllSaveableData(Id.ToString());
            return container;
        }

        private static IWidgetExtension Widget(IUnityContainer container) => container.Resolve<IExtensionAssemblyLoader>().WidgetExtension;

        [Fact]
        public void Start_DecodesTheLaunchersArgument()
        {
            Assert.Equal(Json, JsonConvert.SerializeObject(Start().Resolve<IExtensionArguments>()));
        }

        [Fact]
        public void Load_CreatesTheWidgetInItsOwnContext_WithNullWhenNothingIsStored()
        {
            IUnityContainer container = Start();
            // The widget's assembly belongs to the plugin load context, not the default one.
            Assert.IsType<PluginAssemblyLoadContext>(AssemblyLoadContext.GetLoadContext(Widget(container).GetType().Assembly));
            Assert.Null(Widget(container).GetSaveableData());
            // The arguments instance is shared, so changing its path sends the next Initialize to
            // a file that does not exist.
            container.Resolve<IExtensionArguments>().WidgetExtensionCatalog.AssemblyPath = Path.Combine(Folder, "Missing.dll");
            Assert.Throws<FileNotFoundException>(container.Resolve<IExtensionAssemblyLoader>().Initialize);
        }

        [Fact]
        public void Save_InsertsThenReplacesTheDataTheNextStartLoads_EachTimerInterval()
        {
            IUnityContainer container = Start();
            // Each pass saves the data, then a fresh Start on the same folder must load it; the
            // second pass shows that the stored row is replaced.
            foreach (string data in new[] { "first", "second" })
            {
                Widget(container).LoadSaveableData(data);
                // Reads the data through IWidgetFunctions, as the pipe would, and upserts it under
                // this instance's id.
                container.Resolve<IWidgetRepository>().GetQuery<IExtensionInstanceQuery>().UpdateWidgetData(Id, container.Resolve<IWidgetFunctions>().GetAllSaveableData());
                Assert.Equal(data, Widget(Start()).GetSaveableData());
            }
            ManualResetEventSlim triggered = new();
            TimerService timerService = new();
            // Uses a one-second interval; the handler attached after starting still fires, and the
            // wait allows up to ten seconds.
            timerService.InitializeTimer(1);
            timerService.OnTimerIntervalTrigger += triggered.Set;
            Assert.True(triggered.Wait(10000));
        }

        [Fact]
        public async Task Serve_TheLauncherGetsTheWidgetsDataOnThePipe()
        {
            IUnityContainer container = Start();
            Widget(container).LoadSaveableData("served");
            // The pipe is named after the instance id, and the server resolves the WidgetFunctions
            // singleton that Start registered.
            HostIPCServer<IWidgetFunctions> server = new(container, Id.ToString());
            await server.CreateServer();
            using NpClient<IWidgetFunctions> launcher = new(new NpEndPoint(Id.ToString(), 5000), null, null);
            // The call crosses the pipe and returns the data loaded into the widget above.
            Assert.Equal("served", launcher.Proxy.GetAllSaveableData());
            server.TerminateServer();
        }

        [Fact]
        public void Errors_AreAppendedInOrderToTheLogFile()
        {
            IErrorLogService errorLogService = Start().Resolve<IErrorLogService>();
            errorLogService.LogException("App Exception", "Widget UI Thread", new Exception("first failure"), false);
            errorLogService.LogException("App Exception", "Widget Save Thread", new Exception("second failure"), false);
            // (?s) lets . match newlines, so the pattern checks both entries and their order
            // across lines.
            Assert.Matches("(?s)App Exception - Widget UI Thread.*first failure.*App Exception - Widget Save Thread.*second failure",
                File.ReadAllText(Path.Combine(Folder, "Logs", "Test.log")));
        }
    }
}
