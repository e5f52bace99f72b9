namespace SyreFen.Resources
{
    /// <summary>
    /// The program's string table (STR) as the SyreFen windows call it
    /// </summary>
    internal static class StringTable
    {
        public static string Get(int id)
        {
            return Photomizer3.Resources.StringTable.Get(id);
        }
    }
}
