/*
 * Edits a collection's auto-add rule in a filter expression builder seeded with the current rule
 * and titled with the collection name. The collection is saved only on OK when the expression text
 * differs from the stored rule. The menu refresh and broadcast follow only a successful edit, and
 * the dialog is disposed explicitly at the end.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuModifyCollectionAutoAddRulesCommand: AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Collection collection;

        public AMMenuModifyCollectionAutoAddRulesCommand(Collection collection)
        {
            this.collection = collection;
        }

        public async override Task Execute()
        {
            var dialog = new FilterExpressionBuilderDialog()
            {
                Subtitle = collection.Name,
                Expression = collection.AutoAddRule
            };
            // The comparison uses the untrimmed expression while the stored value is trimmed. So "
            // x" against a stored "x" counts as a change, and "x" is saved again.
            if(dialog.ShowDialog() == DialogResult.OK && !string.Equals(collection.AutoAddRule, dialog.Expression))
            {
                collection.AutoAddRule = dialog.Expression.Trim();
                if(AMMenuController.DataController.EditCollection(collection))
                {
                    await AMMenuController.Controller.RefreshMenu(new Guid());
                    Broadcast();
                }
            }
            dialog.Dispose();
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
