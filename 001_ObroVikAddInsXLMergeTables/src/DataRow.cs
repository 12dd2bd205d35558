namespace ObroVik.AddIns.XLMergeTables {
        /// <summary>
        /// Per-row result of matching against the other table.
        /// </summary>
        internal enum DataRowState
        {
            None, // unexist in other table
            Joined, //exist in other table
            Updated,
            Duplicated,
            Filtered //ignored
        }


        /// <summary>
        /// How a merge setting treats a column: match on it, update values or append.
        /// </summary>
        internal enum MergeSettingsItemAction
        {
            Match, //Исходные
            Update, //Обновить
            Append //Добавить
        }

      
}
