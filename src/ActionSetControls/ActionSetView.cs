using System;
using System.Drawing;
using System.Windows.Forms;
using BraviDor.Annotations;
using BraviDor.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.ActionSetControls
{
    /// <summary>
    /// Provides views and editing for basic properties of an action set. This includes the name, enabled status
    /// and filter expression. 
    /// </summary>
    public partial class ActionSetView : UserControl, ICustomControl, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ActionSetView class.
        /// </summary>
        public ActionSetView()
        {
            InitializeComponent();
            stringSettingValueControlName.FocusLost += StringSettingValueControlNameFocusLost;
            boolControlEnabled.Changed += BoolControlEnabledChanged;
        }

        #endregion

        /// <summary>
        /// Null until Value is assigned. DoBinding, Revert and the filter button click all
        /// dereference it without a check, so they must not run before an action set is assigned.
        /// </summary>
        [CanBeNull]
        private ActionSet value;
        /// <summary>
        /// True between BeginSetup and EndSetup. While set, OnChanged and OnFilterAdded clear
        /// IsChanged and raise no event.
        /// </summary>
        private bool isSetup;
        /// <summary>
        /// Holds the edited filter apart from the action set, so DoBinding can copy it back and
        /// Revert can restore it.
        /// </summary>
        private string filterExpression;

        public ActionSet OriginalActionSet
        {
            get { return value; }
        }

        /// <summary>
        /// The actionset for the view. This is the business object or entity that is being viewed and edited.
        /// </summary>
        [CanBeNull]
        public ActionSet Value
        {
            // Reading Value first writes the control contents back into the action set through
            // DoBinding. Any read therefore commits pending edits to the object.
            get
            {
                if (value != null)
                {
                    DoBinding();
                }

                return value;
            }

            set
            {
                // Assigning the name and enabled controls below can raise their Changed events.
                // Setup mode keeps those programmatic updates from marking the view changed.
                BeginSetup();
                this.value = value;

                // A null value leaves the controls and the filter label showing whatever they held
                // before.
                if (value != null)
                {
                    stringSettingValueControlName.Value = value.Name;
                    boolControlEnabled.Value = value.Enabled;
                    filterExpression = value.FilterExpression;
                    UpdateFilterLabel();
                }

                EndSetup();
            }
        }

        /// <summary>
        /// Takes the data entered in the controls and updates the business object or entity. 
        /// </summary>
        public void DoBinding()
        {
            value.Name = stringSettingValueControlName.Value;
            value.Enabled = boolControlEnabled.Value;
            value.FilterExpression = filterExpression;
        }

        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
            isSetup = true;
        }

        public void EndSetup()
        {
            isSetup = false;
        }

        public void Save()
        {
            IsChanged = false;
        }

        public void Revert()
        {
            // Does nothing when no user change is recorded, so the controls keep their current
            // contents.
            if (IsChanged)
            {
                boolControlEnabled.Value = value.Enabled;
                stringSettingValueControlName.Value = value.Name;
                filterExpression = value.FilterExpression;
                UpdateFilterLabel();
                // Assigning the controls above may have set IsChanged again through
                // VariableControlChanged, because setup mode is not used here. The flag is cleared
                // last for that reason.
                IsChanged = false;
            }
        }

        private void UpdateFilterLabel()
        {
            // With no action set there is nothing to show, so the label keeps its previous state.
            if (value == null)
            {
                return;
            }


            if (String.IsNullOrEmpty(filterExpression))
            {
                var font = new Font(labelFilterExpression.Font.FontFamily, labelFilterExpression.Font.Size, FontStyle.Regular);
                labelFilterExpression.Font = font;
            }
            else
            {
                var font = new Font(labelFilterExpression.Font.FontFamily, labelFilterExpression.Font.Size, FontStyle.Underline);
                labelFilterExpression.Font = font;
            }

            labelFilterExpression.Text = String.IsNullOrEmpty(filterExpression)
                                             ? "Add filters for the actionset"
                                             : "This actionset is filtered. Use the filter button to add/modify filters.";

            // Exactly one of two states is shown. With a filter, only the link displaying the
            // expression is visible. Without one, the button and the hint label are visible.
            if (!String.IsNullOrEmpty(filterExpression))
            {
                linkLabelFilters.Text = filterExpression;
                linkLabelFilters.Visible = true;
                buttonFilter.Visible = false;
                labelFilterExpression.Visible = false;
            }
            else
            {
                linkLabelFilters.Visible = false;
                buttonFilter.Visible = true;
                labelFilterExpression.Visible = true;
            }              
        }

        private void BoolControlEnabledChanged(object sender, EventArgs e)
        {
            ActionSetEnabled(e);
        }

        private void StringSettingValueControlNameFocusLost(object sender, EventArgs e)
        {
            TextBoxLoseFocus(e);
        }

        private void VariableControlChanged(object sender, EventArgs e)
        {
            OnChanged(e);
        }

        /// <summary>
        /// When the enable checkbox is changed. Not triggered on programmatic change.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ActionSetEnableChanged;

        private void ActionSetEnabled(EventArgs e)
        {
            EventHandler handler = ActionSetEnableChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// When the name textbox is loses focus.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler TextBoxFocusLost;

        private void TextBoxLoseFocus(EventArgs e)
        {
            EventHandler handler = TextBoxFocusLost;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Triggered when one of the values in the view is changed. Not triggered on programmatic changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Changed;

        private void OnChanged(EventArgs e)
        {
            // Runs during setup as well, so a programmatic change inside setup mode leaves
            // IsChanged false.
            IsChanged = !isSetup;
            EventHandler handler = Changed;
            if (handler != null && !isSetup) handler(this, e);
        }


        /// <summary>
        /// Triggered when a filter expression is added or changed in the actionset. 
        /// </summary>
        [field: NonSerialized]
        public event EventHandler FilterAdded;

        private void OnFilterAdded(EventArgs e)
        {
            IsChanged = !isSetup;
            EventHandler handler = FilterAdded;
            if (handler != null && !isSetup) handler(this, e);
        }

        /// <summary>
        /// Handles the actionset filter button click and opens the expression builder to modify and add a filter. 
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="e">
        /// Information about the event.
        /// </param>
        private void ButtonFilterClick(object sender, EventArgs e)
        {
            var expressionBuilderForm = new FilterExpressionBuilderDialog { Subtitle = value.Name, Expression = filterExpression };
            var dialogResponse = expressionBuilderForm.ShowDialog();

            // The dialog result is compared against the untrimmed text. An edit that only adds
            // whitespace therefore still counts as a change, even though it stores the same
            // trimmed filter.
            if (dialogResponse == DialogResult.OK && !String.Equals(filterExpression, expressionBuilderForm.Expression))
            {                
                // Surrounding whitespace is dropped before storing. A whitespace-only entry
                // becomes empty and shows the "Add filters" state.
                filterExpression = expressionBuilderForm.Expression.Trim();
                UpdateFilterLabel();

                OnChanged(e);
                OnFilterAdded(e);
            }
            // ShowDialog does not dispose the form when it closes, so it is released here
            // explicitly.
            expressionBuilderForm.Dispose();
        }

        private void linkLabelFilters_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clicking the link behaves the same as the filter button and opens the same dialog.
            ButtonFilterClick(sender, e);
        }

        #region Code provided in code tutorial for .Net. This is the code to implement a dispose method.

        /// <summary>
        /// Has Dispose already been called?
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Finalizes an instance of the <see cref="ActionSetView"/> class. 
        /// Allows an <see cref="Object"/> to attempt to free resources and perform other cleanup operations before the <see cref="Object"/> is reclaimed by garbage collection.
        /// </summary>
        ~ActionSetView() { Dispose(false); }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ActionSetView"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Guards against repeated disposal, whether it comes through the explicit interface or
            // from the finalizer.
            if (!disposed)
            {
                if (disposing)
                {
                    // Release managed resources here
                    stringSettingValueControlName.Changed -= VariableControlChanged;
                    boolControlEnabled.Changed -= VariableControlChanged;
                    buttonFilter.Click -= ButtonFilterClick;
                    stringSettingValueControlName.FocusLost -= StringSettingValueControlNameFocusLost;
                    boolControlEnabled.Changed -= BoolControlEnabledChanged;
                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            // Set after the work, so a second call skips it.
            disposed = true;
        }

        #endregion
    }
}
