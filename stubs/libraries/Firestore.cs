// Stand-in for Google.Cloud.Firestore: each document is a JSON file under
// <FIRESTORE_DIR or "<exe folder>/firestore">/<projectId>/<collection>/<document>[/<collection>/<document>...].json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Google.Cloud.Firestore
{
    public class FirestoreDb
    {
        readonly string root;

        FirestoreDb(string root) { this.root = root; }

        public static FirestoreDb Create(string projectId)
        {
            string dir = Environment.GetEnvironmentVariable("FIRESTORE_DIR");
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "firestore");
            return new FirestoreDb(Path.Combine(dir, projectId));
        }

        public CollectionReference Collection(string path) => new CollectionReference(Path.Combine(root, path));
    }

    public class CollectionReference
    {
        readonly string folder;

        internal CollectionReference(string folder) { this.folder = folder; }

        public DocumentReference Document(string path) => new DocumentReference(Path.Combine(folder, path));
    }

    public class DocumentSnapshot
    {
        public bool Exists { get; internal set; }
    }

    public class DocumentReference
    {
        readonly string path;

        internal DocumentReference(string path) { this.path = path; }

        string FileName => path + ".json";

        public CollectionReference Collection(string path) => new CollectionReference(Path.Combine(this.path, path));

        public Task<DocumentSnapshot> GetSnapshotAsync() => Task.Run(() => new DocumentSnapshot { Exists = File.Exists(FileName) });

        public Task SetAsync(Dictionary<string, object> data) => Task.Run(() => Write(JObject.FromObject(data)));

        // Like Firestore, updating a missing document fails.
        public Task UpdateAsync(Dictionary<string, object> data) => Task.Run(() =>
        {
            var doc = JObject.Parse(File.ReadAllText(FileName));
            foreach (var field in JObject.FromObject(data).Properties()) doc[field.Name] = field.Value;
            Write(doc);
        });

        void Write(JObject doc)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllText(FileName, doc.ToString());
        }
    }
}
