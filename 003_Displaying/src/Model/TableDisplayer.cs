/*
 * Forwards a DataTable to whatever handlers subscribe to showTable; with none attached, Show does
 * nothing.
 */
using System.Data;

namespace Displaying.Model
{
    public delegate void ShowTableDelegate(DataTable dataTable);

    public class TableDisplayer
    {
        public static event ShowTableDelegate showTable;

        public static void Show(DataTable source)
        {
            if (showTable != null)
            {
                showTable(source);
            }
        }
    }
}
