using Microsoft.Win32;

namespace csExtensions
{
    /// <summary>
    /// Registry helpers that treat a missing key as having neither subkeys nor values.
    /// </summary>
    public static class _Registry
    {
        /// <summary>
        /// Opens the subkey, creating it when it does not exist and write access is asked for.
        /// </summary>
        public static RegistryKey dtGetSubKey(this RegistryKey _Key, string _Name, bool _Writable)
        {
            RegistryKey subKey = _Key.OpenSubKey(_Name, _Writable);
            if (subKey == null && _Writable)
                subKey = _Key.CreateSubKey(_Name);
            return subKey;
        }

        public static void dtSetValue(this RegistryKey _Key, string _Name, object _Value, RegistryValueKind _Kind)
        {
            _Key.SetValue(_Name, _Value, _Kind);
        }

        public static bool dtSubKey_Exist(this RegistryKey _Key, string _Name)
        {
            if (_Key == null)
                return false;
            using (RegistryKey subKey = _Key.OpenSubKey(_Name))
                return subKey != null;
        }

        public static bool dtValue_Exist(this RegistryKey _Key, string _Name)
        {
            return _Key != null && _Key.GetValue(_Name) != null;
        }
    }
}
