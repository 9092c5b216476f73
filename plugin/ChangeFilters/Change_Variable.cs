namespace ChangeFilters
{
    /// <summary>
    /// Holds the model text that a device block gets when its own model reads "No"; purging
    /// empties it so the next block does not take it over.
    /// </summary>
    public static class Change_Variable
    {
        private static string valueString = "";

        public static string getValueString()
        {
            return valueString;
        }

        public static void purgeValueString()
        {
            valueString = "";
        }
    }
}
