using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    ///     This class SearchAreaView is used to define search view.
    /// </summary>
    public partial class SearchAreaView
    {
        /// <summary>
        /// The keyWordResult is used to store the key word search result.
        /// </summary>
        private KeyWordResults keyWordResult = new KeyWordResults();
        /// <summary>
        /// The getKeyWordResult is used to get key word result.
        /// </summary>
        private System.Func<string, KeyWordResults> getKeyWordResult;
        /// <summary>
        /// The bringKeyWordItemIntoView is used to bring key word item into view.
        /// </summary>
        private System.Func<List<IItemBaseInformation>, IItemBaseInformation, bool> bringKeyWordItemIntoView;
        /// <summary>
        /// The closeAction is used to store the close action.
        /// </summary>
        private System.Action closeAction;

        /// <summary>
        /// The keyWord is used to store the search key word.
        /// </summary>
        private string keyWord;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchAreaView"/> class.
        /// </summary>
        public SearchAreaView()
        {
            // The text box is wired in code, so keyWord follows every keystroke and the search
            // always uses the text as it is now, not the text from the last search.
            this.InitializeComponent();
            this.findText.TextChanged += new TextChangedEventHandler(this.FindText_TextChanged);
        }

        /// <summary>
        /// The FindText_TextChanged is used to operate FindText_TextChanged.
        /// </summary>
        /// <param name="sender">The sender is used to indicate sender.</param>
        /// <param name="e">The e is used to represent TextChanged event.</param>
        private void FindText_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.keyWord = this.findText.Text;
        }

        /// <summary>
        /// Initialize the search view.
        /// </summary>
        /// <param name="getKeyWordResult">get the key word queue</param>
        /// <param name="bringKeyWordItemIntoView">choose the item the menu's location.</param>
        /// <param name="closeAction">close the action.</param>
        public void Initialize(
            Func<string,KeyWordResults> getKeyWordResult,
            Func<List<IItemBaseInformation>, IItemBaseInformation, bool> bringKeyWordItemIntoView, Action closeAction)
        {
            // All three delegates are called without a null check. Initialize must therefore run
            // before the user can search, jump or close.
            this.getKeyWordResult = getKeyWordResult;
            this.bringKeyWordItemIntoView = bringKeyWordItemIntoView;
            this.closeAction = closeAction;
        }

        /// <summary>
        /// get the key word
        /// </summary>
        /// <returns>return a key word.</returns>
        public string GetKeyword()
        {
            string keyWord = string.Empty;
            // A null keyword becomes empty and trailing whitespace is cut off. Leading whitespace
            // stays, apart from the collapse below.
            keyWord = (this.keyWord ?? string.Empty).TrimEnd();
            if (keyWord != string.Empty && keyWord != null && keyWord.Length > 0)
            {
                // Any run of whitespace, including tabs and line breaks, is collapsed to one
                // space. For example "flow  \t rate " becomes "flow rate".
                Regex reg = new Regex(@"[\s]+");
                keyWord = reg.Replace(keyWord, " ");
            }

            return keyWord;
        }

        /// <summary>
        /// search the key word.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the e.</param>
        private void SearchKeyWord(object sender, RoutedEventArgs e)
        {
            status.Text = Properties.Resources.STR_SEARCH_SEARCHING;
            // The keyword is read on the UI thread before the task starts, because the background
            // lambda must not read the text box state.
            string KeyWord = this.GetKeyword();
            Task task = Task.Factory.StartNew(() =>
            {
                // The result field is replaced from the worker thread and then read in the
                // continuation. The ContinueWith ordering keeps the read after the write.
                this.keyWordResult = this.getKeyWordResult(KeyWord);
            });
            // The continuation runs even if the search task faulted. In that case keyWordResult
            // still holds the previous result, and the grid shows that result again.
            task.ContinueWith((previousTask) => this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Threading.ThreadStart(() =>
                    {
                        // A null Items list is shown as a count of "0" and leaves the jump button
                        // disabled.
                        this.searchResultCount.Text = this.keyWordResult.Items != null ? this.keyWordResult.Items.Count.ToString() : "0";
                        this.resultDataGrid.ItemsSource = this.ParseSearchResult(this.keyWordResult);
                        status.Text = Properties.Resources.STR_SEARCH_Done;
                        if (this.keyWordResult.Items != null && this.keyWordResult.Items.Count != 0)
                        {
                            jumpBtn.IsEnabled = true;
                            // Selecting the first row means Jump can act at once, without the user
                            // touching the grid.
                            this.resultDataGrid.SelectedIndex = 0;
                        }
                        else
                        {
                            jumpBtn.IsEnabled = false;
                        }
                    }))); 
        }

        /// <summary>
        /// parse search result.
        /// </summary>
        /// <param name="keyWordResult">the key word result.</param>
        /// <returns>the search result.</returns>
        private IEnumerable ParseSearchResult(KeyWordResults keyWordResult)
        {
            List<SearchResult> searchResults = new List<SearchResult>();
            if (keyWordResult.Items != null)
            {
                foreach (KeyWordResultItem item in keyWordResult.Items)
                {
                    // The menu column is always empty here, so only the parameter name and message
                    // carry a highlight.
                    string menu = string.Empty;

                    searchResults.Add(new SearchResult()
                    {
                        Menu = new HighLightContent() { Content = menu, KeyWork = this.GetKeyword() },
                        ParameterName = new HighLightContent() { Content = item.Label, KeyWork = this.GetKeyword() },
                        Value = item.Value,
                        Message = new HighLightContent() { Content = item.Message, KeyWork = this.GetKeyword() },
                        BaseItem = item.BaseItem,
                        Path = item.MenuPath
                    });
                }
            }

            return searchResults;
        }

        /// <summary>
        /// the double click button's response.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the e.</param>
        private void resultDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGrid searchResultGrid = sender as DataGrid;
            // The double click jumps to the selected row. Under the same check as the Jump button,
            // the jump happens before the view is closed.
            if (this.resultDataGrid.SelectedItem != null)
            {
                SearchResult search = this.resultDataGrid.SelectedItem as SearchResult;
                // The cast uses "as", so a selected item that is not a SearchResult would make
                // search null at this point.
                this.bringKeyWordItemIntoView(search.Path, search.BaseItem);
                this.closeAction();
            }
        }

        /// <summary>
        /// The CloseButton_Click is used to operate the CloseButton Click.
        /// </summary>
        /// <param name="sender">The sender is used to indicate button click.</param>
        /// <param name="e">The e is used to represent click event.</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.closeAction();
        }

        /// <summary>
        /// the jump button's response.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the e.</param>
        private void JumpButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.resultDataGrid.SelectedItem != null)
            {
                SearchResult search = this.resultDataGrid.SelectedItem as SearchResult;
                this.bringKeyWordItemIntoView(search.Path, search.BaseItem);
                this.closeAction();
            }
        }

        /// <summary>
        /// The resultDataGrid_PreviewMouseWheel is used to raise the mouse wheel event again on the result grid.
        /// </summary>
        /// <param name="sender">The sender is used to indicate this control.</param>
        /// <param name="e">The e is used to represent mouse movement.</param>
        private void resultDataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A fresh MouseWheel event is raised on the grid so it scrolls. The original preview
            // event is left unhandled.
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sender;
            this.resultDataGrid.RaiseEvent(eventArg);
        }

        /// <summary>
        /// The resultDataGrid_PreviewTouchMove is used to raise the touch move event again on the result grid.
        /// </summary>
        /// <param name="sender">The sender is used to indicate this control.</param>
        /// <param name="e">The e is used to represent touch movement.</param>
        private void resultDataGrid_PreviewTouchMove(object sender, TouchEventArgs e)
        {
            // Touch movement is raised again as TouchMove on the grid, so touch dragging goes
            // through the same path as the wheel.
            TouchEventArgs eventArg = new TouchEventArgs(e.TouchDevice, e.Timestamp);
            eventArg.RoutedEvent = UIElement.TouchMoveEvent;
            eventArg.Source = sender;
            this.resultDataGrid.RaiseEvent(eventArg);
        }
    }

    /// <summary>
    /// This is a row of the result grid. Path and BaseItem are passed unchanged to the
    /// bring-into-view delegate when the user jumps.
    /// </summary>
    public class SearchResult
    {
        public HighLightContent Menu
        {
            get;
            set;
        }

        public HighLightContent ParameterName
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }

        public HighLightContent Message
        {
            get;
            set;
        }

        public IItemBaseInformation BaseItem
        {
            get;
            set;
        }

        public System.Collections.Generic.List<IItemBaseInformation> Path
        {
            get;
            set;
        }
    }
}
