namespace ObroVik.AddIns.XLMergeTables.Localization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class messages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal messages()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObroVik.AddIns.XLMergeTables.Localization.messages", typeof(messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string msgAddedColumn
        {
            get { return ResourceManager.GetString("msgAddedColumn", resourceCulture); }
        }

        internal static string msgAddedColumns
        {
            get { return ResourceManager.GetString("msgAddedColumns", resourceCulture); }
        }

        internal static string msgAddedNewRow
        {
            get { return ResourceManager.GetString("msgAddedNewRow", resourceCulture); }
        }

        internal static string msgAddedNewRows
        {
            get { return ResourceManager.GetString("msgAddedNewRows", resourceCulture); }
        }

        internal static string msgAllUpdatingColumnsAreSelected
        {
            get { return ResourceManager.GetString("msgAllUpdatingColumnsAreSelected", resourceCulture); }
        }

        internal static string msgCancelByUser
        {
            get { return ResourceManager.GetString("msgCancelByUser", resourceCulture); }
        }

        internal static string msgCreateBackup
        {
            get { return ResourceManager.GetString("msgCreateBackup", resourceCulture); }
        }

        internal static string msgLookupTouchWithMaster
        {
            get { return ResourceManager.GetString("msgLookupTouchWithMaster", resourceCulture); }
        }

        internal static string msgMasterIntersectsWithLookup
        {
            get { return ResourceManager.GetString("msgMasterIntersectsWithLookup", resourceCulture); }
        }

        internal static string msgMoreAreasSelected
        {
            get { return ResourceManager.GetString("msgMoreAreasSelected", resourceCulture); }
        }

        internal static string msgNoMatchFieldsSelected
        {
            get { return ResourceManager.GetString("msgNoMatchFieldsSelected", resourceCulture); }
        }

        internal static string msgNumberOfColumnsExceedsLimit
        {
            get { return ResourceManager.GetString("msgNumberOfColumnsExceedsLimit", resourceCulture); }
        }

        internal static string msgNumberOfRowsExceedsLimit
        {
            get { return ResourceManager.GetString("msgNumberOfRowsExceedsLimit", resourceCulture); }
        }

        internal static string msgOutOfmemory
        {
            get { return ResourceManager.GetString("msgOutOfmemory", resourceCulture); }
        }

        internal static string msgProcessedRow
        {
            get { return ResourceManager.GetString("msgProcessedRow", resourceCulture); }
        }

        internal static string msgProcessedRows
        {
            get { return ResourceManager.GetString("msgProcessedRows", resourceCulture); }
        }

        internal static string msgRangeContainsOnlyHeader
        {
            get { return ResourceManager.GetString("msgRangeContainsOnlyHeader", resourceCulture); }
        }

        internal static string msgRangeIsEmpty
        {
            get { return ResourceManager.GetString("msgRangeIsEmpty", resourceCulture); }
        }

        internal static string msgSelectLookupTable
        {
            get { return ResourceManager.GetString("msgSelectLookupTable", resourceCulture); }
        }

        internal static string msgSelectMasterTable
        {
            get { return ResourceManager.GetString("msgSelectMasterTable", resourceCulture); }
        }

        internal static string msgSelectValidRange
        {
            get { return ResourceManager.GetString("msgSelectValidRange", resourceCulture); }
        }

        internal static string msgTableContainsOnlyHeader
        {
            get { return ResourceManager.GetString("msgTableContainsOnlyHeader", resourceCulture); }
        }

        internal static string msgTableContainsOnlyHeaderLookup
        {
            get { return ResourceManager.GetString("msgTableContainsOnlyHeaderLookup", resourceCulture); }
        }

        internal static string msgTableContainsOnlyHeaderMaster
        {
            get { return ResourceManager.GetString("msgTableContainsOnlyHeaderMaster", resourceCulture); }
        }

        internal static string msgUpdatedColumn
        {
            get { return ResourceManager.GetString("msgUpdatedColumn", resourceCulture); }
        }

        internal static string msgUpdatedColumns
        {
            get { return ResourceManager.GetString("msgUpdatedColumns", resourceCulture); }
        }

        internal static string msgWarningOutsideData
        {
            get { return ResourceManager.GetString("msgWarningOutsideData", resourceCulture); }
        }
    }
}
