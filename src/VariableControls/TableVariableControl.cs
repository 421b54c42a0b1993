/*
 * Row for a table variable: a tall multiline row of 150 pixels holding the table editor, which is
 * loaded in setup mode and whose Changed event is forwarded to OnChanged. DoBinding copies the
 * edited Table back and makes it the new OriginalValue, and Revert puts OriginalValue back on the
 * variable.
 */
using System;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.Data.Types;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.VariableControls
{
    /// <summary>
    /// Table Variable Control
    /// </summary>
    public partial class TableVariableControl : AbstractVariableControl, IDisposable
    {
        public TableVariableControl()
        {
            InitializeComponent();
            Multiline = true;
            Height = 150;
            tableSettingValueControl.Changed += TableSettingValueControlOnChanged;
        }

        public override BraviDor.Data.IVariable Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                BeginSetup();
                base.Value = value;
                if (value != null)
                {
                    // OriginalValue is kept before the editor is loaded, so Revert can put the
                    // loaded value back.
                    OriginalValue = value.Value;
                    tableSettingValueControl.Value = (Table)value.Value;
                }
                EndSetup();
            }
        }

        private void TableSettingValueControlOnChanged(object sender, EventArgs eventArgs)
        {
            OnChanged(eventArgs);
        }

        public override void DoBinding()
        {
            Value.Value = tableSettingValueControl.Value;
            OriginalValue = Value.Value;
        }

        protected override void DoRefresh()
        {
            // Uses as, so a value that is not a Table loads the editor with null instead of
            // throwing as the Value setter's cast would.
            tableSettingValueControl.Value = Value.Value as Table;
        }

        public override void Revert()
        {
            if (IsChanged)
            {
                Value.Value = OriginalValue;
            }
            base.Revert();
        }

        #region IDisposable


        ~TableVariableControl()
        {
            Dispose(false);
        }

        /// <summary>
        /// IDisposable is implemented again here, so disposing through the interface reaches this
        /// class's Dispose, which chains to the base override.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;

        /// <summary>
        /// Runs once per instance through _disposed. When disposing, it detaches the handler and
        /// empties panelContent before disposing this control's children; then the base Dispose
        /// runs with its own once-only flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    this.tableSettingValueControl.Changed -= new System.EventHandler(this.TableSettingValueControlOnChanged);
                    this.panelContent.Controls.Clear();
                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            _disposed = true;
        }

        #endregion
    }
}
