namespace SNAPClassLibrary
{
    /// <summary>
    /// Field types of cmmnArcMap.SetFieldNameToComboBox
    /// </summary>
    public static class FieldType
    {
        /// <summary>
        /// Numeric fields with a blank first entry (optional field)
        /// </summary>
        public const int Number = 2;
    }
}
