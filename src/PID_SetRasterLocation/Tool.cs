#region NameSpaces

using System;

using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using acMain;
using PID_SetRasterLocation.ToolMain;
using csExtensions;
using frmsExtensions;
using AcObjectExtensions;
#endregion

namespace PID_SetRasterLocation
{
    /// <summary>
    /// Menu tool that writes a grid-square label into the Location property of every engineering
    /// item in the current P&amp;ID project.
    /// </summary>
    class Tool : acMain.acMain
    {
        #region Variables
        internal static PID_SetRasterLocation.Properties.Settings _Settings;
        #endregion

        #region Methods
        /// <summary>
        /// Hauptroutine vom Tool aus dem Menue aufgerufen
        /// </summary>
        /// <param name="_ExportToAutoCAD">Bool immer false</param>
        /// <param name="_Batch">Bool immer false</param>
        public static void RunTool(bool _ExportToAutoCAD, bool _Batch)
        {
            _Settings = PID_SetRasterLocation.Properties.Settings.Default;

            #region Tool Initializing
            _myInit();
            #endregion

            #region Aufruf Haupt-Routine
            RunTool(ToolMain.mInitialize._db);
            #endregion
        }
        /// <summary>
        /// Aufruf aus einem Programm
        /// </summary>
        /// <param name="_db"></param>
        public static void RunTool(Autodesk.AutoCAD.DatabaseServices.Database _db)
        {
            #region Aufruf Haupt-Routine
            _Settings = PID_SetRasterLocation.Properties.Settings.Default;
            // Defaults for the grid origin, start value and step per axis; matching drawing custom
            // properties override them.
            Dictionary<string, string> _ConfigDict = new Dictionary<string, string>();
            _ConfigDict.Add("BASEX", "0");
            _ConfigDict.Add("BASEY", "0");
            _ConfigDict.Add("STARTVALX", "A");
            _ConfigDict.Add("STARTVALY", "0");
            _ConfigDict.Add("INKREMENTX", "200");
            _ConfigDict.Add("INKREMENTY", "200");


            using (Transaction trans = _db.TransactionManager.StartTransaction())
            {
                Dictionary<string, string> custumDict = AcObjectExtensions.DrawingProperties.dtGetCostumProperties(_db);
                List<string> keys = new List<string>();
                // The keys are copied first because assigning to _ConfigDict while enumerating its
                // own Keys would invalidate the enumerator.
                foreach (string key in _ConfigDict.Keys)
                    keys.Add(key);
                foreach (string key in keys)
                {
                    if (custumDict.ContainsKey(key))
                        _ConfigDict[key] = custumDict[key];  
                }
              
                List<KeyValuePair<string, string>> _CusProperties = new List<KeyValuePair<string, string>>();
                foreach (KeyValuePair<string, string> kvp in _ConfigDict)
                    _CusProperties.Add(kvp);

                // Writes the merged values back so that missing settings are stored in the drawing
                // with their defaults.
                _db.dtSetDwgProperties(_CusProperties, true);
                trans.Commit();
            }
            SetRasterPosition("EngineeringItems", _ConfigDict);
            #endregion
        }
        private static void SetRasterPosition(string _TableName, Dictionary<string, string> _ConfigDict)
        {

           
            Autodesk.AutoCAD.DatabaseServices.Database _db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            Autodesk.ProcessPower.ProjectManager.PlantProject plantProject = Autodesk.ProcessPower.PlantInstance.PlantApplication.CurrentProject;
            // Without a current plant project nothing is written.
            if (plantProject != null)
            {
                // The data cache of the "PnId" project part holds the rows and the links to
                // drawing objects.
                Autodesk.ProcessPower.ProjectManager.Project projectPart = plantProject.ProjectParts["PnId"];
                string dataCacheFile = projectPart.DataCacheFile;
                Autodesk.ProcessPower.DataObjects.PnPDatabase pnpDatabase = Autodesk.ProcessPower.DataObjects.PnPDatabase.Open(dataCacheFile);
                Autodesk.ProcessPower.DataObjects.PnPRow[] rows;
                // The database is closed once the rows are read; the DataLinksManager reads and
                // writes their properties.
                try
                {
                    Autodesk.ProcessPower.DataObjects.PnPTable table = pnpDatabase.Tables[_TableName];
                    rows = table.Select();
                }
                finally
                {
                    pnpDatabase.Close();
                }
                Autodesk.ProcessPower.DataLinks.DataLinksManager _DLM = projectPart.DataLinksManager;

                foreach (Autodesk.ProcessPower.DataObjects.PnPRow row in rows)
                {
                    int rId = row.RowId;
                    List<KeyValuePair<string, string>> kvList = _DLM.GetAllProperties(rId, true);
                    // Only rows that already carry a Location property are written; others are
                    // skipped.
                    var _locationProps = (from kvp in kvList where kvp.Key.ToUpper() == "LOCATION" select kvp);
                    if (_locationProps.Count() == 0)
                        continue;
                    StringCollection names = new StringCollection();
                    names.Add("Location");
                    StringCollection values = new StringCollection();
                    string Pos = GetPosition(_db, _DLM, rId, _ConfigDict);
                    values.Add(Pos);
                    _DLM.SetProperties(rId, names, values);
                }
            }

        }
            private static string GetPosition(Autodesk.AutoCAD.DatabaseServices.Database _db, Autodesk.ProcessPower.DataLinks.DataLinksManager _dlm, int _rId, Dictionary<string, string> _ConfigDict)
        {

            Autodesk.ProcessPower.DataLinks.PpObjectIdArray ppObjectIdArray = _dlm.FindAcPpObjectIds(_rId);
            string strPos = "";
            // When a row links to several drawing objects, each one overwrites strPos, so the last
            // valid object with a position sets the label. With none the result stays empty.
            foreach (Autodesk.ProcessPower.DataLinks.PpObjectId ppObjectId in ppObjectIdArray)
            {
                ObjectId acDbObjectID = _dlm.MakeAcDbObjectId(ppObjectId);
                if (acDbObjectID.IsValid && !acDbObjectID.IsErased && !acDbObjectID.IsEffectivelyErased)
                {
                    using (Transaction trans = _db.TransactionManager.StartTransaction())
                    {
                        using (DBObject obj = trans.GetObject(acDbObjectID, OpenMode.ForRead))
                        {
                            // The position is read by reflection because
                            // CompoundObjectTransform is looked up by name on the runtime
                            // type; an object without that property, such as a line, is
                            // passed over.
                            System.Reflection.PropertyInfo pInfo_Transform = obj.GetType().GetProperty("CompoundObjectTransform");
                            if (pInfo_Transform == null)
                                continue;
                            Matrix3d objMatrix = (Matrix3d)pInfo_Transform.GetValue(obj, null);
                            Point3d p = objMatrix.CoordinateSystem3d.Origin;
                            strPos = GetPosAchseValue(_ConfigDict["BASEX"], _ConfigDict["INKREMENTX"], _ConfigDict["STARTVALX"], p.X);
                            strPos += GetPosAchseValue(_ConfigDict["BASEY"], _ConfigDict["INKREMENTY"], _ConfigDict["STARTVALY"], p.Y);
                        }
                    }
                }
            }
            return strPos;
        }

        /// <summary>
        /// Maps one coordinate to a grid index: count is the number of whole steps from the base
        /// needed to reach or pass the position, so a position at or below the base gives 0, which
        /// a letter axis shows as "A".
        /// Example with base 0 and step 200: X=450 gives count 3, which is "C" for a letter axis or
        /// "3" for a number axis.
        /// </summary>
        private static string GetPosAchseValue(string _baseA, string _increment, string _Startval, double _pos )
        {
            string _posAchse = "";
            double increment = Convert.ToDouble(_increment);
            double baseA = Convert.ToDouble(_baseA);
            int count = 0;
            while (baseA + count * increment < _pos)
                count ++;

            // The start value only picks digits or letters; its actual value is never added to the
            // count.
            if (_Startval.dtIsInteger())
                _posAchse = count.ToString();
            else
            {
                // Above 26 the label becomes two letters. Example: count 28 gives sprung 1, so the
                // first letter is "A" and the second is 28-26=2, "B", which makes "AB".
                if (count > 26)
                {
                    short sprung = Convert.ToInt16(Math.Floor((double)(count - 1) / 26));
                    _posAchse = char.ConvertFromUtf32(sprung - 1 + 65);
                    sprung = Convert.ToInt16(count - sprung * 26);
                    _posAchse += char.ConvertFromUtf32(sprung - 1 + 65);
                }
                else
                    _posAchse = char.ConvertFromUtf32(Math.Max(count, 1) - 1 + 65);
            }

            return _posAchse;
        }


        #endregion
    }
}
