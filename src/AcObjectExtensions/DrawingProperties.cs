using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace AcObjectExtensions
{
    /// <summary>
    /// Reads and writes the custom properties of a drawing (its summary info).
    /// </summary>
    public static class DrawingProperties
    {
        /// <summary>
        /// The drawing's custom properties by name.
        /// </summary>
        public static Dictionary<string, string> dtGetCostumProperties(Database _db)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            IDictionaryEnumerator enumerator = _db.SummaryInfo.CustomProperties;
            while (enumerator.MoveNext())
                properties[enumerator.Key.ToString()] = enumerator.Value == null ? "" : enumerator.Value.ToString();
            return properties;
        }

        /// <summary>
        /// Stores the properties in the drawing: missing ones are added, existing ones get the new
        /// value only when _Overwrite is set.
        /// </summary>
        public static void dtSetDwgProperties(this Database _db, List<KeyValuePair<string, string>> _Properties, bool _Overwrite)
        {
            DatabaseSummaryInfoBuilder builder = new DatabaseSummaryInfoBuilder(_db.SummaryInfo);
            IDictionary table = builder.CustomPropertyTable;
            foreach (KeyValuePair<string, string> property in _Properties)
            {
                if (!table.Contains(property.Key) || _Overwrite)
                    table[property.Key] = property.Value;
            }
            _db.SummaryInfo = builder.ToDatabaseSummaryInfo();
        }
    }
}
