/*
 * One row in an ordered list of filter expressions: a place label, the expression text (disabled,
 * so it is shown but not typed into), a panel hosting a value editor, and edit, move-up, move-down
 * and select controls. Each button click and checkbox toggle is re-raised as a public event with
 * the row as sender, so the owner listening to the row decides what editing, reordering or
 * selecting means. Setting Default hides those four controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BraviDor.UI.Controls.SettingValueControls;
using Telerik.WinControls.UI;
namespace BraviDor.UI.Controls
{
  public partial class SettingFilterExpressionRow :UserControl
  {
    private int placeNumber;
    private bool isDefault;

    public SettingFilterExpressionRow()
    {
      InitializeComponent();
    }


    /// <summary>
    /// Exposes the hosting panel so callers can place an IValueControl in it; Value then reads it
    /// back from here.
    /// </summary>
    public RadPanel ValuePanel { get{return panelValue;} }

    public IValueControl Value 
    {
      get { return FindValueControl(); }
      
    }

    private IValueControl FindValueControl()

    {
      // Returns the first IValueControl among the panel's direct children, or null when the panel
      // holds none.
      return ValuePanel.Controls.OfType<IValueControl>().FirstOrDefault();
    }

    public int PlaceNumber
    {
      get { return placeNumber; }
      set
      {
        placeNumber = value;
        // For example a place of 3 is shown as "3.".
        labelPlace.Text = placeNumber + ".";
      }
    }

    public string Expression { get { return textBoxExpression.Text; }
      set { textBoxExpression.Text = value; }
    }


    public bool DisableMakeOld { get; set; }

    public bool Default
    {
      get { return isDefault; }
      set
      {
        // Hiding the edit, move and select controls leaves a default row showing only its place,
        // expression and value.
        buttonDown.Visible = !value;
        buttonUp.Visible = !value;
        buttonEdit.Visible = !value;
        checkBoxSelect.Visible = !value;
        isDefault = value;
      }
    }

    public bool Selected { get { return checkBoxSelect.Checked; } }

    #region Events declaration

    public event EventHandler ButtonDownPressed;
    public event EventHandler ButtonUpPressed;
    public event EventHandler ButtonEditPressed;
    public event EventHandler SelectionStateChanged;

    private void OnButtonDownPressed(EventArgs e)
    {
      // Raised with this row as sender so one handler shared by many rows can tell which row
      // fired.
      if (ButtonDownPressed != null)
        ButtonDownPressed(this, e);
    }

    private void OnButtonUpPressed(EventArgs e)
    {
      if (ButtonUpPressed != null)
        ButtonUpPressed(this, e);
    }

    private void OnButtonEditPressed(EventArgs e)
    {
       if (ButtonEditPressed != null)
        ButtonEditPressed(this, e);
    }

    private void OnSelectionStateChanged(EventArgs e)
    {
      if (SelectionStateChanged != null)
        SelectionStateChanged(this, e);
    }

    #endregion

    #region Events

    private void ButtonUpClick(object sender, EventArgs e)
    {
      OnButtonUpPressed(e);
    }

    private void ButtonDownClick(object sender, EventArgs e)
    {
      OnButtonDownPressed(e);
    }

    private void ButtonEditClick(object sender, EventArgs e)
    {
      OnButtonEditPressed(e);
    }

    private void CheckBoxSelectToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
    {
      // The StateChangedEventArgs is passed on typed only as EventArgs.
      OnSelectionStateChanged(args);
    }

    #endregion

  }
}
