// Stand-in for Microsoft.Office.Interop.Access.Dao (Access's COM database engine): an MDB's linked tables
// and saved queries are kept in "<mdbPath>.json" beside it:
// {"TableDefs":[{"Name":"BILLS","Connect":";DATABASE=..."}],"QueryDefs":{"QWD_ENTRY":"SELECT ..."}}.
// Every change is written at once, as DAO does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Microsoft.Office.Interop.Access.Dao
{
    public class DBEngine
    {
        public Database OpenDatabase(string Name, object Options = null, object ReadOnly = null, object Connect = null)
        {
            if (!File.Exists(Name)) throw new FileNotFoundException("Could not find file '" + Name + "'.", Name);
            return new Database(Name + ".json");
        }
    }

    public class Database
    {
        readonly string jsonPath;
        readonly Content content = new Content();

        class Content
        {
            public List<TableDef> TableDefs = new List<TableDef>();
            public Dictionary<string, string> QueryDefs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        internal Database(string jsonPath)
        {
            this.jsonPath = jsonPath;
            if (File.Exists(jsonPath)) JsonConvert.PopulateObject(File.ReadAllText(jsonPath), content);
            foreach (var tab in content.TableDefs) tab.db = this;
            TableDefs = new TableDefs(this, content.TableDefs);
        }

        public TableDefs TableDefs { get; }

        public void CreateQueryDef(string Name, string SQLText)
        {
            if (content.QueryDefs.ContainsKey(Name)) throw new InvalidOperationException("Object '" + Name + "' already exists.");
            content.QueryDefs[Name] = SQLText;
            Save();
        }

        public void DeleteQueryDef(string Name)
        {
            if (!content.QueryDefs.Remove(Name)) throw new KeyNotFoundException("Item not found in this collection: " + Name);
            Save();
        }

        public void Close() { }

        internal void Save() => File.WriteAllText(jsonPath, JsonConvert.SerializeObject(content, Formatting.Indented));
    }

    public class TableDefs : IEnumerable
    {
        readonly Database db;
        readonly List<TableDef> tables;

        internal TableDefs(Database db, List<TableDef> tables)
        {
            this.db = db;
            this.tables = tables;
        }

        // A copy, so that tables can be deleted while the caller walks through them.
        public IEnumerator GetEnumerator() => tables.ToList().GetEnumerator();

        public void Delete(string Name)
        {
            if (tables.RemoveAll(t => string.Equals(t.Name, Name, StringComparison.OrdinalIgnoreCase)) == 0)
                throw new KeyNotFoundException("Item not found in this collection: " + Name);
            db.Save();
        }
    }

    public class TableDef
    {
        [JsonIgnore] internal Database db;

        public string Name { get; set; }
        public string Connect { get; set; }

        public void RefreshLink() => db.Save();
    }
}
