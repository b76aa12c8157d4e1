/*
 * Keeps a ListBox's selection and a model list in step through the SelectedItems attached
 * property. Setting the property copies the list into the box and subscribes to the list's
 * CollectionChanged, while the box's SelectionChanged copies the box's selection back into the
 * list. Each direction clears its target and re-adds every item, and one shared flag stops a copy
 * in one direction from setting off the other.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;

namespace Displaying.BindingHelpers
{
    public class ListBoxMultiSelectHelper
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached(
            "SelectedItems",
            typeof(IList),
            typeof(ListBoxMultiSelectHelper),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(OnSelectedItemsChanged)));

        /// <summary>
        /// One flag for all list boxes. While a copy runs, its Clear and Add calls raise
        /// SelectionChanged or CollectionChanged; the flag makes those echoes return at once, so
        /// the list being read is not cleared in the middle of the copy.
        /// </summary>
        private static bool updateInProgress = false;

        /// <summary>
        /// The handler each list box puts on its model list, kept so that it can be taken off a
        /// list that is replaced.
        /// </summary>
        private static readonly DependencyProperty ModelHandlerProperty =
            DependencyProperty.RegisterAttached("ModelHandler", typeof(NotifyCollectionChangedEventHandler), typeof(ListBoxMultiSelectHelper));

        public static IList GetSelectedItems(DependencyObject d)
        {
            return (IList)d.GetValue(SelectedItemsProperty);
        }


        public static void SetSelectedItems(DependencyObject d, IList value)
        {
            d.SetValue(SelectedItemsProperty, value);
        }


        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBox listBox = (ListBox)d;
            IList modelSelection = GetSelectedItems(listBox);
            // The new list, or an empty selection when it is null, shows in the box at once.
            UpdateListBoxFromSelection(listBox);
            var modelHandler = (NotifyCollectionChangedEventHandler)listBox.GetValue(ModelHandlerProperty);
            // Both handlers are made once per list box, so replacing the list adds none.
            if (modelHandler == null)
            {
                modelHandler = (sender, args) =>
                {
                    UpdateListBoxFromSelection(listBox);
                };
                listBox.SetValue(ModelHandlerProperty, modelHandler);
                listBox.SelectionChanged += (sender, args) =>
                {
                    UpdateSelectionFromListBox(listBox);
                };
            }
            // Both the old and the new list are cast to INotifyCollectionChanged, so a model list
            // has to implement it. Unsubscribing the old list stops its changes from reaching this
            // box.
            if (e.OldValue != null)
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= modelHandler;
            if (modelSelection != null)
                ((INotifyCollectionChanged)modelSelection).CollectionChanged += modelHandler;
        }

        private static void UpdateListBoxFromSelection(ListBox listBox)
        {
            if (updateInProgress)
                return;
            updateInProgress = true;
            IList modelSelection = GetSelectedItems(listBox);
            // Example: a model list [A, C] with the box selecting [B] ends with the box selecting
            // A and C.
            listBox.SelectedItems.Clear();
            if (modelSelection != null)
                foreach (var t in modelSelection)
                    listBox.SelectedItems.Add(t);
            updateInProgress = false;
        }

        private static void UpdateSelectionFromListBox(ListBox listBox)
        {
            IList modelSelection = GetSelectedItems(listBox);
            // With no model list there is nothing to write the selection into.
            if (updateInProgress || modelSelection == null)
                return;
            updateInProgress = true;
            modelSelection.Clear();
            if (listBox.SelectedItems != null)
                foreach (var t in listBox.SelectedItems)
                    modelSelection.Add(t);
            updateInProgress = false;
        }
    }
}
