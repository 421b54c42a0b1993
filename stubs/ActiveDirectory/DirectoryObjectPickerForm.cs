// Stand-in for the Active Directory object picker (CubicOrange.Windows.Forms.ActiveDirectory):
// the window of the picker, a box for names and, when several types are allowed, a type list.
using System.Drawing;
using System.Windows.Forms;

namespace CubicOrange.Windows.Forms.ActiveDirectory
{
    /// <summary>
    /// Builds a fixed-size dialog with an object-type list and a text box where names are typed,
    /// one a line when several may be entered; Names returns the non-empty trimmed lines. Unlike
    /// the Windows object picker the library wraps, which searches the directory, nothing here
    /// checks that a typed name exists.
    /// </summary>
    internal sealed class DirectoryObjectPickerForm : Form
    {
        private static readonly ObjectTypes[] SingleTypes = { ObjectTypes.Users, ObjectTypes.Groups, ObjectTypes.Computers };

        private readonly TextBox _namesBox;

        public DirectoryObjectPickerForm(ObjectTypes allowedObjectTypes, bool multiSelect)
        {
            var types = SingleTypes.Where(t => (allowedObjectTypes & t) != 0).ToArray();
            if (types.Length == 0)
            {
                types = SingleTypes;
            }

            Text = "Select " + string.Join(", ", types.Select(t => t.ToString()));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, multiSelect ? 250 : 130);

            var typeLabel = new Label { Text = "Object type:", Location = new Point(12, 15), AutoSize = true };
            var typeList = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Location = new Point(110, 12),
                Width = 298,
                Enabled = types.Length > 1
            };
            typeList.Items.AddRange(types.Cast<object>().ToArray());
            typeList.SelectedIndex = 0;

            var namesLabel = new Label
            {
                Text = multiSelect ? "Enter the object names (DOMAIN\\name), one a line:" : "Enter the object name (DOMAIN\\name):",
                Location = new Point(12, 45),
                AutoSize = true
            };
            _namesBox = new TextBox
            {
                Location = new Point(12, 65),
                Width = 396,
                Multiline = multiSelect,
                AcceptsReturn = multiSelect,
                ScrollBars = multiSelect ? ScrollBars.Vertical : ScrollBars.None
            };
            if (multiSelect)
            {
                _namesBox.Height = 135;
            }

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 25) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 25) };
            okButton.Location = new Point(ClientSize.Width - 178, ClientSize.Height - 37);
            cancelButton.Location = new Point(ClientSize.Width - 92, ClientSize.Height - 37);
            CancelButton = cancelButton;
            if (!multiSelect)
            {
                AcceptButton = okButton;
            }

            Controls.AddRange(new Control[] { typeLabel, typeList, namesLabel, _namesBox, okButton, cancelButton });
            ActiveControl = _namesBox;
        }

        /// <summary>
        /// The names entered, trimmed, without empty lines.
        /// </summary>
        public List<string> Names => _namesBox.Lines
            .Select(line => line.Trim())
            .Where(line => line.Length > 0)
            .ToList();
    }
}
