/*
 * A closed set of three column operations, each a shared instance carrying a display name.
 */
namespace XLMergeTables.Actions
{
	/// <summary>
	/// Operation types for columns
	/// </summary>
	internal sealed class ColumnActionType
	{
		public static readonly ColumnActionType AddToTheEnd;
		public static readonly ColumnActionType UpdateValuesIn;
		public static readonly ColumnActionType MatchWith;

		/// <summary>
		/// Private, so the three static fields are the only instances and can be compared by
		/// reference.
		/// </summary>
		private ColumnActionType(string Name)
		{
			this.Name = Name;
		}

		static ColumnActionType()
		{
			AddToTheEnd = new ColumnActionType("Add to the end");
			UpdateValuesIn = new ColumnActionType("Update values in");
			MatchWith = new ColumnActionType("Match with");
		}
		public string Name { get; private set; }

		/// <summary>
		/// String formatting yields the display name, such as "Match with".
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
