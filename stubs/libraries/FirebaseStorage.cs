// Stand-in for the Firebase.Storage library: PutAsync copies the stream to
// <FIREBASE_STORAGE_DIR or "<exe folder>/firebase-storage">/<bucket>/<child>/..., reporting progress
// as it copies (in order, on the caller's context if it has one), closes the stream and gives the file:// URL
// of the written object. The copy starts when the task is awaited (after the caller has hooked Progress);
// a missing auth token makes it throw.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class FirebaseStorageOptions
    {
        public Func<Task<string>> AuthTokenAsyncFactory { get; set; }
        public bool ThrowOnCancel { get; set; }
    }

    public class FirebaseStorageProgress
    {
        public int Percentage { get; internal set; }
    }

    public class FirebaseStorageProgressReporter
    {
        readonly SynchronizationContext context = SynchronizationContext.Current;

        public event EventHandler<FirebaseStorageProgress> ProgressChanged;

        internal void Report(int percentage)
        {
            var e = new FirebaseStorageProgress { Percentage = percentage };
            if (context == null) ProgressChanged?.Invoke(this, e);
            else context.Post(_ => ProgressChanged?.Invoke(this, e), null);
        }
    }

    public class FirebaseStorage
    {
        readonly string bucket;
        readonly FirebaseStorageOptions options;

        public FirebaseStorage(string bucket, FirebaseStorageOptions options)
        {
            this.bucket = bucket;
            this.options = options;
        }

        public FirebaseStorageReference Child(string name)
        {
            string root = Environment.GetEnvironmentVariable("FIREBASE_STORAGE_DIR");
            if (string.IsNullOrEmpty(root)) root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "firebase-storage");
            return new FirebaseStorageReference(options, Path.Combine(root, bucket, name));
        }
    }

    public class FirebaseStorageReference
    {
        readonly FirebaseStorageOptions options;
        readonly string path;

        internal FirebaseStorageReference(FirebaseStorageOptions options, string path)
        {
            this.options = options;
            this.path = path;
        }

        public FirebaseStorageReference Child(string name) => new FirebaseStorageReference(options, Path.Combine(path, name));

        public FirebaseStorageTask PutAsync(Stream stream, CancellationToken cancellationToken) => new FirebaseStorageTask(options, path, stream, cancellationToken);
    }

    public class FirebaseStorageTask
    {
        readonly Lazy<Task<string>> upload;

        internal FirebaseStorageTask(FirebaseStorageOptions options, string path, Stream stream, CancellationToken cancellationToken)
        {
            upload = new Lazy<Task<string>>(() => Upload(options, path, stream, cancellationToken));
        }

        public FirebaseStorageProgressReporter Progress { get; } = new FirebaseStorageProgressReporter();

        public TaskAwaiter<string> GetAwaiter() => upload.Value.GetAwaiter();

        async Task<string> Upload(FirebaseStorageOptions options, string path, Stream stream, CancellationToken cancellationToken)
        {
            using (stream)
            using (var output = await Open(options, path))
            {
                var buffer = new byte[81920];
                long length = stream.Length, done = 0;
                int n;
                while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                {
                    await output.WriteAsync(buffer, 0, n, cancellationToken);
                    done += n;
                    if (done < length) Progress.Report((int)(done * 100 / length));
                }
            }
            Progress.Report(100);
            return new Uri(path).AbsoluteUri;
        }

        static async Task<FileStream> Open(FirebaseStorageOptions options, string path)
        {
            string token = options.AuthTokenAsyncFactory == null ? null : await options.AuthTokenAsyncFactory();
            if (string.IsNullOrEmpty(token)) throw new UnauthorizedAccessException("Firebase Storage: no auth token");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return File.Create(path);
        }
    }
}
