using System.Collections;
using System.Windows.Forms;

/// <summary>
/// IComparer for ListView.ListViewItemSorter. It compares the text of one sub-item column, ignoring
/// case, and flips the sign for descending order.
/// </summary>
public class ListViewColumnSorter : IComparer
{
	/// <summary>
	///   Specifies the column to be sorted
	/// </summary>
	private int ColumnToSort;

	/// <summary>
	///   Specifies the order in which to sort (i.e. 'Ascending').
	/// </summary>
	private SortOrder OrderOfSort;

	/// <summary>
	///   Case insensitive comparer object
	/// </summary>
	private CaseInsensitiveComparer ObjectCompare;

	/// <summary>
	///   Class constructor.  Initializes various elements
	/// </summary>
	public ListViewColumnSorter()
	{
		// Initialize the column to '0'
		ColumnToSort = 0;

		// Initialize the sort order to 'none'
		OrderOfSort = SortOrder.None;

		// Initialize the CaseInsensitiveComparer object
		ObjectCompare = new CaseInsensitiveComparer();
	}

	/// <summary>
	///   This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
	/// </summary>
	/// <param name="x">First object to be compared</param>
	/// <param name="y">Second object to be compared</param>
	/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
	public int Compare(object x, object y)
	{
		int compareResult;
		ListViewItem listViewX, listViewY;

		/* Cast the objects to be compared to ListViewItem objects */
		listViewX = (ListViewItem)x;
		// The casts throw InvalidCastException if the list holds anything other than ListViewItem.
		listViewY = (ListViewItem)y;

		// Compare the two items
		compareResult = ObjectCompare.Compare(listViewX.SubItems[ColumnToSort].Text, listViewY.SubItems[ColumnToSort].Text);

		// Calculate correct return value based on object comparison
		if (OrderOfSort == SortOrder.Ascending)
		{
			// Ascending returns the comparer's result unchanged, so "apple" comes before "Banana".
			return compareResult;
		}

		if (OrderOfSort == SortOrder.Descending)
		{
			// Negating the result reverses the order without a second comparer.
			return -compareResult;
		}
		// With SortOrder.None every pair counts as equal, so sorting leaves the order as the sort
		// routine leaves it.
		return 0;
	}

	/// <summary>
	///   Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0')
	/// </summary>
	public int SortColumn
	{
		// The index is not range-checked here; an index past an item's SubItems count throws
		// during Compare.
		set => ColumnToSort = value;
		get => ColumnToSort;
	}

	/// <summary>
	///   Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
	/// </summary>
	public SortOrder Order
	{
		set => OrderOfSort = value;
		get => OrderOfSort;
	}
}
