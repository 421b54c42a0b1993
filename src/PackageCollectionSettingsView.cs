/*
 * Builds and hosts the editors for one collection's settings, limited to variables that belong to
 * the package id given at construction and that allow a collection-scope override. Assigning Value
 * rebuilds everything: variables are fetched for the collection, sorted, filtered, wrapped by the
 * factory and placed in a VariableGroupControl inside the content panel. Each child's Changed
 * event is forwarded through this control's own Changed, and Save and Revert are passed on to
 * every child. After edits, saves, reverts and child resizes, the visible children are given a
 * common width range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls
{
    public class PackageCollectionSettingsView : UserControl, ICustomControl
    {
        #region Fields

        /// <summary>
        /// True between BeginSetup and EndSetup; while set, OnChanged raises nothing and leaves
        /// IsChanged false, so editors created during a rebuild are not reported as user edits.
        /// </summary>
        private bool _isSetup;
        private Collection _value;
        /// <summary>
        /// Filled only by the Value setter, so Value must be assigned before Save, Revert or a
        /// width update runs; each entry is cast to ICustomControl and IWidthEqualization.
        /// </summary>
        private List<Control> _controls;
        /// <summary>
        /// Variables are shown only when their ParentId equals this id.
        /// </summary>
        private readonly Guid _packageId;

        #endregion

        public PackageCollectionSettingsView(Guid packageId)
        {
            InitializeComponent();
            _packageId = packageId;
        }

        public Collection Value
        {
            get { return _value; }
            set
            {
                // Setup mode stays on for the whole rebuild; value must not be null because its Id
                // is read below.
                BeginSetup();
                _value = value;
                panelContent.Controls.Clear();

                // Sorts by DisplayOrderNumber with 0 mapped to Int32.MaxValue, so unnumbered
                // variables go last, then by FriendlyName; orders 2, 0, 1 come out as 1, 2, 0. The
                // filter keeps that order and looks each variable up again by Id and ParentId to
                // read its OverrideRules, keeping only those that list Scope.Collection.
                _controls =
                    UIDataController.Controller.Environment.GetVariables(value.Id, Guid.Empty, Guid.Empty,
                                                                         Guid.Empty, Guid.Empty).OrderBy(
                                                                             @var =>
                                                                             @var.DisplayOrderNumber == 0
                                                                                 ? Int32.MaxValue
                                                                                 : @var.DisplayOrderNumber).
                                                                        ThenBy(var => var.FriendlyName).Where(
                                                                            @var =>
                                                                                {
                                                                                    return @var.ParentId == _packageId &&
                                                                                        UIDataController.Controller.
                                                                                            Environment.GetVariable
                                                                                        (@var.Id,
                                                                                         @var.ParentId).
                                                                                            OverrideRules.Contains(
                                                                                                Scope.Collection);
                                                                                }).Select(
                                                                                    @var =>
                                                                                    AMControlsFactory.
                                                                                        CreateCollectionComponentSettingDecorator
                                                                                        (@var, value)).Cast<Control>().
                                                                                        ToList();
                // The group control fills the content panel and receives each decorator together
                // with the value of the variable it edits.
                var newControl = new VariableGroupControl
                                     <CollectionComponentSettingDecorator> {Dock = DockStyle.Fill, ParentType = GetType()};
                foreach (Control control in _controls)
                {
                    // Hooking events here lets later size changes and edits in any child reach
                    // EqualizeWidth and this control's Changed.
                    AttachEvents(control);
                    newControl.AddControl((CollectionComponentSettingDecorator) control,
                                          ((CollectionComponentSettingDecorator) control).VariableControl.Value);
                }

                // The panel was cleared above, so the new group replaces whatever an earlier Value
                // assignment added.
                panelContent.Controls.Add(newControl);
                EndSetup();
            }
        }

        #region ICustomControl Members

        /// <summary>
        /// Runs for every child edit: the change is passed on first, then widths are recomputed.
        /// </summary>
        private void CustomPackageSettingsViewChanged(object sender, EventArgs e)
        {
            OnChanged(e);
            EqualizeWidth();
        }

        public event EventHandler Changed;

        private void OnChanged(EventArgs e)
        {
            // A change outside setup marks the view changed; one inside setup resets the flag to
            // false.
            IsChanged = !_isSetup;
            if (Changed != null && !_isSetup)
                Changed(this, e);
        }

        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
            _isSetup = true;
        }

        public void EndSetup()
        {
            _isSetup = false;
        }

        /// <summary>
        /// Does nothing unless a child change was reported since the last Save or Revert; otherwise
        /// every child, not only the changed one, is asked to save, and the flag is cleared.
        /// </summary>
        public void Save()
        {
            if (IsChanged)
            {
                foreach (Control control in _controls)
                {
                    ((ICustomControl) control).Save();
                }

                EqualizeWidth();
                IsChanged = false;
            }
        }

        /// <summary>
        /// Mirrors Save: only runs when IsChanged is set, passes Revert to every child and then
        /// clears the flag.
        /// </summary>
        public void Revert()
        {
            if (IsChanged)
            {
                foreach (Control control in _controls)
                {
                    ((ICustomControl) control).Revert();
                }

                EqualizeWidth();
                IsChanged = false;
            }
        }

        #endregion

        private void AttachEvents(Control control)
        {
            control.SizeChanged += ControlSizeChanged;
            ((ICustomControl) control).Changed += CustomPackageSettingsViewChanged;
        }

        private void ControlSizeChanged(object sender, EventArgs e)
        {
            EqualizeWidth();
        }

        /// <summary>
        /// Gives every visible child the same minimum width, the largest PreferedWidth among them,
        /// and a maximum of half the content panel's width. With preferred widths 120, 180 and 150
        /// and a 600-pixel panel, each gets minimum 180 and maximum 300. Hidden children are left
        /// as they are, and with no visible child nothing changes.
        /// </summary>
        private void EqualizeWidth()
        {
            IEnumerable<Control> visibleControls = _controls.Where(cont => cont.Visible);

            if (visibleControls.Any())
            {
                var maxPreferedControl = visibleControls.Cast<IWidthEqualization>().Max(cont => cont.PreferedWidth);

                foreach (IWidthEqualization control in _controls.Where(cont => cont.Visible))
                {
                    control.MaximumWidth = panelContent.Width/2;
                    control.MinimumWidth = maxPreferedControl;
                }
            }
        }

        #region Designer Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Panel panelHeader;
        private Panel panelContent;
        /// <summary>
        /// The tooltip is added to components, so the Dispose override releases it along with the
        /// container.
        /// </summary>
        private ToolTip toolTip1;
        private Label labelPackage;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InitializeComponent()
        {
            components = new Container();
            panelHeader = new Panel();
            labelPackage = new Label();
            panelContent = new Panel();
            toolTip1 = new ToolTip(components);
            panelHeader.SuspendLayout();
            SuspendLayout();
            //
            // panelHeader
            //
            panelHeader.Controls.Add(labelPackage);
            panelHeader.Dock = DockStyle.Top;
            panelHeader.Location = new System.Drawing.Point(0, 0);
            panelHeader.Name = "panelHeader";
            panelHeader.Size = new System.Drawing.Size(662, 26);
            panelHeader.TabIndex = 2;
            //
            // labelPackage
            //
            labelPackage.Dock = DockStyle.Left;
            labelPackage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (186)));
            labelPackage.Location = new System.Drawing.Point(0, 0);
            labelPackage.Name = "labelPackage";
            labelPackage.Size = new System.Drawing.Size(113, 26);
            labelPackage.TabIndex = 2;
            labelPackage.Text = "Package Settings:";
            //
            // panelContent
            //
            panelContent.AutoScroll = true;
            panelContent.Dock = DockStyle.Fill;
            panelContent.Location = new System.Drawing.Point(0, 26);
            panelContent.Name = "panelContent";
            panelContent.Size = new System.Drawing.Size(662, 463);
            panelContent.TabIndex = 3;
            //
            // PackageCollectionSettingsView
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            BackColor = System.Drawing.Color.White;
            Controls.Add(panelContent);
            Controls.Add(panelHeader);
            Name = "PackageCollectionSettingsView";
            Size = new System.Drawing.Size(662, 489);
            panelHeader.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
