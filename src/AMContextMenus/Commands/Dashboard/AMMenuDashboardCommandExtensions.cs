/*
 * Checks, before a dashboard command runs, that each collection owning one of the command's
 * computers has Active Directory service account credentials. Ids are mapped to computers and then
 * to distinct collection ids. Each collection's service account variable is read at collection
 * scope. Every collection whose value is missing, or lacks a user name or password, is named in a
 * single warning box. The result is true only when no such collection is found.
 */
using System;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using AM.Data.WellKnown;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public static class AMMenuDashboardCommandExtensions
    {
        /// <summary>
        /// Ids with no matching computer drop out before the check, so an empty or wholly unmatched
        /// list returns true and shows no warning.
        /// </summary>
        public static bool CheckAdCredentials(this IAMMenuDashboardCommand command)
        {
            var distinctCollectionGuids = (from id in command.IdList
                    select UIDataController.Controller.Environment.Computers.FirstOrDefault(c => c.Id == id)
                    into computer
                    where computer != null
                    select computer.CollectionId)
                .Distinct()
                .ToList();

            var collectionIdsWithoutAdCredentials = distinctCollectionGuids
                .Where(AreAdCredentialsEmpty)
                .ToList();

            if (collectionIdsWithoutAdCredentials.Any())
            {
                var collections = collectionIdsWithoutAdCredentials.Select(id =>
                    string.Format(
                        Messages.AMMenuDashboardCommandExtensions_NoServiceAccount_CollectionListItem,
                        UIDataController.Controller.Environment.Collections.First(c => c.Id == id).Name));

                AMMessageBox.ShowWarningMessage(string.Format(Messages.AMMenuDashboardCommandExtensions_NoServiceAccount,
                    string.Join(System.Environment.NewLine, collections)));
            }

            return !collectionIdsWithoutAdCredentials.Any();
        }

        /// <summary>
        /// True when the variable or its value is null, or when the value lacks a user name or
        /// password. A value that is not a credentials object also counts as empty, because the
        /// cast then leaves value null.
        /// </summary>
        private static bool AreAdCredentialsEmpty(Guid collectionId)
        {
            var serviceAccountVariable =
                UIDataController.Controller.Environment.GetVariable(
                    WellKnown.Plugins.ActiveDirectory.ServiceAccountVariable.Id,
                    WellKnown.Plugins.ActiveDirectory.Id,
                    Scope.Collection, collectionId);

            var value = serviceAccountVariable?.Value as BraviDor.Data.Types.Credentials;

            return (serviceAccountVariable?.Value != null &&
                    (string.IsNullOrEmpty(value?.UserName) || string.IsNullOrEmpty(value.Password)))
                   || serviceAccountVariable?.Value == null;
        }
    }
}
