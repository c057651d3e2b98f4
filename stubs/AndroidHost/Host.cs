/*
 * Stand-in for the Android device and the app's Android head, which are not built here. It gives
 * Xamarin.Forms platform services that report Android and run a main loop on one thread, registers
 * a push-service stand-in with a generated token, points the app at the rates server, creates the
 * real App and prints its current screen as text. Opening an address prints it; a fb: link throws,
 * as on a device without that app.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using Exchange.Xamarin;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost;

public class Host : IPlatformServices, IPushNotificationService, ISystemResourcesProvider
{
    readonly BlockingCollection<Action> _queue = new();
    readonly StringBuilder _log = new();
    readonly Thread _mainThread;
    DateTime _lastWork = DateTime.UtcNow;
    int _running;
    App _app = null!;

    public string Token { get; private set; } = Guid.NewGuid().ToString("N");
    public event EventHandler<string>? TokenRefreshed;

    /// <summary>
    /// Starts the app against the rates server at serverUrl; the country lookups go to
    /// lookupUrl, by default the same server.
    /// </summary>
    public Host(string serverUrl, string? lookupUrl = null)
    {
        lookupUrl ??= serverUrl;
        App.ApiUrl = serverUrl.TrimEnd('/') + "/dapi/";
        App.PublicIpUrl = lookupUrl.TrimEnd('/') + "/ip";
        App.GeolocationUrl = lookupUrl.TrimEnd('/') + "/geo";
        Device.PlatformServices = this;
        DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
        DependencyService.RegisterSingleton<IPushNotificationService>(this);
        _mainThread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new MainLoopContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                // An exception from a queued action is only logged and the loop goes on to the
                // next action, whereas an unhandled exception on Android's main thread ends the
                // app.
                try { action(); }
                catch (Exception e) { Log(e.ToString()); }
                _lastWork = DateTime.UtcNow;
            }
        }) { IsBackground = true };
        _mainThread.Start();
        BeginInvokeOnMainThread(() =>
        {
            _app = new App();
            _app.SendStart();
        });
    }

    /// <summary>
    /// Carries out one typed command, waits until the app has gone quiet and returns what was
    /// printed since the last command, followed by the screen.
    /// </summary>
    public string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var number = words.Length > 1 && int.TryParse(words[1], out var n) ? n : 0;
        BeginInvokeOnMainThread(() =>
        {
            switch (words.FirstOrDefault())
            {
                case "tap":
                    CurrentPage.ToolbarItems[number - 1].Command.Execute(null);
                    break;
                case "tab":
                    var tabbed = (TabbedPage)CurrentPage;
                    tabbed.CurrentPage = tabbed.Children[number - 1];
                    break;
                case "back":
                    _app.MainPage.Navigation.PopAsync();
                    break;
                case "resume":
                    _app.SendResume();
                    break;
                case "token":
                    Token = Guid.NewGuid().ToString("N");
                    Log("token: " + Token);
                    TokenRefreshed?.Invoke(this, Token);
                    break;
                case "show":
                case null:
                    break;
                default:
                    Log("commands: tap N, tab N, back, resume, token, show, quit");
                    break;
            }
        });
        WaitUntilQuiet();
        var printed = new TaskCompletionSource<string>();
        BeginInvokeOnMainThread(() =>
        {
            var screen = new StringBuilder();
            lock (_log)
            {
                screen.Append(_log);
                _log.Clear();
            }
            PrintScreen(screen);
            printed.SetResult(screen.ToString());
        });
        return printed.Task.Result;
    }

    void WaitUntilQuiet()
    {
        var until = DateTime.UtcNow.AddSeconds(30);
        do Thread.Sleep(100);
        while ((_queue.Count > 0 || _running > 0 || DateTime.UtcNow - _lastWork < TimeSpan.FromMilliseconds(700)) && DateTime.UtcNow < until);
    }

    void Log(string line)
    {
        lock (_log) _log.AppendLine(line);
    }

    Page CurrentPage => ((NavigationPage)_app.MainPage).CurrentPage;

    void PrintScreen(StringBuilder screen)
    {
        var page = CurrentPage;
        screen.AppendLine($"== {page.Title} ==");
        if (page is TabbedPage tabbed)
        {
            screen.AppendLine("tabs: " + string.Join("  ", tabbed.Children.Select((tab, i) =>
                tab == tabbed.CurrentPage ? $"[{i + 1} {tab.Title}]" : $"{i + 1} {tab.Title}")));
            page = tabbed.CurrentPage;
        }
        screen.AppendLine("toolbar: " + string.Join("  ", CurrentPage.ToolbarItems.Select((item, i) => $"{i + 1} {item.Text}")));
        PrintElement(page, screen);
    }

    static void PrintElement(Element element, StringBuilder screen)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        if (element is Label { Text: { Length: > 0 } text })
            screen.AppendLine(text);
        if (element is RadCartesianChart chart)
        {
            foreach (var (series, number) in chart.Series.Select((series, i) => (series, i + 1)))
            {
                var points = (series.ItemsSource ?? Array.Empty<object>()).Cast<object>().Select(point =>
                    $"{Read(point, series.CategoryBinding):yyyy-MM-dd} {Read(point, series.ValueBinding)}");
                screen.AppendLine($"series {number}: " + string.Join(", ", points));
            }
        }
        foreach (var child in ((IElementController)element).LogicalChildren)
            PrintElement(child, screen);
    }

    static object? Read(object item, string property) => item.GetType().GetProperty(property)?.GetValue(item);

    public static void Main(string[] args)
    {
        var host = new Host(args.Length > 0 ? args[0] : "http://127.0.0.1:5080", args.Length > 1 ? args[1] : null);
        Console.Write(host.Run("show"));
        string? line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(host.Run(line.Trim()));
    }

    // The main loop's synchronization context, so awaits on the main thread come back to it. It
    // counts the async void handlers still running (the app's refreshes), so a command waits for
    // them.
    class MainLoopContext(Host host) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object? state) => host.BeginInvokeOnMainThread(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref host._running);
        public override void OperationCompleted() => Interlocked.Decrement(ref host._running);
    }

    // Platform services.
    public string RuntimePlatform => Device.Android;
    public bool IsInvokeRequired => Thread.CurrentThread != _mainThread;
    /// <summary>
    /// Always Light, whereas a real device reports the theme the user has chosen.
    /// </summary>
    public OSAppTheme RequestedTheme => OSAppTheme.Light;
    public void BeginInvokeOnMainThread(Action action) => _queue.Add(action);
    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

    public void OpenUriAction(Uri uri)
    {
        if (uri.Scheme == "fb")
            throw new InvalidOperationException("No app takes " + uri);
        // The address is only logged, where Android would hand it to the app that handles it.
        Log("open: " + uri);
    }

    /// <summary>
    /// An empty dictionary, so none of the Device.Styles keys that Xamarin.Forms on Android fills
    /// in can be resolved here.
    /// </summary>
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();

    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Caption => 12,
        NamedSize.Medium or NamedSize.Subtitle => 16,
        NamedSize.Large => 22,
        NamedSize.Title => 24,
        _ => 14,
    };

    // Not used by this app's pages.
    public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    /// <summary>
    /// These members and StartTimer throw, while the Android platform services run timers and
    /// tickers, hash strings, measure native views and fetch streams.
    /// </summary>
    public Ticker CreateTicker() => throw new NotSupportedException();
    public string GetHash(string input) => throw new NotSupportedException();
    public string GetMD5Hash(string input) => throw new NotSupportedException();
    public Color GetNamedColor(string name) => throw new NotSupportedException();
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
    public void QuitApplication() => throw new NotSupportedException();
}
