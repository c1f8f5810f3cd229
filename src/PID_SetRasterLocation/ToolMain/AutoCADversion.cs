namespace PID_SetRasterLocation.ToolMain
{
    /// <summary>
    /// Für TheApp<br></br><br></br>
    /// AutoCAD-Version in der das Tool genutzt wird
    /// </summary>
    public static class AutoCADversion
    {
        /// <summary>
        /// "AutoCAD-Version"
        /// </summary>
        public const string Version = "R19.100";
    }
}
