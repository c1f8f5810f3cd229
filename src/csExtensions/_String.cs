namespace csExtensions
{
    public static class _String
    {
        /// <summary>
        /// True when the whole text is a whole number, such as "0" or "-12"; "A" or "1.5" is not.
        /// </summary>
        public static bool dtIsInteger(this string _Text)
        {
            int value;
            return int.TryParse(_Text, out value);
        }
    }
}
