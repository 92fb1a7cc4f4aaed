/*
 * IComparer for ListView items that orders rows by the text of one sub-item column, compared
 * without regard to case. The column and direction are set through SortColumn and Order before
 * sorting.
 */
using System.Collections;
using System.Windows.Forms;

namespace DataManagerProfessional.Classes
{
    public class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private readonly CaseInsensitiveComparer _objectCompare;

        public ListViewColumnSorter()
        {
            OrderOfSort = SortOrder.None;
            _objectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(object x, object y)
        {
            var listviewX = (ListViewItem)x;
            var listviewY = (ListViewItem)y;

            // SortColumn defaults to 0 and must be a valid sub-item index for both items.
            var compareResult = _objectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

            if (OrderOfSort == SortOrder.Ascending)
                return compareResult;
            
            if (OrderOfSort == SortOrder.Descending)
            {
                return (-compareResult);
            }
            // With SortOrder.None every pair compares equal, so a sort leaves no defined order.
            return 0;
        }

        public int SortColumn
        {
            set { ColumnToSort = value; }
            get { return ColumnToSort; }
        }

        public SortOrder Order
        {
            set { OrderOfSort = value; }
            get { return OrderOfSort; }
        }
    }
}
