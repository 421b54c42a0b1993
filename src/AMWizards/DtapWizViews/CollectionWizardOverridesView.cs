/*
 * Shows and edits the collection-level overrides of one package's variables while the package
 * moves to the next environment. On load it copies any override that the same collection has in
 * the next environment into the current collection, then builds one decorator control per
 * qualifying variable and places them in a variable group control. Each edit in a control raises
 * Changed (unless setup is running), records the old and new value in PackageTrackObject.Changes,
 * writes the value back to the collection's override and evens out the control widths.
 */
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Environment = BraviDor.Data.Environment;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
  public class CollectionWizardOverridesView : UserControl, ICustomControl, IDisposable
  {
    public readonly UiDtapTrackObject PackageTrackObject;
    private readonly Collection _collection;
    private List<Control> _controls;
    private bool _isSetup;
    private readonly Environment _environment;
    private readonly Environment _nextEnvironment;
    private bool disposed;
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel panelContent;
    /// <summary>
    /// Requires PackageTrackObject to be a UiDtapTrackObject&lt;Package&gt;; any other type makes
    /// this cast throw InvalidCastException.
    /// </summary>
    private Guid PackageId => ((UiDtapTrackObject<Package>)PackageTrackObject).AmObject.Id;

    public CollectionWizardOverridesView(UiDtapPackageTrackObject packageTrackObject, Collection collection, Environment environment, Environment nextEnvironment)
    {
      InitializeComponent();
      _environment = environment;
      _nextEnvironment = nextEnvironment;
      PackageTrackObject = packageTrackObject;
      _collection = collection;
      // The panel shows this centred text only while no group control is added to fill it, which
      // is the case when OnLoad finds no variables.
      panelContent.Text = WizardMessages.DtapViewsCollectionWizardOverrides_MessageForEmptyPackage;
      Load += OnLoad;
    }

    private void OnLoad(object sender, EventArgs eventArgs)
    {
      // Setup mode makes OnChanged keep IsChanged false and not raise Changed until EndSetup at
      // the end of loading.
      BeginSetup();
      // Clearing first means a repeated Load rebuilds the content instead of stacking a second
      // group control.
      panelContent.Controls.Clear();

      //preload variables which modified in next environment (for indicate this)
      foreach (var variable in _environment.GetVariables(_collection.Id).Where(ShouldShowVariable))
        PreloadVariable(variable);

      // Variables with DisplayOrderNumber 0 sort last: orders 3, 0, 1 come out as 1, 3, 0, with
      // ties ordered by FriendlyName. Only variables owned by this package whose rules, as looked
      // up through UIDataController.Controller.Environment, allow Scope.Component get a control.
      var abstractVariableControls = _environment
        .GetVariables(_collection.Id)
        .Where(ShouldShowVariable)
        .OrderBy(var => var.DisplayOrderNumber == 0 ? Int32.MaxValue : var.DisplayOrderNumber).ThenBy(var => var.FriendlyName)
        .Where(var=>var.ParentId == PackageId && UIDataController.Controller.Environment.GetVariable(var.Id, var.ParentId).OverrideRules.Contains(Scope.Component))
        .Select(var=>AMControlsFactory.CreateCollectionComponentSettingDecoratorLightWeight(var, _collection))
        .ToList();

      //highlight all changed variable
      foreach (var cb in PackageTrackObject.Changes
                                           .Select(change => abstractVariableControls.FirstOrDefault(c => c.VariableControl.Value.Id == change.Id))
                                           .Where(variableControlOfChangedVariable => variableControlOfChangedVariable != null))
      {
        // Each recorded change marks the first control whose variable Id matches it; changes with
        // no matching control are skipped.
        cb.VariableControl.SetModifiedStyle(true);
      }

      // The same controls are kept as plain Controls so that EqualizeWidth and Dispose can reach
      // them later.
      _controls = Enumerable.ToList(abstractVariableControls.Cast<Control>());

      if (abstractVariableControls.Any())
      {
        var variableGroupControl = new VariableGroupControl<CollectionComponentSettingDecorator>
        {
          Dock = DockStyle.Fill,
          ParentType = GetType()
        };

        foreach (var control in _controls)
        {
          AttachEvents(control);
          // The cast holds because every entry comes from
          // CreateCollectionComponentSettingDecoratorLightWeight.
          variableGroupControl.AddControl((CollectionComponentSettingDecorator)control, ((CollectionComponentSettingDecorator)control).VariableControl.Value);
        }

        panelContent.Controls.Add(variableGroupControl);
      }

      EndSetup();
    }

    /// <summary>
    /// Overrides match on the pair Id and ParentId. If the next environment has no collection with
    /// this Id, only the current overrides decide.
    /// </summary>
    private bool ShouldShowVariable(IVariable variable)
    {
      //show it if it's overrided in current environment
      if (_collection.OverriddenVariables.Any(ov=>ov.Id == variable.Id && ov.ParentId == variable.ParentId))
        return true;

      //show it if it's overrided in next environment
      var collectionInNextEnv = _nextEnvironment.Collections.FirstOrDefault(c => c.Id == _collection.Id);
      if (collectionInNextEnv != null && collectionInNextEnv.OverriddenVariables.Any(ov => ov.Id == variable.Id && ov.ParentId == variable.ParentId))
        return true;

      //don't show it if it was not overrided and also was not showed
      return false;
    }

    /// <summary>
    /// When the next environment's copy of the collection overrides this variable, the current
    /// collection gets an OverriddenVariable (created from the variable and added if missing), and
    /// that override takes the next environment's value and filters.
    /// </summary>
    private void PreloadVariable(IVariable variable)
    {
      var collectionInNextEnv = _nextEnvironment.Collections.FirstOrDefault(c => c.Id == _collection.Id);
      if (collectionInNextEnv != null)
      {
        var variableFromNextEnv = collectionInNextEnv.OverriddenVariables.FirstOrDefault(ov => ov.Id == variable.Id && ov.ParentId == variable.ParentId);

        if (variableFromNextEnv != null)
        {
          var overriddenVariableInCurrentEnv = _collection.OverriddenVariables.FirstOrDefault(ov=>ov.Id == variable.Id && ov.ParentId == variable.ParentId);
          if (overriddenVariableInCurrentEnv == null)
          {
            overriddenVariableInCurrentEnv = new OverriddenVariable(variable);
            _collection.OverriddenVariables.Add(overriddenVariableInCurrentEnv);
          }

          SetOverride(overriddenVariableInCurrentEnv, variableFromNextEnv);
        }
      }


    }

    /// <summary>
    /// The filter list is cleared before copying so that no old filters stay behind. Each filter is
    /// rebuilt as a new VariableFilter owned by overriddenVariable, keeping its expression, value
    /// and priority.
    /// </summary>
    private void SetOverride(OverriddenVariable overriddenVariable, IVariable variable)
    {
      overriddenVariable.Value = variable.Value;

      overriddenVariable.VariableFilters.Clear();

      foreach (var filter in variable.VariableFilters)
      {
        overriddenVariable.VariableFilters.Add(new VariableFilter(overriddenVariable,filter.FilterExpression,filter.Value, filter.Priority));
      }
    }

    public event EventHandler Changed;

    /// <summary>
    /// During setup this sets IsChanged to false rather than leaving it as it was.
    /// </summary>
    private void OnChanged(EventArgs e)
    {
      IsChanged = !_isSetup;
      if (Changed != null && !_isSetup) Changed(this, e);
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

    public void Save()
    {
      throw new NotImplementedException();
    }

    public void Revert()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Must be paired with DetachEvents on the same control; Dispose does this for every entry in
    /// _controls.
    /// </summary>
    private void AttachEvents(Control control)
    {
      control.SizeChanged += ControlSizeChanged;
      ((ICustomControl)control).Changed += VariableControlChanged;
    }

    private void DetachEvents(Control control)
    {
      control.SizeChanged -= ControlSizeChanged;
      ((ICustomControl)control).Changed -= VariableControlChanged;
    }

    /// <summary>
    /// The sender is cast to CollectionComponentSettingDecorator and is then used as an
    /// IDtapChangeProvider. The order of steps is to notify listeners, record the change, and then
    /// resize.
    /// </summary>
    private void VariableControlChanged(object sender, EventArgs e)
    {
      OnChanged(e);
        var control= (CollectionComponentSettingDecorator)sender;

      TrackChanges(control);

      EqualizeWidth();
    }

    private void TrackChanges(IDtapChangeProvider changeProvider)
    {
      // The state and the original value are read before DoBinding. Only the first edit of an Id
      // creates the change object, so a later edit keeps the first OriginalValue: "a" edited to
      // "b" and then to "c" ends with OriginalValue "a" and ModifiedValue "c".
      var state = changeProvider.ExactChanges();

      var originalValue = changeProvider.Value.Value.ToString();

      var changeObject = PackageTrackObject.Changes.FirstOrDefault(c => c.Id == changeProvider.Value.Id);
      if (changeObject == null)
      {
        changeObject = new UiDtapTrackObjectChange(changeProvider.Value.Id, changeProvider.Value.FriendlyName)
        {
          OriginalValue = originalValue
        };
        PackageTrackObject.Changes.Add(changeObject);
      }

      changeProvider.DoBinding();

      // IsNew and IsDeleted are only ever set here and are never cleared by a later edit.
      if (state == CollectionOverridenVariableState.New)
        changeObject.IsNew = true;
      if (state == CollectionOverridenVariableState.Deleted)
        changeObject.IsDeleted = true;

      var modifiedValue = changeProvider.Value.Value.ToString();
      changeObject.ModifiedValue = modifiedValue;

      // Id is compared together with ParentId, which is this page's package.
      var overridedVaribles = _collection.OverriddenVariables.FirstOrDefault(ov => ov.Id == changeProvider.Value.Id && ov.ParentId == PackageId);
      // If the collection has no override for this variable under this package, the new value is
      // not copied anywhere in the collection.
      if (overridedVaribles != null)
      {
        overridedVaribles.Value = changeProvider.Value.Value;
      }
    }

    private void ControlSizeChanged(object sender, EventArgs e)
    {
      EqualizeWidth();
    }

    /// <summary>
    /// Visible controls get the largest preferred width as their minimum and half the panel width
    /// as their maximum; preferred widths 120 and 180 on a 600-pixel panel give every visible
    /// control a minimum of 180 and a maximum of 300. If nothing is visible, nothing changes.
    /// </summary>
    private void EqualizeWidth()
    {
      var visibleControls = _controls.Where(cont => cont.Visible);

      if (visibleControls.Any())
      {
        // Every control in _controls has to implement IWidthEqualization, or this cast throws.
        var prefWidth = visibleControls.Cast<IWidthEqualization>().Max(cont => cont.PreferedWidth);

        visibleControls.Cast<IWidthEqualization>().
          ToList().ForEach(cont =>
          {
            cont.MaximumWidth = panelContent.Width/2;
            cont.MinimumWidth = prefWidth;
          }
        );
      }
    }

    void IDisposable.Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    ~CollectionWizardOverridesView()
    {
      Dispose(false);
    }

    /// <summary>
    /// _controls is still null if Load never ran, which is why the ?. is needed. Event handlers are
    /// unhooked before the child controls are disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          Load -= OnLoad;
          _controls?.ForEach(DetachEvents);
          DisposeMethodsClass.DisposeCollectionOfControls(Controls);
        }
        if (disposing && components != null)
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }
      disposed = true;
    }

    private void InitializeComponent()
    {
      panelContent = new Telerik.WinControls.UI.RadPanel();
      ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
      SuspendLayout();
      // 
      // panelContent
      // 
      panelContent.Dock = DockStyle.Fill;
      panelContent.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 186);
      panelContent.Location = new Point(0, 0);
      panelContent.Name = "panelContent";
      panelContent.Padding = new Padding(2);
      panelContent.Size = new Size(753, 464);
      panelContent.TabIndex = 1;
      panelContent.TextAlignment = ContentAlignment.MiddleCenter;
      // 
      // CollectionWizardOverridesView
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      BackColor = Color.White;
      Controls.Add(panelContent);
      Name = "CollectionWizardOverridesView";
      Size = new Size(753, 464);
      ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
      ResumeLayout(false);
    }
  }
}
