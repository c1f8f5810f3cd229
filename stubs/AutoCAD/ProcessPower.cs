// Stand-in for AutoCAD P&ID's Autodesk.ProcessPower API (AutoCAD P&ID is a host these machines
// lack). The project's data cache is a plain text file, one section a row:
//   [EngineeringItems 7]
//   Tag=P-101
//   Location=
//   -> 1, 2          (handles of the drawing objects that the row links to)
// SetProperties writes the file back at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.ProcessPower.DataLinks;
using Autodesk.ProcessPower.DataObjects;
using Autodesk.ProcessPower.ProjectManager;

namespace Autodesk.ProcessPower.PlantInstance
{
    public static class PlantApplication
    {
        public static PlantProject CurrentProject { get; internal set; }
    }
}

namespace Autodesk.ProcessPower.ProjectManager
{
    public class Project
    {
        internal Project(string dataCacheFile)
        {
            DataCacheFile = dataCacheFile;
            DataLinksManager = new DataLinksManager(dataCacheFile);
        }

        public string DataCacheFile { get; private set; }
        public DataLinksManager DataLinksManager { get; private set; }
    }

    public sealed class PlantProject
    {
        private PlantProject(string pnidDataCacheFile)
        {
            ProjectParts = new Dictionary<string, Project> { { "PnId", new Project(pnidDataCacheFile) } };
        }

        public Dictionary<string, Project> ProjectParts { get; private set; }

        /// <summary>Opens a project whose P&amp;ID part keeps its data cache in that file, and makes it current.</summary>
        public static PlantProject LoadProject(string pnidDataCacheFile)
        {
            PlantProject project = new PlantProject(pnidDataCacheFile);
            PlantInstance.PlantApplication.CurrentProject = project;
            return project;
        }
    }
}

namespace Autodesk.ProcessPower.DataObjects
{
    public sealed class PnPRow
    {
        internal PnPRow(string table, int rowId)
        {
            Table = table;
            RowId = rowId;
        }

        internal string Table { get; private set; }
        internal List<KeyValuePair<string, string>> Properties { get; } = new List<KeyValuePair<string, string>>();
        internal List<long> Links { get; } = new List<long>();
        public int RowId { get; private set; }
    }

    public sealed class PnPTable
    {
        private readonly List<PnPRow> _Rows;

        internal PnPTable(List<PnPRow> rows)
        {
            _Rows = rows;
        }

        public PnPRow[] Select()
        {
            return _Rows.ToArray();
        }
    }

    public sealed class PnPDatabase
    {
        private readonly List<PnPRow> _Rows;

        private PnPDatabase(List<PnPRow> rows)
        {
            _Rows = rows;
        }

        public static PnPDatabase Open(string dataCacheFile)
        {
            return new PnPDatabase(Read(dataCacheFile));
        }

        /// <summary>Releases the rows read at Open.</summary>
        public void Close()
        {
            _Rows.Clear();
        }

        public Dictionary<string, PnPTable> Tables
        {
            get
            {
                Dictionary<string, PnPTable> tables = new Dictionary<string, PnPTable>();
                foreach (string name in _Rows.Select(r => r.Table).Distinct())
                    tables[name] = new PnPTable(_Rows.Where(r => r.Table == name).ToList());
                return tables;
            }
        }

        internal static List<PnPRow> Read(string dataCacheFile)
        {
            List<PnPRow> rows = new List<PnPRow>();
            foreach (string rawLine in File.ReadAllLines(dataCacheFile))
            {
                string line = rawLine.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("["))
                {
                    string[] header = line.Trim('[', ']').Split(' ');
                    rows.Add(new PnPRow(header[0], int.Parse(header[1])));
                }
                else if (line.StartsWith("->"))
                    rows.Last().Links.AddRange(line.Substring(2).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(h => long.Parse(h.Trim())));
                else
                {
                    int equals = line.IndexOf('=');
                    rows.Last().Properties.Add(new KeyValuePair<string, string>(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim()));
                }
            }
            return rows;
        }

        internal static void Write(string dataCacheFile, List<PnPRow> rows)
        {
            List<string> lines = new List<string>();
            foreach (PnPRow row in rows)
            {
                lines.Add("[" + row.Table + " " + row.RowId + "]");
                lines.AddRange(row.Properties.Select(p => p.Key + "=" + p.Value));
                if (row.Links.Count > 0)
                    lines.Add("-> " + string.Join(", ", row.Links));
            }
            File.WriteAllLines(dataCacheFile, lines);
        }
    }
}

namespace Autodesk.ProcessPower.DataLinks
{
    /// <summary>Links a data cache row to an object of the drawing, by the object's handle.</summary>
    public sealed class PpObjectId
    {
        internal PpObjectId(long handle)
        {
            Handle = handle;
        }

        internal long Handle { get; private set; }
    }

    public sealed class PpObjectIdArray : IEnumerable
    {
        private readonly List<PpObjectId> _Ids;

        internal PpObjectIdArray(IEnumerable<PpObjectId> ids)
        {
            _Ids = ids.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return _Ids.GetEnumerator();
        }
    }

    /// <summary>Reads and writes the rows of the data cache file; each call works on the file as it is.</summary>
    public sealed class DataLinksManager
    {
        private readonly string _DataCacheFile;

        internal DataLinksManager(string dataCacheFile)
        {
            _DataCacheFile = dataCacheFile;
        }

        private static PnPRow Find(List<PnPRow> rows, int rowId)
        {
            PnPRow row = rows.FirstOrDefault(r => r.RowId == rowId);
            if (row == null)
                throw new ArgumentException("No row with id " + rowId);
            return row;
        }

        /// <summary>
        /// The stub ignores bIncludeNonVisible and returns every property of the row. The real
        /// manager leaves out non-visible properties when the flag is false.
        /// </summary>
        public List<KeyValuePair<string, string>> GetAllProperties(int rowId, bool bIncludeNonVisible)
        {
            return Find(PnPDatabase.Read(_DataCacheFile), rowId).Properties;
        }

        /// <summary>Sets each named property that the row has; a name the row lacks is added.</summary>
        public void SetProperties(int rowId, StringCollection names, StringCollection values)
        {
            List<PnPRow> rows = PnPDatabase.Read(_DataCacheFile);
            List<KeyValuePair<string, string>> properties = Find(rows, rowId).Properties;
            for (int i = 0; i < names.Count; i++)
            {
                int index = properties.FindIndex(p => string.Equals(p.Key, names[i], StringComparison.OrdinalIgnoreCase));
                KeyValuePair<string, string> property = new KeyValuePair<string, string>(index < 0 ? names[i] : properties[index].Key, values[i]);
                if (index < 0)
                    properties.Add(property);
                else
                    properties[index] = property;
            }
            PnPDatabase.Write(_DataCacheFile, rows);
        }

        public PpObjectIdArray FindAcPpObjectIds(int rowId)
        {
            return new PpObjectIdArray(Find(PnPDatabase.Read(_DataCacheFile), rowId).Links.Select(h => new PpObjectId(h)));
        }

        /// <summary>The object's id in the working drawing; not valid where that drawing lacks the handle.</summary>
        public ObjectId MakeAcDbObjectId(PpObjectId id)
        {
            return new ObjectId(HostApplicationServices.WorkingDatabase, id.Handle);
        }
    }
}

namespace Autodesk.ProcessPower.PnIDObjects
{
    /// <summary>A P&amp;ID symbol of the drawing, placed by its transform.</summary>
    public class Asset : DBObject
    {
        internal Asset(Matrix3d transform)
        {
            CompoundObjectTransform = transform;
        }

        public Matrix3d CompoundObjectTransform { get; private set; }
    }
}
