/*
 * Points the culture of the two resource classes, Res and CommonRes, at the language of the
 * running AutoCAD product, so their localized strings follow the host; the call has to happen
 * before those resources are read for the lookups to use it.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using PID_SetRasterLocation.Resources;
using PID_SetRasterLocation.Lizenz;


namespace PID_SetRasterLocation.ToolMain
{
    class LanguageHandling
    {
        internal static void SetCurrentLanguageRessources()
        {
            System.Globalization.CultureInfo productCulture = new System.Globalization.CultureInfo(SystemObjects.DynamicLinker.ProductLcid);
            // Any product culture whose name starts with DE, such as de-AT or de-CH, selects
            // de-DE; every other language falls back to en-US.
            if (productCulture.Name.ToUpper().StartsWith("DE"))
            {
                PID_SetRasterLocation.Resources.Res.Culture = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
                PID_SetRasterLocation.Lizenz.CommonRes.Culture = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
            }
            else
            {
                PID_SetRasterLocation.Resources.Res.Culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                PID_SetRasterLocation.Lizenz.CommonRes.Culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            }
        }
    }
}
