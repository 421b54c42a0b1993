/*
 * Resets maintenance for each collection that owns one of the selected computers, after the user
 * confirms. Computer ids are mapped to their collections with duplicates removed, and the
 * collection names are joined into a quoted list for the prompt. On Yes, each collection is reset
 * through the manager and the refresh delegate runs once. Any exception raised along the way is
 * shown in an error box instead of leaving Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuResetMaintenanceCommand : AMMenuAbstractCommand, IAMMenuDashboardCommand
    {
        private readonly List<Guid> _idList;
        private readonly AMDelegates.Refresh _refresh;
        /// <summary>
        /// Exposes the ids for the shared credential check. CheckAdCredentials is only a settable
        /// flag and is not read anywhere in this class.
        /// </summary>
        public List<Guid> IdList => _idList;

        public bool CheckAdCredentials { get; set; }

        public AMMenuResetMaintenanceCommand(List<Guid> idList, AMDelegates.Refresh refresh)
        {
            _idList = idList;
            _refresh = refresh;
        }

        /// <summary>
        /// The environment's lookups return the same collection object for computers in the same
        /// collection, and Distinct drops the repeats. For example, three computers spread over two
        /// collections give a list of two.
        /// </summary>
        private List<Collection> GetCollections()
        {
            var computers = _idList.Select(i => UIDataController.Controller.Environment.Computers.FirstOrDefault(c => c.Id == i)).ToList();

            var collections = computers
                .Select(computer => UIDataController.Controller.Environment.Collections.FirstOrDefault(c => c.Id == computer.CollectionId)).Distinct().ToList();
            return collections;
        }

        public override async Task Execute()
        {
            
            try
            {
                var collections = GetCollections();

                // Builds a string such as "A", "B", with a trailing comma and space. TrimEnd then
                // strips every trailing comma and space, leaving "A", "B".
                var collectionNames = collections.Aggregate("", (current, collection) => current + string.Format("\"{0}\", ", collection.Name));
                collectionNames = collectionNames.TrimEnd(", ".ToCharArray());

                if (
                    AMMessageBox.ShowConfirmationMessage(string.Format(
                            collections.Count > 1 ? "Are you sure you want to reset maintenance for collections: {0}?" : "Are you sure you want to reset maintenance for collection {0}?",
                            collectionNames)) == System.Windows.Forms.DialogResult.Yes)
                {
                    foreach (var collection in collections)
                    {
                        UIDataController.Controller.Manager.ResetMaintenance(collection.Id);
                    }

                    // Refresh runs only after a confirmed reset, once for all collections
                    // together. A declined prompt leaves the view untouched.
                    _refresh();
                }
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage(e.Message);
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
