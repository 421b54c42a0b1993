/*
 * Setting-value control contract: the current value, its Type, whether it is empty, and a Changed
 * event visible to the designer.
 */
using System;
using System.ComponentModel;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public interface IValueControl
    {
        object Value { get; }
        Type Type { get; }
        bool IsEmpty { get; }
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		event EventHandler Changed;
	}
}
