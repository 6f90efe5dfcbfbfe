// Stand-in for the Xamarin.Forms platform that a phone head brings: no registry serves one that runs
// here. It runs everything at once on the calling thread; members that nothing here calls throw.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DralaDex.Host
{
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => "Console";

        // What the action awaits resumes on the phone's main thread, which the screen waits for.
        public void BeginInvokeOnMainThread(Action action)
        {
            SynchronizationContext caller = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(MainThread.Instance);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(caller);
            }
        }

        public Ticker CreateTicker() => throw new NotSupportedException();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => new ImageStore();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    }

    // The phone's main thread as far as the screen needs it: an async action started on it is
    // pending until it ends, and Settle waits until none is.
    class MainThread : SynchronizationContext
    {
        public static readonly MainThread Instance = new MainThread();

        private int pending;

        public override void OperationStarted() => Interlocked.Increment(ref pending);

        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        public void Settle() => SpinWait.SpinUntil(() => Volatile.Read(ref pending) == 0);
    }

    // UriImageSource makes sure of its cache folder here; this platform loads no pictures to cache.
    class ImageStore : IIsolatedStorageFile
    {
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);

        public Task CreateDirectoryAsync(string path) => throw new NotSupportedException();

        public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }

    // Application reads the platform's system styles from here; this platform has none.
    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
