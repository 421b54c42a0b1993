/*
 * Shows a metadata record as a read-only rich-text list of labelled fields under a hide/show
 * header, and turns clicks on its links into actions. Setting Value appends the known date and
 * author fields, converting tick counts to local time; callers can also append plain, filter-link
 * or hyperlink fields through the Add methods. A clicked link either opens a UI hyperlink or opens
 * a filter dialog that can rewrite the auto-add rule of the collection named by CollectionGuid.
 * Hiding and showing go through the shared metadata controller, which is also told whenever the
 * control's parent changes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Hyperlinks;
using BraviDor.UI.Entities;
using Telerik.WinControls.Primitives;

namespace BraviDor.UI.Controls
{
    public partial class MetaControl : UserControl, IDisposable
    {
                #region Properties

        public Guid CollectionGuid { get; set; }
        /// <summary>
        /// Counts only the fields added by the Value setter; it is incremented there and never
        /// reset in this class.
        /// </summary>
        public int NumberOfMetaDataEntries { get; set; }
        private Metadata _value;
    
        public Telerik.WinControls.UI.RadPanel HidingControl => panelHiding;
        public Telerik.WinControls.UI.RadPanel Spacer => panelSpacer;
        
        /// <summary>
        /// Backing flag for Hidden; the header button image and label text follow it.
        /// </summary>
        private bool _hidden;
        private bool disposed;
    
        #endregion

        #region Constructor (s)

        public MetaControl()
        {
            InitializeComponent();

            buttonHide.Image = Resources.ChevronUp;

            metaInfoDisplayTextBox.LinkClicked += metaInfoDisplayTextBox_LinkClicked;
        }

        #endregion

        #region Methods
        public Metadata Value
        {
            get { return _value; }
            set
            {
                _value = value;

                // Resets the header to its expanded look. The fields below are appended to
                // whatever the text box already holds, since nothing here clears it, and a null
                // value throws at value.Properties.
                Hidden = false;
                string metaValue;
                if (value.Properties.TryGetValue("Creation date", out metaValue))
                {
                    try
                    {
                        // The stored value is read as a tick count in UTC and shown in local time
                        // in the general "G" format. Text that is not a number, or a tick count
                        // outside the DateTime range, lands in the catch and is shown unchanged,
                        // so "unknown" appears as is.
                        var date = DateTime.SpecifyKind(new DateTime(long.Parse(metaValue)), DateTimeKind.Utc);
                        AddTextField(date.ToLocalTime().ToString("G"), "Creation date:");
                        ++NumberOfMetaDataEntries;
                    }
                    catch (Exception)
                    {
                        AddTextField(metaValue, "Creation date:");
                        ++NumberOfMetaDataEntries;
                    }
                }

                if (value.Properties.TryGetValue("Author", out metaValue))
                {
                    AddTextField(metaValue, "Author:");
                    ++NumberOfMetaDataEntries;
                }
              
                if (value.Properties.TryGetValue("Last modified by", out metaValue))
                {
                    AddTextField(metaValue, "Last modified by:");
                    ++NumberOfMetaDataEntries;
                }
                
                if (value.Properties.TryGetValue("Last modified", out metaValue))
                {
                    try
                    {
                        var date = DateTime.SpecifyKind(new DateTime(long.Parse(metaValue)), DateTimeKind.Utc);
                        AddTextField(date.ToLocalTime().ToString("G"), "Last modified:");
                        ++NumberOfMetaDataEntries;
                    }
                    catch (Exception)
                    {
                        AddTextField(metaValue, "Last modified:");
                        ++NumberOfMetaDataEntries;
                    }
                }
            }
        }
        
        public bool Hidden
        {
            get { return _hidden; }
            set
            {
                _hidden = value;
                // True shows the up chevron and offers to show the information; false shows the
                // down chevron and offers to hide it.
                buttonHide.Image = value ? Resources.ChevronUp : Resources.ChevronDown;
                labelHideInfo.Text = value ? "Show information:" : "Hide information:";
            }
        }

        public void AddTextField(string fieldValue, string fieldName)
        {
            AddTextField(fieldValue, Color.Black, fieldName);
        }
        /// <summary>
        /// Writes the name in gray on its own line, then the value in the given color, then a line
        /// break and a separator written through the text box's overload taking 3.
        /// </summary>
        public void AddTextField(string fieldValue, Color valueColor, string fieldName)
        {
            metaInfoDisplayTextBox.AppendText(fieldName, Color.Gray);
            metaInfoDisplayTextBox.AppendText("\n");

            metaInfoDisplayTextBox.AppendText(fieldValue, valueColor);
            
            metaInfoDisplayTextBox.AppendText("\n");
            metaInfoDisplayTextBox.AppendText("\n",3);
        }

        public void AddFilter(string fieldValue, string fieldName)
        {
            metaInfoDisplayTextBox.AppendText(fieldName, Color.Gray);
            metaInfoDisplayTextBox.AppendText("\n");

            // The value becomes a clickable link; unless it passes UiHyperlink.IsHyperlink,
            // clicking it opens the filter dialog with this text.
            metaInfoDisplayTextBox.InsertLinkWithAutoEllipsis(fieldValue, 80);

            metaInfoDisplayTextBox.AppendText("\n");
            metaInfoDisplayTextBox.AppendText("\n", 3);
        }

        private void AddFieldTitle(string fieldName)
        {
            metaInfoDisplayTextBox.AppendText(fieldName, Color.Gray);
            metaInfoDisplayTextBox.AppendText("\n");
        }

        private void AddFieldFooter()
        {
            metaInfoDisplayTextBox.AppendText("\n");
            metaInfoDisplayTextBox.AppendText("\n", 3);
        }

        /// <summary>
        /// Same layout as AddTextField, but the value may embed hyperlinks written inside double
        /// braces.
        /// </summary>
        public void AddTextFieldWithLinks(string fieldValue, string fieldName)
        {
            AddFieldTitle(fieldName);
            HandleHyperlink(fieldValue);
            AddFieldFooter();
        }

        private void HandleHyperlink(string text)
        {
            // Hyperlink regex
            var re = new Regex("\\{\\{([^}]+)\\}\\}");

            // Because the pattern has a capture group, Split keeps the text inside each pair of
            // braces as its own segment and drops the braces: "see {{x}} now" gives "see ", "x"
            // and " now". Each segment is then tested, so braced text that is not a valid
            // hyperlink is shown as plain text.
            string[] splitted = re.Split(text);

            foreach (string segment in splitted)
            {
                if (UiHyperlink.IsHyperlink(segment))
                {
                    UiHyperlink link = UiHyperlink.FromString(segment);

                    metaInfoDisplayTextBox.InsertLink(link.Label, link.Url);
                }
                else
                {
                    metaInfoDisplayTextBox.AppendText(segment);
                }
            }
        }

        private void ButtonHideClick(object sender, EventArgs e)
        {
            // Hidden is not changed here; the controller receives this control and carries out the
            // switch.
            if (Hidden)
                AMMetaDataController.Controller.Show(this);
            else
                AMMetaDataController.Controller.Hide(this);
        }

        private void MetaControlParentChanged(object sender, EventArgs e)
        {
            // Wired to this control's own ParentChanged, so the sender is this instance.
            var ctrl = (MetaControl)sender;
            AMMetaDataController.Controller.ClearOld(ctrl);
        }

        private void metaInfoDisplayTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            string linkText = e.LinkText;

            if (!string.IsNullOrEmpty(linkText))
            {
                // To work around the automatically added 'dummy://' added by the control checking the guid value of our links, we have to remove it when it's applied.
                const string Scheme = @"dummy://";
                if (linkText.StartsWith(Scheme))
                {
                    linkText = linkText.Substring(Scheme.Length);
                }

                // Text that is not a UI hyperlink is treated as a filter expression, as written by
                // AddFilter.
                if (UiHyperlink.IsHyperlink(linkText))
                {
                    UiHyperlinkController.OpenHyperlink(linkText);
                }
                else
                {
                    OpenCollectionAutoAddFilterDialog(linkText);
                }
            }
        }

        private void OpenCollectionAutoAddFilterDialog(string filter)
        {
            // If no collection has this id, the click has no effect.
            var collection = UIDataController.Controller.Environment.Collections.FirstOrDefault(c => c.Id == CollectionGuid);

            if (collection != null)
            {
                var dialog = new FilterExpressionBuilderDialog()
                {
                    Subtitle = collection.Name,
                    Expression = filter
                };

                // The untrimmed dialog text is compared ordinally with the stored rule, while the
                // trimmed text is what gets saved; the menu is refreshed only when the data
                // controller accepts the edit.
                if (dialog.ShowDialog() == DialogResult.OK && !string.Equals(collection.AutoAddRule, dialog.Expression))
                {
                    collection.AutoAddRule = dialog.Expression.Trim();

                    if(AMMenuController.DataController.EditCollection(collection))
                    {
                        AMMenuController.Controller.RefreshMenu();
                    }
                }

                dialog.Dispose();
            }
        }

        #endregion
        
            
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MetaControl()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeat calls, from the explicit Dispose or from the finalizer, do
            // nothing.
            if (!disposed)
            {
                // Unhooks the link handler first, then disposes the text box, each panel's
                // children before the panel itself, and finally whatever remains in the control's
                // own collection.
                if (disposing)
                {
                    metaInfoDisplayTextBox.LinkClicked -= metaInfoDisplayTextBox_LinkClicked;

                    metaInfoDisplayTextBox.Dispose();

                    DisposeMethodsClass.DisposeCollectionOfControls(panel2.Controls);
                    panel2.Dispose();

                    DisposeMethodsClass.DisposeCollectionOfControls(panelHiding.Controls);
                    panelHiding.Dispose();

                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            disposed = true;
        }
    }
}
