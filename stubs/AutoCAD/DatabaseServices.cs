// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices (AutoCAD is a host these machines
// lack). A drawing is a plain text file:
//   [CustomProperties]
//   NAME=value
//   [Objects]
//   handle=x,y        (a P&ID symbol at that insertion point)
//   handle=x,y,x,y    (a line from its start to its end point)
// A committed transaction writes the drawing back to its file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.ProcessPower.PnIDObjects;
using Microsoft.Win32;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1
    }

    public sealed class Database
    {
        private readonly string _FileName;
        private readonly Dictionary<long, DBObject> _Objects = new Dictionary<long, DBObject>();

        internal Database(string fileName)
        {
            _FileName = fileName;
            SummaryInfo = new DatabaseSummaryInfo(new List<KeyValuePair<string, string>>());
            TransactionManager = new TransactionManager(this);
            string section = "";
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("["))
                {
                    section = line.Trim('[', ']');
                    continue;
                }
                int equals = line.IndexOf('=');
                string name = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                if (section == "CustomProperties")
                    SummaryInfo.Properties.Add(new KeyValuePair<string, string>(name, value));
                else if (section == "Objects")
                {
                    double[] xy = value.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    long handle = long.Parse(name);
                    if (xy.Length == 4)
                        _Objects[handle] = new Line(new Point3d(xy[0], xy[1], 0), new Point3d(xy[2], xy[3], 0));
                    else
                        _Objects[handle] = new Asset(new Matrix3d(new Point3d(xy[0], xy[1], 0)));
                }
            }
        }

        public DatabaseSummaryInfo SummaryInfo { get; set; }

        public TransactionManager TransactionManager { get; private set; }

        internal DBObject GetObject(long handle)
        {
            DBObject obj;
            return _Objects.TryGetValue(handle, out obj) ? obj : null;
        }

        internal void Save()
        {
            List<string> lines = new List<string> { "[CustomProperties]" };
            lines.AddRange(SummaryInfo.Properties.Select(p => p.Key + "=" + p.Value));
            lines.Add("[Objects]");
            foreach (KeyValuePair<long, DBObject> entry in _Objects)
            {
                Line line = entry.Value as Line;
                Point3d[] points = line != null ? new[] { line.StartPoint, line.EndPoint } : new[] { ((Asset)entry.Value).CompoundObjectTransform.CoordinateSystem3d.Origin };
                lines.Add(entry.Key + "=" + string.Join(",", points.Select(p => p.X.ToString(CultureInfo.InvariantCulture) + "," + p.Y.ToString(CultureInfo.InvariantCulture))));
            }
            File.WriteAllLines(_FileName, lines);
        }
    }

    /// <summary>The drawing's properties; CustomProperties enumerates the custom ones in order.</summary>
    public sealed class DatabaseSummaryInfo
    {
        internal readonly List<KeyValuePair<string, string>> Properties;

        internal DatabaseSummaryInfo(List<KeyValuePair<string, string>> properties)
        {
            Properties = properties;
        }

        public IDictionaryEnumerator CustomProperties
        {
            get
            {
                IDictionary table = new System.Collections.Specialized.OrderedDictionary();
                foreach (KeyValuePair<string, string> property in Properties)
                    table[property.Key] = property.Value;
                return table.GetEnumerator();
            }
        }
    }

    /// <summary>Builds a changed copy of a drawing's properties, to assign to Database.SummaryInfo.</summary>
    public sealed class DatabaseSummaryInfoBuilder
    {
        public DatabaseSummaryInfoBuilder(DatabaseSummaryInfo info)
        {
            CustomPropertyTable = new System.Collections.Specialized.OrderedDictionary();
            foreach (KeyValuePair<string, string> property in info.Properties)
                CustomPropertyTable[property.Key] = property.Value;
        }

        public IDictionary CustomPropertyTable { get; private set; }

        public DatabaseSummaryInfo ToDatabaseSummaryInfo()
        {
            List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();
            foreach (DictionaryEntry entry in CustomPropertyTable)
                properties.Add(new KeyValuePair<string, string>(entry.Key.ToString(), Convert.ToString(entry.Value)));
            return new DatabaseSummaryInfo(properties);
        }
    }

    public sealed class TransactionManager
    {
        private readonly Database _Database;

        internal TransactionManager(Database database)
        {
            _Database = database;
        }

        public Transaction StartTransaction()
        {
            return new Transaction(_Database);
        }
    }

    /// <summary>Commit writes the drawing back to its file; disposing without Commit changes nothing on disk.</summary>
    public sealed class Transaction : IDisposable
    {
        private readonly Database _Database;

        internal Transaction(Database database)
        {
            _Database = database;
        }

        /// <summary>
        /// The mode is ignored in this stub, so an object can be changed whatever mode it was
        /// opened with; AutoCAD throws when an object opened ForRead is modified. An unknown id
        /// throws InvalidOperationException here, where AutoCAD throws its own Runtime.Exception.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject obj = id.Database == null ? null : id.Database.GetObject(id.Handle);
            if (obj == null)
                throw new InvalidOperationException("eInvalidObjectId");
            return obj;
        }

        /// <summary>
        /// Unlike AutoCAD, where Commit keeps the changes only in the open drawing until it is
        /// saved, this stub writes the whole drawing to its file on each Commit.
        /// </summary>
        public void Commit()
        {
            _Database.Save();
        }

        /// <summary>
        /// Empty in this stub, so changes made without Commit stay in the open drawing; AutoCAD
        /// aborts and undoes them when an uncommitted transaction is disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class DBObject : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>A line of the drawing; unlike a P&amp;ID symbol it has no CompoundObjectTransform.</summary>
    public class Line : DBObject
    {
        internal Line(Point3d start, Point3d end)
        {
            StartPoint = start;
            EndPoint = end;
        }

        internal Point3d StartPoint { get; private set; }
        internal Point3d EndPoint { get; private set; }
    }

    /// <summary>Names an object of a drawing by its handle; valid while the drawing holds that handle.</summary>
    public struct ObjectId
    {
        internal ObjectId(Database database, long handle)
        {
            Database = database;
            Handle = handle;
        }

        public Database Database { get; private set; }
        internal long Handle { get; private set; }

        public bool IsValid
        {
            get { return Database != null && Database.GetObject(Handle) != null; }
        }

        /// <summary>
        /// Always false in this stub, where nothing can be erased; AutoCAD gives true for an erased
        /// object.
        /// </summary>
        public bool IsErased
        {
            get { return false; }
        }

        public bool IsEffectivelyErased
        {
            get { return false; }
        }
    }

    public class HostApplicationServices
    {
        public static Database WorkingDatabase { get; set; }

        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        /// <summary>
        /// The product's key under HKEY_CURRENT_USER, made as an installation makes it: release
        /// R19.1, product ACAD-D001, and the product language as LCID in hex.
        /// </summary>
        public string RegistryProductRootKey
        {
            get
            {
                string key = @"Software\Autodesk\AutoCAD\R19.1\ACAD-D001:" + Runtime.SystemObjects.DynamicLinker.ProductLcid.ToString("X");
                Registry.CurrentUser.CreateSubKey(key).Close();
                return key;
            }
        }
    }
}
