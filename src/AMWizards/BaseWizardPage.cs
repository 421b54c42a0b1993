/*
 * Provides a UserControl-based wizard page that starts hidden, valid and idle, and whose load,
 * save, cancel, leaving and closing hooks do nothing until a subclass overrides them. A page
 * reports progress by calling ShowLoadingLabel or HideLoadingLabel. These update IsBusy and
 * ValidationMessage and then call CallBack, so whatever receives the page in HandleCallback reads
 * the new state. Show and Hide reach the wizard only through the explicit IWizardPage
 * implementations.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMWizards
{
    /// <summary>
    /// Default implementation of wizard page which is derived from the user control.
    /// </summary>
    /// <see cref="IWizardPage"/>
    /// <see cref="IWizardCallBackHandler"/>
    public class BaseWizardPage : UserControl, IWizardPage
    {
        #region Ctor

        /// <summary>
        /// Each instance gets a fresh Guid as its Id, and ValidationMessage stays null until a
        /// loading call sets it.
        /// </summary>
        public BaseWizardPage()
        {
            this.InitializeComponent();
            this.Id = Guid.NewGuid();
            this.DoubleBuffered = true;
            this.Hide();

            PageValid = true;
            IsBusy = false;
            PageDescription = string.Empty;
        }

        #endregion

        #region Implementation of IWizardPage

        public UserControl Content
        {
            // The page is its own content, so hosting Content places this control itself.
            get { return this; }
        }

        public Guid Id { get; protected set; }
        public string NameInList { get; set; }

        public string PageDescription { get; set; }
        public bool ShouldBeSkipped { get; set; }
        
        public virtual void LoadData()
        {
        }

        public bool IsUtilityPage { get; set; }

        public virtual bool PageValid { get; protected set; }
        public virtual void Save()
        {
        }
        public virtual void Cancel()
        {
        }

        public bool IsBusy { get; protected set; }
        public virtual void OnPageLeaving()
        {

        }

        #endregion
        
        #region Implementation of IPagable

        public virtual void OnPageClosing()
        {
        }

        #endregion
        
        public string ValidationMessage { get; protected set; }
        
        /// <summary>
        /// IsBusy and the message are set before CallBack runs. A handler such as
        /// BaseWizardController.HandleCallback reads both, so reversing the order would show the
        /// previous state.
        /// </summary>
        protected void ShowLoadingLabel(string text)
        {
            IsBusy = true;
            ValidationMessage = text;

            CallBack();
        }

        protected void HideLoadingLabel()
        {
            IsBusy = false;
            ValidationMessage = string.Empty;

            CallBack();
        }

        /// <summary>
        /// Callbacks wizard controller.
        /// </summary>
        protected virtual void CallBack()
        {
            zc.HandleCallback(this);
        }
        
        protected IWizardCallBackHandler zc;

        #region Auto-generated

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;

        void IWizardPage.Show()
        {
            this.Show();
        }

        void IWizardPage.Hide()
        {
            this.Hide();
        }
        #endregion

    }
}
