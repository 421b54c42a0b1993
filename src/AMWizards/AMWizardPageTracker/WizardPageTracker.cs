namespace BraviDor.UI.Controls.AMWizards.AMWizardPageTracker;

using BraviDor.Data.Types;
using System.Linq;
using System;
using Telerik.WinControls.UI;
using System.Collections.Generic;
using System.Windows.Forms;


/// <summary>
/// Used to share changes in page location internal to a <see cref="WizardPageTracker"/>
/// </summary>
public class WizardPageLocationChangedEventArgs
{
    /// <summary>
    /// Returns or assigns a <see cref="WizardPageLocation"/> value that specifies the recorded location of the current wizard page.
    /// </summary>
    public WizardPageLocation PageLocation {get;set;}

    /// <summary>
    /// Returns or assigns a <see cref="int"/> value that specifies the recorded page index of the current wizard page.
    /// </summary>
    public int PageIndex { get; set; }

    /// <summary>
    /// Returns or assigns a <see cref="int"/> value that specifies the recorded page index of the previous wizard page.
    /// </summary>
    public int PreviousPageIndex { get; set; }
}

/// <summary>
/// Handles the records and the switching of the <see cref="IWizardPage"/> list and <see cref="IWizardView"/> 
/// </summary>
public class WizardPageTracker : VirtualDictionary<int, IWizardPage>, IWizardPageTracker
{
    private readonly IWizardView _wizardView;

    /// <summary>
    /// Returns or assigns the <see cref="IWizardPage"/> that is the currently displayed page.
    /// </summary>
    public IWizardPage CurrentPage { get; set; }

    /// <summary>
    /// Returns or assigns the first and the initial displayed <see cref="IWizardPage"/>.
    /// </summary>
    private IWizardPage FirstPage { get; set; }

    /// <summary>
    /// Returns or assigns the last and the final displayed <see cref="IWizardPage"/>
    /// </summary>
    private IWizardPage LastPage { get; set; }

    /// <summary>
    /// Returns or assigns a <see cref="WizardPageLocation"/> value that specifies the recorded location of the current wizard page.
    /// </summary>
    private WizardPageLocation PageLocation { get; set; }


    /// <summary>
    /// Returns the index of the next <see cref="IWizardPage"/> use. If can't move to the next page a return index of -1 will be provided.
    /// </summary>
    private int NextPageIndex
    {
        get
        {
            // On the last page this returns -1. Callers must treat -1 as "no page", because
            // NotifyPageChanged ignores keys that are not present.
            if (!CanMoveNext)
            {
                return -1;
            }

            // This finds the lowest key above the current page's key that is not skipped. If every
            // later page is skipped, Min throws on the empty sequence. With pages 1 to 4 where
            // page 3 is skipped, moving from page 2 gives 4.
            return Keys.Where(k => k > this.FirstOrDefault(val => val.Value.Id == this.CurrentPage.Id).Key)
                       .Where(i => !this[i].ShouldBeSkipped)
                       .Min();
        }
    }

    /// <summary>
    /// Returns the index of the previous <see cref="IWizardPage"/> use. If can't move back a return index of -1 will be provided.
    /// </summary>
    private int PreviousPageIndex
    {
        get
        {
            if (!CanMovePrevious)
            {
                return -1;
            }

            // This is the mirror of NextPageIndex. It takes the highest key below the current one
            // that is not skipped, and Max throws if no such key exists.
            return Keys.Where(k => k < this.FirstOrDefault(val => val.Value.Id == this.CurrentPage.Id).Key)
                       .Where(i => !this[i].ShouldBeSkipped)
                       .Max();
        }
    }

    /// <summary>
    /// Returns the index of the last page.
    /// </summary>
    private int LastPageIndex => Keys.Max();

    /// <summary>
    /// Returns the index of the first page.
    /// </summary>
    private int FirstPageIndex => Keys.Min();

    /// <summary>
    /// Returns a <see cref="bool"/> value that specifies if the controller can switch to the next <see cref="IWizardPage"/>.
    /// </summary>
    public bool CanMoveNext => this.CurrentPage.Id != LastPage.Id;

    /// <summary>
    /// Returns a <see cref="bool"/> value that specifies if the controller can switch to the previous <see cref="IWizardPage"/>. 
    /// </summary>
    public bool CanMovePrevious => this.CurrentPage.Id != FirstPage.Id;

    /// <summary>
    /// Returns or assigns a <see cref="bool"/> that sets whether the Next and Previous buttons should be hidden and the Cancel button disabled when the last page is displayed. The user would still be able to finish.
    /// </summary>
    public bool HideNavigationButtonsOnLastPage { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="wizardView"></param>
    public WizardPageTracker(IWizardView wizardView)
    {
        PageLocation = WizardPageLocation.Start;
        this._wizardView = wizardView;
    }

    /// <summary>
    /// Add the <see cref="IWizardPage"/> to the tracker list
    /// </summary>
    /// <param name="page">An <see cref="IWizardPage"/> use as the wizard process</param>
    public void Add(IWizardPage page)
    {
        // Keys run from 1 up to Count with no gaps. That only holds because removal is never used
        // after pages are added.
        var index = this.Count + 1;
        base.Add(index, page);
    }

    /// <summary>
    /// Not supported; pages are numbered by <see cref="Add(IWizardPage)"/>.
    /// </summary>
    /// <exception cref="Exception"></exception>
    public override void Add(int orderNo, IWizardPage page)
    {
        // An explicit key could break the contiguous numbering, so adding a page with a
        // caller-chosen key is refused.
        throw new Exception(WizardMessages.WizardPageTracker_Exception);
    }

    /// <summary>
    /// Loads all the pages into the wizard view.
    /// </summary>
    public void LoadWizardPages()
    {
        foreach (var page in this.Values)
        {
            page.Content.Dock = DockStyle.Fill;
            _wizardView.WizardPageControlCollection.Add(page.Content);
        }

        // FirstPage and LastPage are set once here, so pages added after this call are never
        // treated as the first or last page.
        this.FirstPage = this[this.Keys.Min()];
        this.CurrentPage = this.FirstPage;
        this.LastPage = this[this.Keys.Max()];
        SetUpTheList();

        _wizardView.TitleLabelText = CurrentPage.NameInList;
    }

    /// <summary>
    /// Create the list view in the wizard view window
    /// </summary>
    private void SetUpTheList()
    {

        _wizardView.WizardListView.Items.Clear();
        // Pages with an empty NameInList get no entry in the side list, so list positions can
        // differ from page keys.
        _wizardView.WizardListView.Items.AddRange(this.Values.Where(v => !string.IsNullOrEmpty(v.NameInList)).Select(v => new ListViewDataItem(v.NameInList)).ToArray());
        // The selection is cleared first so the check below always selects the first item when the
        // list is not empty.
        _wizardView.WizardListView.SelectedIndex = -1;
        // The negative margin pulls the list element outward by 5 pixels on every side.
        _wizardView.WizardListView.ListViewElement.Margin = new Padding(-5);


        if (_wizardView.WizardListView.SelectedItem == null && _wizardView.WizardListView.Items.Any())
        {
            _wizardView.WizardListView.SelectedItem = _wizardView.WizardListView.Items[0];
        }
    }

    /// <summary>
    /// Used to switch and display a specific <see cref="IWizardPage"/>.
    /// </summary>
    /// <param name="wizardPage"></param>
    public void DisplayWizardPage(IWizardPage wizardPage)
    {
        CurrentPage.Hide();
        // The old key is looked up before CurrentPage is replaced, so NotifyPageChanged hides the
        // page being left.
        var currentPageKey = this.FirstOrDefault(val => val.Value.Id == this.CurrentPage.Id).Key;

        CurrentPage = wizardPage;
        this.PageLocation = !CanMovePrevious ? WizardPageLocation.Start : !CanMoveNext ? WizardPageLocation.End : WizardPageLocation.Middle;
        wizardPage.Show();
        NotifyPageChanged(currentPageKey);
    }

    /// <summary>
    /// Used to switch and display the first <see cref="IWizardPage"/> on window start or reset.
    /// </summary>
    /// <remarks>
    /// This function runs <see cref="IWizardPage.LoadData"/> on the  <see cref="IWizardPage"/> before display.
    /// </remarks>
    public void DisplayFirstPage()
    {
        this.CurrentPage?.Hide();
        this.FirstPage.Show();
        this.CurrentPage = this.FirstPage;
        this.PageLocation = WizardPageLocation.Start;
        this.CurrentPage.LoadData();
        _wizardView.PreviousButtonEnabled = false;
        _wizardView.DescriptionText = CurrentPage.PageDescription;
    }

    /// <summary>
    /// Used to switch and display the previous <see cref="IWizardPage"/> in the <see cref="WizardPageTracker"/>.
    /// </summary>
    /// <returns>The current <see cref="IWizardPage"/> so the wizard process can load data on the current page.</returns>
    public IWizardPage MovePagePrevious()
    {
        var currentPage = this.CurrentPage;

        if (PageLocation == WizardPageLocation.Start || CurrentPage == null)
        {
            return currentPage;
        }

        // Location is taken from the target index. Landing on the first key marks Start, which
        // then blocks any further move back.
        this.PageLocation = this.PreviousPageIndex == this.FirstPageIndex ? WizardPageLocation.Start : WizardPageLocation.Middle;
        currentPage = this[this.PreviousPageIndex];

        CurrentPage = currentPage;
        // After the move, NextPageIndex is the first non-skipped page above the new current page,
        // which is usually the page just left. If a skip flag has changed in between, the page
        // left may not be hidden.
        NotifyPageChanged(NextPageIndex);

        return currentPage;
    }

    /// <summary>
    /// Used to switch and display the next <see cref="IWizardPage"/> in the <see cref="WizardPageTracker"/>.
    /// </summary>
    /// <returns>The current <see cref="IWizardPage"/> so the wizard process can load data on the current page.</returns>
    public IWizardPage MovePageNext()
    {
        var currentPage = this.CurrentPage;

        if (PageLocation == WizardPageLocation.End || CurrentPage == null)
        {
            return currentPage;
        }

        // NextPageIndex is read before CurrentPage changes, so it still points at the target page.
        // The loading panel is shown here and is cleared by the page or the view.
        this.PageLocation = this.NextPageIndex == this.LastPageIndex ? WizardPageLocation.End : WizardPageLocation.Middle;
        _wizardView.LoadingPanelVisible = true;
        currentPage = this[this.NextPageIndex];

        CurrentPage = currentPage;
        // This is recomputed from the new current page, so it points back to the page just left,
        // unless skip flags have changed.
        NotifyPageChanged(PreviousPageIndex);

        return currentPage;
    }

    /// <summary>
    /// Moves the <see cref="IWizardView"/> to the last page and clears all of the navigation buttons.
    /// </summary>
    public void MoveToErrorPage()
    {
        // This lookup uses reference equality, unlike the Id comparison used elsewhere. If no
        // entry matches, the key is 0, which is never a page key, so nothing is hidden.
        var currentPageKey = this.FirstOrDefault(c => c.Value == this.CurrentPage).Key;

        // Setting End blocks MovePageNext. MovePagePrevious does not check End, so going back
        // still depends on the view's buttons.
        this.PageLocation = WizardPageLocation.End;
        CurrentPage = LastPage;
        _wizardView.EnableNavigation(false);

        NotifyPageChanged(currentPageKey);
        CurrentPage.LoadData();
        _wizardView.IsLoading = false;
    }

    /// <summary>
    /// Handles the most needed adjustments of the <see cref="IWizardView"/> everytime a page is switched.
    /// </summary>
    /// <param name="previousPageIndex"></param>
    /// <remarks>Toggles the visibility of the <see cref="IWizardPage"/>'s, changed the navigation buttons and list buttons show the user where they are, and tells
    /// the <see cref="IWizardPage"/> who is the registered callback handler for the wizard to preform their wizard operations.
    /// </remarks>
    private void NotifyPageChanged(int previousPageIndex)
    {
        // The key is checked before use because callers can pass -1 or 0 when no page was found.
        if (ContainsKey(previousPageIndex))
        {
            this[previousPageIndex].Hide();
        }

        this.CurrentPage.Show();
        _wizardView.PreviousButtonEnabled = CanMovePrevious;
        _wizardView.NextButtoEnabled = CanMoveNext;
        _wizardView.WizardListView.SelectedIndex = -1;

        // The list item is found by its text, so a page with no name, or with a name another page
        // also uses, highlights nothing or the wrong item.
        ListViewDataItem listItem = _wizardView.WizardListView.Items.FirstOrDefault(i => i.Text == CurrentPage.NameInList);

        if (listItem != null)
        {
            _wizardView.WizardListView.SelectedItem = listItem;
        }

        _wizardView.TitleLabelText = CurrentPage.NameInList;
        // Finish is enabled only on the last page, because only there is CanMoveNext false.
        _wizardView.FinishButtonEnabled = !CanMoveNext;

        // Once hidden, these buttons are not restored, because nothing in this method shows them
        // again.
        if (HideNavigationButtonsOnLastPage && this.CurrentPage == LastPage)
        {
            _wizardView.ShowPreviousButton = false;
            _wizardView.ShowNextButton = false;
            _wizardView.CancelButtonEnabled = false;
            _wizardView.ShowFinishButton = true;
            _wizardView.FinishButtonText = WizardMessages.WizardPageTracker_FinishButtonText;
        }
    }
}
