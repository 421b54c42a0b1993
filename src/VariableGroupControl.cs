/*
 * Sorts child controls of type T into captioned, top-docked group boxes, one per display group
 * name, on an auto-scrolling panel. AddControl asks the pluggable resolver for a group name, finds
 * a group by case-insensitive caption or creates one, adds a title control once per group based on
 * ParentType, then puts the control inside. RemoveControl and FixGroups work on the same group
 * list, and FixGroups moves controls whose group name has changed. None of these puts groups on
 * the panel itself: UpdateControls, run on Load and at the end of FixGroups, rebuilds the panel
 * from groups that have visible children.
 */
using AM.Data;
using BraviDor.Data;
using BraviDor.Data.Variables;
using BraviDor.UI.Controls.AMWizards;
using BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import;
using BraviDor.UI.Controls.AMWizards.DtapWizViews;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls;

public class VariableGroupControl<T> : UserControl, IDisposable
    where T : Control
{

    #region Properties & Fields

    /// <summary>
    /// Every group box created so far, including ones not currently on the panel; UpdateControls
    /// chooses from this list which ones to show.
    /// </summary>
    private readonly List<RadGroupBox> groups;

    /// <summary>
    /// Chooses which title control GetGroupTitleControl builds, so set it before the first
    /// AddControl, because a title is added only while a group has none.
    /// </summary>
    public Type ParentType { get; set; }
    /// <summary>
    /// Base height of a group box; the title height and, in UpdateControls, the heights of visible
    /// children are added to it.
    /// </summary>
    private const int GroupBoxMinHeight = 30;

    /// <summary>
    /// Field initializers run before the constructor body, so the default resolver receives this
    /// value; reassigning it later still affects RemoveControl, FixGroups and sorting, but not that
    /// resolver.
    /// </summary>
    public string DefaultVariableGroupName = "General";

    #endregion

    #region Constructor

    public VariableGroupControl()
    {
        InitializeComponent();
        groups = new List<RadGroupBox>();
        SetGroupNameResolutionStrategy(new DefaultVariableDisplayGroupResolver(defaultVariableGroupName: DefaultVariableGroupName));
    }

    #endregion

    #region Public Methods

    public void AddControl(T control, IVariable variable)
    {
        string groupName = _groupNameResolutionStrategy.ResolveVariableDisplayGroup(variable);

        // The lookup ignores case, so "general" and "General" share one group box.
        var group = groups.FirstOrDefault(gr => string.Compare(gr.Text, groupName, StringComparison.OrdinalIgnoreCase) == 0);
        if (group is null)
        {
            group = new RadGroupBox
            {
                Text = groupName,
                Dock = DockStyle.Top,
                Height = GroupBoxMinHeight
            };
            groups.Add(group);
        }
        if(!IsGroupTitleControlAdded(group))
        {
            var labelControl = GetGroupTitleControl();
            if(labelControl is not null)
            {
                group.Controls.Add(labelControl);
                group.BringToFront();

                // The group grows by the title height, which is 18 for both of the fixed-height
                // titles.
                group.Height += labelControl.Height;
            }
        }
        group.Controls.Add(control);
        control.BringToFront();
    }
    private IVariableDisplayGroupResolver _groupNameResolutionStrategy;
    public void SetGroupNameResolutionStrategy(IVariableDisplayGroupResolver strategy)
    {
        _groupNameResolutionStrategy = strategy;
    }

    public void RemoveControl(IVariable variable)
    {
        // The group is found from VariableDisplayGroup directly, falling back to the default name,
        // rather than through the resolver used by AddControl.
        string groupName = string.IsNullOrEmpty(variable.VariableDisplayGroup) ? DefaultVariableGroupName : variable.VariableDisplayGroup;

        var group = groups.FirstOrDefault(gr => string.Compare(gr.Text, groupName, StringComparison.OrdinalIgnoreCase) == 0);
        if (group is not null)
        {
            var controls = group.Controls.Find($"PackageCustomSettingDecorator", false);

            if(controls.Any())
            {
                // Among children named "PackageCustomSettingDecorator", the one whose variable Id
                // matches is removed; if none matches, nothing changes.
                var controlToRemove = controls.FirstOrDefault(c => (c as PackageCustomSettingDecorator).VariableControl.Value.Id == variable.Id);
                if (controlToRemove is not null)
                {
                    group.Controls.Remove(controlToRemove);
                }
            }
        }
    }

    public void UpdateControls()
    {
        // Hidden while the panel is cleared and refilled, and shown again at the end.
        this.Visible = false;
        Controls.Clear();
        // Sorting descending on a bool puts true first, so "Network", "General", "Auth" becomes
        // General, Auth, Network; this equality check is case-sensitive, unlike the lookups.
        foreach (var gr in groups.OrderByDescending(gr => gr.Text == DefaultVariableGroupName).ThenBy(gr => gr.Text))
        {
            List<Control> grControls = gr.Controls.OfType<Control>().Where(c => c.Visible).ToList();
            if (grControls.Count > 0)
            {
                // The title counts as a visible child: with an 18-high title and two 40-high
                // controls, the height is 30 + 98 = 128.
                gr.Height = GroupBoxMinHeight + grControls.Sum(c => c.Height);
                Controls.Add(gr);
                // With top docking, each box brought to front docks below the earlier ones, so the
                // sorted order reads from top to bottom.
                gr.BringToFront();
            }
        }
        this.Visible = true;
    }

    public void FixGroups(Func<Control, string> getGroupName)
    {
        this.Visible = false;

        // Both loops iterate over copies because groups are added and controls are moved while
        // they run.
        foreach (var group in groups.ToList())
        {
            foreach (var control in group.Controls.OfType<T>().ToList())
            {
                string controlGroupName = getGroupName(control);
                string groupName = string.IsNullOrEmpty(controlGroupName) ? DefaultVariableGroupName : controlGroupName;
                // A name that differs only in case counts as different here, but the lookup below
                // finds the same group, so the control is removed and added back to it.
                if (groupName != group.Text)
                {
                    group.Controls.Remove(control);
                    var destinationGroup = groups.FirstOrDefault(gr => string.Compare(gr.Text, groupName, StringComparison.OrdinalIgnoreCase) == 0);

                    if (destinationGroup is null)
                    {
                        destinationGroup = new RadGroupBox
                        {
                            Text = groupName,
                            Dock = DockStyle.Top,
                            Height = GroupBoxMinHeight
                        };
                        groups.Add(destinationGroup);
                    }
                    if (!IsGroupTitleControlAdded(destinationGroup))
                    {
                        var labelControl = GetGroupTitleControl();
                        if(labelControl is not null)
                        {
                            destinationGroup.Controls.Add(labelControl);
                            destinationGroup.BringToFront();

                            destinationGroup.Height += labelControl.Height;
                        }
                    }
                    destinationGroup.Controls.Add(control);
                    control.BringToFront();
                }
            }
        }

        this.Visible = true;
        // UpdateControls hides and shows the panel itself while it rebuilds the visible groups.
        this.UpdateControls();
    }

    #endregion

    #region Eventhandling

    private void VariableGroupControlLoad(object sender, EventArgs e)
    {
        UpdateControls();
    }

    #endregion

    #region Control & Layout

    /// <summary>
    /// Returns null for any other ParentType; then no title is added, the height is unchanged, and
    /// the check is repeated on each later add.
    /// </summary>
    private Control GetGroupTitleControl()
    {
        Control groupTitleControl = null;
        if(ParentType == typeof(CustomPackageSettingsView))
        {
            groupTitleControl = new CustomPackageSettingsViewGroupHeader()
            {
                Dock = DockStyle.Top
            };
        }
        else if(ParentType == typeof(PluginPackageSettingsView) 
            || ParentType == typeof(PluginCollectionSettingsView) 
            || ParentType == typeof(PackageCollectionSettingsView)
            || ParentType == typeof(CollectionWizardOverridesView)
            )
        {
            groupTitleControl = new Telerik.WinControls.UI.RadLabel()
            {
                Dock = DockStyle.Top,
                AutoSize = false,
                TextAlignment = ContentAlignment.MiddleLeft,
                Height = 18,
                Text = "Override",
                Name = "OverrideLabel",
                Font = new Font("Segoe UI", 9, FontStyle.Bold)
            };
        }
        else if(ParentType == typeof(PackageSettingsView) || ParentType == typeof(VariableValuesView))
        {
            groupTitleControl = new Panel()
            {
                Name = "EmptyPanel",
                Dock = DockStyle.Top,
                Height = 18,
            };
        }
        return groupTitleControl;
    }
    /// <summary>
    /// Titles are recognised only by their Name among direct children, so a title with a different
    /// Name would be added again.
    /// </summary>
    private bool IsGroupTitleControlAdded(RadGroupBox group)
    {
        if (group.Controls.Count > 0)
        {
            if(group.Controls.Find("OverrideLabel", false).Any()
                || group.Controls.Find("EmptyPanel", false).Any())
                return true;
            else if (group.Controls.Find("CustomPackageSettingsViewGroupHeader", false).Any())
                return true;
        }
        return false;
    }

    #region Dispose
    /// <summary>
    /// Explicit interface implementation, so only calls made through IDisposable use this path.
    /// </summary>
    void IDisposable.Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~VariableGroupControl()
    {
        Dispose(false);
    }

    protected override void Dispose(bool disposing)
    {
        // The disposed flag makes repeated calls do nothing beyond setting the flag again.
        if (!disposed)
        {
            if (disposing)
            {
                DisposeControls();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        disposed = true;
    }

    /// <summary>
    /// Unsubscribes Load and disposes the children of each group, then empties the list so later
    /// calls find no groups.
    /// </summary>
    private void DisposeControls()
    {
        this.Load -= VariableGroupControlLoad;
        foreach (var group in groups)
        {
            group.Controls.DisposeCollectionOfControls();
        }
        groups.Clear();
    }
    #endregion

    #endregion

    #region Generated Code

    private IContainer components = null;
    private bool disposed = false;
    /// <summary>
    /// Sets the panel's size, padding and scrolling, and wires Load so the first layout happens
    /// when the control loads.
    /// </summary>
    private void InitializeComponent()
    {
        SuspendLayout();
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScroll = true;
        Name = "VariableGroupControl";
        Padding = new Padding(5);
        Size = new Size(326, 36);
        Load += VariableGroupControlLoad;
        ResumeLayout(false);
    }

    #endregion

}
