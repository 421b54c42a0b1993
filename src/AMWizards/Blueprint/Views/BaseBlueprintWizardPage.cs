using System;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data.Validation;

using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;

using ToolTip = System.Windows.Forms.ToolTip;


using Telerik.WinControls;


namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    /// <summary>
    /// BaseBlueprintWizardPage acts as a base class for all bp wizard pages
    /// </summary>
    public class BaseBlueprintWizardPage : BaseWizardPage
    {

        #region Private Properties
        protected AMBlueprint ActiveBlueprint
        {
            get
            {
                // The handler is assigned by each derived page's constructor. Reading the
                // blueprint before that throws instead of returning null.
                if (CallBackHandler == null)
                {
                    throw new ArgumentNullException("CallBackHandler", "Set CallBackHandler in your wizard page before accessing ActiveBlueprint.");
                }
                return CallBackHandler.Blueprint;
            }
        }
        #endregion

        #region Public Accessors
        protected void SetBlueprint(AMBlueprint blueprint)
        {
            // A null blueprint is replaced by an empty one, so ActiveBlueprint never hands out
            // null after this call.
            CallBackHandler.Blueprint = blueprint ?? new AMBlueprint();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The call back handler for the wizard page
        /// </summary>
        protected IBlueprintCallbackHandler CallBackHandler { get; set; }

        #endregion

        #region Protected fields
        /// <summary>
        /// The tooltip for displaying in the form
        /// </summary>
        protected RadToolTip ToolTipNotification = new RadToolTip();

        #endregion

        #region Constructor & Initialize
        protected BaseBlueprintWizardPage()
        {
            Load += OnBaseBlueprintWizardPageLoad;
        }

        private void OnBaseBlueprintWizardPageLoad(Object sender, EventArgs eventArgs)
        {
            // Only direct child controls that already have bindings when the page loads get the
            // hide handlers. Nested controls and bindings added later are not covered.
            foreach (Control control in Controls.Cast<Control>().Where( control => control.DataBindings.Count > 0))
            {
                control.Enter += HideToolBar;
                control.Leave += HideToolBar;
            }
        }
       


        #endregion

        #region Methods

        /// <summary>
        /// Just forwards the Wizard Controls CallBack method to the bp controller.
        /// CallBackHandler will do the kind of handling that is required for this specific kind of Wizard
        /// </summary>
        protected override void CallBack()
        {
            CallBackHandler.HandleCallback(this);
        }

        /// <summary>
        /// Shows a tooltip associated with the specified component
        /// </summary>
        /// <param name="control">The relevant control to which the tooltip should apply</param>
        /// <param name="text">The text/message of the tooltip</param>
        protected void ShowWarningToolTip(Control control,string text)
        {
            ToolTipNotification.ToolTipTitle = WizardMessages.BpViewsBaseBlueprintPage_ShowWarningToolTip;
            ToolTipNotification.ToolTipIcon = ToolTipIcon.Warning;
            ToolTipNotification.Show(text, control);
        }

        /// <summary>
        /// Returns the control with a certain DataBinding based on the propertyName given
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <returns></returns>
        protected Control GetControlByDataBinding(string propertyName)
        {
            // Only direct child controls are searched, and the first control bound to propertyName
            // wins.
            return Controls.Cast<Control>().FirstOrDefault(control => control.DataBindings.Cast<Binding>().Any(binding => binding.BindingMemberInfo.BindingMember == propertyName));
        }
        #endregion

        #region Overrides of BaseWizardPage

        protected virtual ValidationResult ValidatePage()
        {
            return new ValidationResult(true);
        }

        public override bool PageValid
        {
            get
            {
                // Validity is recomputed from ValidatePage on every read instead of being taken
                // from a stored value.
                if (!ValidatePage().IsValid)
                {
                    return false;
                }
                return true;
            }
            protected set
            {
                base.PageValid = value;
            }
        }

        public void ShowValidationMessage()
        {
            var validationResult = ValidatePage();
            
            if (!validationResult.IsValid)
            {
                // The warning is shown as a tooltip on the control bound to the failing property
                // when one is found. Otherwise, or when no property is named, it falls back to a
                // message box.
                if (!string.IsNullOrEmpty(validationResult.PropertyName))
                {
                    var control = GetControlByDataBinding(validationResult.PropertyName);
                    if (control!=null)
                    {
                        ShowWarningToolTip(control, validationResult.ValidationMessage);
                        return;
                    }
                }
                // ValidationMessage is shown as is.
                AMMessageBox.ShowWarningMessage(ParentForm, validationResult.ValidationMessage);
            }
        }


        /// <summary>
        /// When the user leaves the wizard page
        /// the tooltip has to be hidden
        /// </summary>
        protected void HideToolBar(Object sender, EventArgs eventArgs)
        {
            ToolTipNotification.Hide();
        }

        public override void LoadData()
        {
            // The bindings are cleared so that derived pages can bind the same properties again on
            // each load. WinForms throws when one property is bound twice.
            ClearDataBindings();
        }


        protected void ClearDataBindings()
        {
            foreach (Control control in Controls.Cast<Control>().Where(control => control.DataBindings.Count > 0))
            {
                control.DataBindings.Clear();
            }

        }

        public override void OnPageLeaving()
        {
            // The message is only shown; leaving the page is not blocked here.
            ShowValidationMessage();
        }

        #endregion


    }
}
