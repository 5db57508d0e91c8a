// Stand-in for StringTable, through which the obfuscated build hides Security's own strings.
// It decodes nothing: every id gives an empty string.
namespace Security
{
    internal static class StringTable
    {
        public static string i(int id)
        {
            return string.Empty;
        }
    }
}
