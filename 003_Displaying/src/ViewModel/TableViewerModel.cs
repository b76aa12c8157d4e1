/*
 * Receives a DataTable from the static showTable event and, on the UI dispatcher, publishes its
 * name and the table itself through notifying properties for a table view; when
 * Application.Current is null the table is dropped.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Displaying.ViewModel
{
    public class TableViewerModel : ViewModelBase
    {
        public TableViewerModel()
        {
            Model.TableDisplayer.showTable += ShowTable;
        }

        public void ShowTable(System.Data.DataTable _tableContent)
        {
            try
            {
                // TableName is set first, so its notification fires before that of TableContent; a
                // null table throws inside this lambda on the dispatcher, where the catch blocks
                // below no longer apply.
                Model.ShowTableDelegate showTable_delegate = (System.Data.DataTable tableContent) => 
                {
                    TableName = tableContent.TableName;
                    TableContent = tableContent;
                };
                var application = Application.Current;
                if (application != null)
                {
                    application.Dispatcher.BeginInvoke(showTable_delegate, _tableContent);
                }
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
            catch (System.NullReferenceException)
            {
            }
        }

        public System.Data.DataTable TableContent
        {
            get
            {
                return (tableContent);
            }
            set
            {
                tableContent = value;
                OnPropertyChanged("TableContent");
            }
        }

        private System.Data.DataTable tableContent;
        /// <summary>
        /// Starts empty so a bound title shows nothing before the first table arrives.
        /// </summary>
        private String tableName = "";

        public String TableName
        {
            get
            {
                return (tableName);
            }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }
    }
}
