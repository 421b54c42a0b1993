/*
 * Builds the context-menu command list for one menu item by switching on its ContentType string
 * and adding one AMMenuCommandView per entry, each pairing a command object with a label, an icon
 * resource and, in most cases, a fourth string argument. For single-object content types the
 * selected object arrives in menuItem.Tag and is cast directly. Callbacks, controls or selections
 * that some commands need arrive through the params array at fixed positions, and a wrong type at
 * a checked position throws ArgumentException. Several branches also append commands from
 * AMActionMenuReader, and the Dashboard branch reads its targets from the static
 * DashboardControl.ActiveDashboardControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AM.Data.Utilities;
using AMLicenseReader;
using BraviDor.Data;
using BraviDor.Data.Auditing;
using BraviDor.Data.Reportables;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMContextMenus.Commands.CollectionCommands;
using BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard;
using BraviDor.UI.Controls.AMContextMenus.Commands.LayerCommands;
using BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.UserTargetedLayer_controls;
using BraviDor.UI.Data;
using AMMenuItem = BraviDor.UI.Data.AMMenuItem;

// ReSharper disable PossibleMultipleEnumeration

namespace BraviDor.UI.Controls.Utilities;

/// <summary>
/// Stateless holder: it keeps no fields, so each call builds its command objects afresh and
/// repeated calls never share command instances.
/// </summary>
internal class CommandViewStorage
{
    /// <summary>
    /// Passes an empty parameter array, so branches that need extra objects get their reduced menu,
    /// but Auditing reads parameters[0] unconditionally and throws IndexOutOfRangeException through
    /// this overload.
    /// </summary>
    internal static List<AMMenuCommandView> GetCommandViews(AMMenuItem menuItem)
    {
        return GetCommandViews(menuItem, new object[] { });
    }

    /// <summary>
    /// Returns a new list whose order is the order of the Add and AddRange calls in the matched
    /// branch; a ContentType that matches no case returns an empty list.
    /// </summary>
    internal static List<AMMenuCommandView> GetCommandViews(AMMenuItem menuItem, params object[] parameters)
    {
        var cmdList = new List<AMMenuCommandView>();
        // Cases mix literal strings ("UTLs", "Dashboard") with ReportableTypes constants, and
        // matching is exact and case-sensitive, so a ContentType differing only in case falls
        // through to the empty result.
        switch (menuItem.ContentType)
        {
            // The root node for these layers has no selected object, so only the creation command
            // is offered and Tag is not read.
            case "UTLs":
                cmdList.Add(new AMMenuCommandView(new AMMenuAddUserTargetedLayerCommand(), "New UTL",
                    Resources.add));
                break;
            case "UTL":
                // Direct cast: a Tag of another type throws InvalidCastException, and a null Tag
                // passes the cast but fails at utl.Name below.
                var utl = (UserTargetedLayer)menuItem.Tag;
                cmdList.Add(new AMMenuCommandView(new AMMenuAddUserTargetedLayerCommand(), "New UTL",
                    Resources.add));
                cmdList.Add(new AMMenuCommandView(new AMMenuRenameUserTargetedLayerCommand(utl), "Rename UTL",
                    Resources.pencil, utl.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuRemoveUserTargetedLayerCommand(utl), "Remove UTL",
                    Resources.remove, utl.Name));
                break;
            case "Auditing":
                // Requires a Refresh delegate at parameters[0]; an empty array throws
                // IndexOutOfRangeException and a wrong type throws InvalidCastException rather
                // than the ArgumentException used elsewhere.
                cmdList.Add(new AMMenuCommandView(new AMMenuClearAllAuditingRecordsCommand((AMDelegates.Refresh)parameters[0]), "Clear All",
                    Resources.remove));
                break;
            case ReportableTypes.Collections:
                // Guid.Empty marks creation and import at the root, in contrast to the Collection
                // case below, which passes the selected collection's Id.
                cmdList.Add(new AMMenuCommandView(new AMMenuAddCollectionCommand(Guid.Empty), "New Collection",
                    Resources.add, AmConstants.General));
                cmdList.Add(new AMMenuCommandView(new AMMenuImportCollectionCommand(), "Import Collection",
                    Resources.collection_import, AmConstants.General));
                break;
            case ReportableTypes.Collection:
                // Same casting rule as the UTL case: a mismatched Tag throws, and a null Tag fails
                // at the first collection.Id access.
                var collection = (Collection)menuItem.Tag;
                cmdList.Add(new AMMenuCommandView(new AMMenuAddCollectionCommand(collection.Id), "New Collection",
                    Resources.add, AmConstants.General));
                cmdList.Add(new AMMenuCommandView(new AMMenuImportCollectionCommand(collection.Id), "Import Collection",
                    Resources.collection_import, AmConstants.General));
                cmdList.Add(new AMMenuCommandView(new AMMenuRenameCollectionCommand(collection), "Rename Collection",
                    Resources.pencil, collection.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuRemoveCollectionCommand(collection), "Remove Collection",
                    Resources.remove, collection.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuChangeCollectionTypeCommand(collection), "Change Type",
                    Resources.change_type, collection.Name));

                // Manage Computers needs two delegates, so with zero or exactly one parameter it
                // is skipped silently; only two or more parameters trigger the type check.
                if (parameters.Count() > 1)
                {
                    // Both positions are checked before either cast, so the casts below cannot
                    // fail; for example parameters {refresh, askSave} in swapped order throws
                    // here.
                    if (parameters[0] is not AMDelegates.AskSave || parameters[1] is not AMDelegates.Refresh)
                    {
                        throw new ArgumentException("Original parameter sequence must be maintained when creating command view for collection view - first two arguments must be save and refresh delegates.");
                    }

                    cmdList.Add(new AMMenuCommandView(new AMMenuManageAvailableComputersCommand(
                            collection, (AMDelegates.AskSave)parameters[0], (AMDelegates.Refresh)parameters[1]),
                        "Manage Computers", Resources.computers, collection.Name));
                }

                // Added after the optional Manage Computers entry, so its position in the list
                // shifts by one depending on whether two delegates were supplied.
                cmdList.Add(new AMMenuCommandView(
                    new AMMenuModifyCollectionAutoAddRulesCommand(collection), "Auto-Add Rules",
                    Resources.autoaddrules, collection.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuCommandExportData(collection, "amcol"), "Export collection",
                    Resources.collection_export, collection.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuSendToDtapCommand(collection), "Send to...",
                    Resources.move, collection.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuCopyCollectionCommand(collection), "Copy collection",
                    Resources.copy_package1, collection.Name));
                // Generic reader commands come first, then ones tied to the collection's
                // EventMapId, so configured commands always follow the built-in ones.
                cmdList.AddRange(AMActionMenuReader.ReadAMCommands(ReportableTypes.Collection, collection.Id));
                cmdList.AddRange(AMActionMenuReader.ReadEventMapSpecificAMCommands(
                    ReportableTypes.Collection, collection.EventMapId, collection.Id));
                break;
            case "Dashboard":
                // Without parameters no refresh delegate exists, so the dashboard menu is left
                // empty rather than built with missing callbacks.
                if (!parameters.Any())
                {
                    break;
                }

                // The pattern binds refresh, which the Clear all errors and Reset Maintenance
                // commands below use to update the dashboard after they run.
                if (parameters[0] is not AMDelegates.Refresh refresh)
                {
                    throw new ArgumentException("Original parameter sequence must be maintained when creating command view for dashboard - the first argument must be dashboard refresh delegate.");
                }

                // Targets come from the currently active dashboard control, not from menuItem, so
                // the result depends on that shared static instance.
                List<Guid> guids = DashboardControl.ActiveDashboardControl.GetListGuids();
                // An empty selection yields an empty menu; every dashboard command below receives
                // this same guids list.
                if (guids.Count <= 0)
                {
                    break;
                }

                cmdList.Add(new AMMenuCommandView(new AMMenuTestConnectionDashboardCommand(guids), "Test Connection",
                    Resources.Test_connection, AmConstants.Connection));
                cmdList.Add(new AMMenuCommandView(new AMMenuConnectRemoteDesktopDashboardCommand(guids),
                    "Connect to Desktop", Resources.Connect_to_Desktop, AmConstants.Connection));
                cmdList.Add(new AMMenuCommandView(new AMMenuConnectRemoteConsoleDashboardCommand(guids),
                    "Connect to Console", Resources.Connect_to_Console, AmConstants.Connection));
                cmdList.Add(new AMMenuCommandView(new AMOpenRemoteShellDashboardCommand(guids), "Open remote shell",
                    Resources.Shell, AmConstants.Connection));
                // The constructor takes the command text, a display label, a ChangeType and a
                // flag; CheckAdCredentials is set through an initializer, so it is applied after
                // construction and is not part of the constructor contract.
                cmdList.Add(new AMMenuCommandView(
                    new AMMenuDashboardCommand(guids, "Enable-AMLogons", "Enable logons", ChangeType.EnableLogons, false)
                    {
                        CheckAdCredentials = true
                    }, "Enable logons", Resources.enable_logon, "Logons"));
                cmdList.Add(new AMMenuCommandView(new AMMenuDashboardCommand(guids, "Disable-AMLogons", "Disable logons",
                        ChangeType.DisableLogons, false)
                    {
                        CheckAdCredentials = true
                    }, "Disable logons", Resources.disable_logon, "Logons"));
                cmdList.Add(new AMMenuCommandView(new AMMenuDashboardCommand(guids, "Enable-AMLogonsDrain",
                    "Drain logons", ChangeType.SetDrainLogons, false)
                {
                    CheckAdCredentials = true
                }, "Drain logons", Resources.logon_drain, "Logons"));
                cmdList.Add(new AMMenuCommandView(new AMMenuShowLatestLogDashboardCommand(guids),
                    "Show last log", Resources.Show_last_log, AmConstants.Logging));
                cmdList.Add(new AMMenuCommandView(new AMMenuOpenLogFolderDashboardCommand(guids), "Open log folder",
                    Resources.Open_Log_Folder, AmConstants.Logging));
                cmdList.Add(new AMMenuCommandView(new AMMenuShowLastErrorDashboardCommand(guids), "Show last error",
                    Resources.Show_Last_Error, AmConstants.Errors));
                cmdList.Add(new AMMenuCommandView(new AMMenuShowAllErrorsDashboardCommand(guids), "Show all errors",
                    Resources.Show_All_Errors, AmConstants.Errors));
                cmdList.Add(new AMMenuCommandView(new AMMenuClearAllErrorsDashboardCommand(guids, refresh),
                    "Clear all errors", Resources.Clear_all_errors, AmConstants.Errors));
                // This overload takes no ChangeType, unlike the logon commands above; the command
                // text is passed verbatim as a single string.
                cmdList.Add(new AMMenuCommandView(
                    new AMMenuDashboardCommand(guids,
                        "import-module amclient -argumentlist (\"\",$true); Invoke-AMMonitoringFramework",
                        "Update metrics", false)
                    {
                        CheckAdCredentials = true
                    }, "Update metrics", Resources.reset_data, AmConstants.General));
                // The boolean argument is the only difference between this entry and the next,
                // whose label says "without reboot" and which passes true.
                cmdList.Add(new AMMenuCommandView(new AmMenuInitializeAmDashboardCommand(guids, false)
                {
                    CheckAdCredentials = true
                }, "Initialize AM", Resources.Initialize_AM));
                cmdList.Add(new AMMenuCommandView(new AmMenuInitializeAmDashboardCommand(guids, true)
                {
                    CheckAdCredentials = true
                }, "Initialize without reboot", Resources.Initialize_AM));
                // Both reboot entries use ChangeType.Reboot; they differ in the command text, in
                // the boolean (true here, false for the deployment reboot) and in the extra
                // trailing true that only the deployment reboot passes.
                cmdList.Add(new AMMenuCommandView(new AMMenuDashboardCommand(guids, "Restart-AMComputer",
                        "Regular reboot", ChangeType.Reboot, true)
                {
                    CheckAdCredentials = true
                }, "Regular reboot", Resources.Reboot));
                cmdList.Add(new AMMenuCommandView(new AMMenuDashboardCommand(guids,
                    "powershell.exe -command {import-module amclient;invoke-amevent -name reboot}",
                    "Deployment reboot", ChangeType.Reboot, false, true)
                {
                    CheckAdCredentials = true
                }, "Deployment reboot", Resources.deployment_reboot));
                // The ChangeType member name is used as it stands; renaming it requires changing
                // it here too.
                cmdList.Add(new AMMenuCommandView(new AMMenuDashboardCommand(guids,
                    "invoke-amevent -name SystemScheduled",
                    "Run background config", ChangeType.RunBackgoundConfig, true)
                {
                    CheckAdCredentials = true
                }, "Run background config", Resources.background_config));
                cmdList.Add(new AMMenuCommandView(new AMRunStartupCommand(guids)
                {
                    CheckAdCredentials = true
                }, "Run Startup", Resources.startup));
                // Uses the shortest constructor form, with command text and label only, and no
                // fourth string is given to the view.
                cmdList.Add(new AMMenuCommandView(new AMMenuDashboardCommand(guids, "Update-AMCache", "Update Cache")
                    {
                        CheckAdCredentials = true
                    }, "Update Cache",
                    Resources.update_cache1));
                // One of the few dashboard commands without CheckAdCredentials set in this code,
                // so it relies on whatever default the command class has.
                cmdList.Add(new AMMenuCommandView(new AMMenuResetTrackingDataDashboardCommand(guids),
                    "Reset tracking data", Resources.reset_data));
                cmdList.Add(new AMMenuCommandView(
                    new AMMenuDashboardCommand(guids,
                        "powershell.exe -command {Import-Module AMClient; Invoke-AMEvent -name SystemMaintenance}",
                        "Invoke Maintenance")
                    {
                        CheckAdCredentials = true
                    }, "Invoke Maintenance", Resources.invoke_maintenance, "Maintenance"));
                cmdList.Add(new AMMenuCommandView(new AMMenuResetMaintenanceCommand(guids, refresh)
                {
                    CheckAdCredentials = true
                }, "Reset Maintenance", Resources.reset_maintenance, "Maintenance"));
                // The generic reader receives the whole guid list instead of a single Id, as the
                // dashboard acts on several computers.
                cmdList.AddRange(AMActionMenuReader.ReadAMCommands("Dashboard", guids));

                // GetUnanimousEventMapId returns Guid.Empty when the selected computers share no
                // single event map; in that case only event-map-independent commands are offered.
                Guid commonEventMapId = DashboardControl.ActiveDashboardControl.GetUnanimousEventMapId(guids);
                if (commonEventMapId == Guid.Empty)
                {
                    break;
                }

                cmdList.AddRange(
                    AMActionMenuReader.ReadEventMapSpecificAMCommands("Dashboard", commonEventMapId, guids));
                break;
            // Like Collections, root-level layer commands are grouped under AmConstants.General,
            // but creation and import here take no parent argument.
            case ReportableTypes.Layers:
                cmdList.Add(new AMMenuCommandView(new AMMenuAddLayerCommand(), "New Layer", Resources.add,
                    AmConstants.General));
                cmdList.Add(new AMMenuCommandView(new AMMenuImportLayerCommand(), "Import Layer", Resources.import_layer,
                    AmConstants.General));
                break;
            case ReportableTypes.Layer:
                // Same casting rule as the other Tag-based cases; New and Import Layer get no
                // reference to the selected layer, unlike the Collection case.
                var layer = (Layer)menuItem.Tag;
                cmdList.Add(new AMMenuCommandView(new AMMenuAddLayerCommand(), "New Layer", Resources.add,
                    AmConstants.General));
                cmdList.Add(new AMMenuCommandView(new AMMenuImportLayerCommand(), "Import Layer", Resources.import_layer,
                    AmConstants.General));
                cmdList.Add(new AMMenuCommandView(new AMMenuRenameLayerCommand(layer), "Rename Layer", Resources.pencil,
                    layer.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuRemoveLayerCommand(layer), "Remove Layer", Resources.remove,
                    layer.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuCommandExportData(layer, "amlay"), "Export layer",
                    Resources.export_layer, layer.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuSendToDtapCommand(layer), "Send to...", Resources.move,
                    layer.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuCopyLayerCommand(layer), "Copy layer",
                    Resources.copy_package1, layer.Name));
                // Layers add only generic reader commands, with no event-map-specific lookup,
                // unlike Collection and Dashboard.
                cmdList.AddRange(AMActionMenuReader.ReadAMCommands(ReportableTypes.Layer, layer.Id));
                break;
            case ReportableTypes.Media:
                // Without a browser control the import and scan commands get null callbacks and an
                // empty media list, so nothing is available for them to refresh.
                if (!parameters.Any())
                {
                    cmdList.Add(new AMMenuCommandView(
                        new AMMenuAddMediaCommand(null, new List<MediaInfo>()), "Import new media",
                        Resources.import_media));
                    cmdList.Add(new AMMenuCommandView(new AMMenuScanMediaCommand(null), "Find unused media",
                        Resources.scan_unused_media));
                    break;
                }

                // A non-browser first argument throws, while a missing argument was handled above,
                // so the presence and the type of parameters[0] follow different rules.
                if (parameters[0] is not IMediaBrowser parentBrowserControl)
                {
                    throw new ArgumentException("Original parameter sequence must be maintained when creating command views for media view - the first argument must be IMediaBrowser.");
                }

                // Edit, remove and revision commands need a selection; with nothing selected only
                // the import and scan entries below are added.
                if (parentBrowserControl.SelectedMediaInfo is not null)
                {
                    cmdList.Add(new AMMenuCommandView(
                        new AMMenuEditMediaCommand(parentBrowserControl.SetupMediaViewAsync,
                            parentBrowserControl.MediaList,
                            parentBrowserControl.SelectedMediaInfo), "Edit media", Resources.pencil));
                    cmdList.Add(new AMMenuCommandView(
                        new AMMenuRemoveMediaCommand(parentBrowserControl.GetSelectedMedias(),
                            parentBrowserControl.SetupMediaViewAsync), "Remove media", Resources.remove));
                    // Adding a revision is offered only when the selected media has a non-empty
                    // Language; a null or empty Language hides this entry.
                    if (!string.IsNullOrEmpty(parentBrowserControl.SelectedMediaInfo.Language))
                    {
                        cmdList.Add(new AMMenuCommandView(
                            new AMMenuAddMediaCommand(parentBrowserControl.SelectedMediaInfo,
                                parentBrowserControl.SetupMediaViewAsync), "Add new revision", Resources.add));
                    }

                    // Both revision entries use the same command class: this one also gets
                    // SetupMediaViewAsync as a third argument, and the folder entry below gets
                    // only two arguments.
                    if (parentBrowserControl.SelectedMediaInfo.Revisions.Any())
                    {
                        cmdList.Add(new AMMenuCommandView(
                            new AMMenuRemoveOpenMediaRevisionCommand(parentBrowserControl.SelectedMediaInfo,
                                parentBrowserControl.GetSelectedMediaRevision, parentBrowserControl.SetupMediaViewAsync),
                            "Remove revision", Resources.remove_file));
                        cmdList.Add(new AMMenuCommandView(
                            new AMMenuRemoveOpenMediaRevisionCommand(parentBrowserControl.SelectedMediaInfo,
                                parentBrowserControl.GetSelectedMediaRevision),
                            "Open revision folder", Resources.Folder));
                    }
                }

                // Added whether or not a selection exists, so with a browser these two entries are
                // always last in the list.
                cmdList.Add(new AMMenuCommandView(
                    new AMMenuAddMediaCommand(parentBrowserControl.SetupMediaViewAsync, parentBrowserControl.MediaList),
                    "Import new media", Resources.import_media));
                cmdList.Add(new AMMenuCommandView(new AMMenuScanMediaCommand(parentBrowserControl.SetupMediaViewAsync),
                    "Find unused media", Resources.scan_unused_media));
                break;
            case "PackageCategories":
                // Unlike the other branches, a first parameter of the wrong type is not rejected:
                // the as-cast yields null and the root-level menu is built instead.
                PackageCategory categ = null;
                if (parameters.Any())
                {
                    categ = parameters[0] as PackageCategory;
                }
                if (categ is null)
                {
                    // Both arguments null means no parent category and no packages to move; the
                    // two package entries pass an empty string as their fourth argument.
                    cmdList.Add(new AMMenuCommandView(new AMMenuAddPackageCategoryCommand(null, null), "New Category",
                        Resources.add, AmConstants.General));
                    cmdList.Add(new AMMenuCommandView(new AMImportPackageCommand(), "Import Package", Resources.ImportPackage, ""));
                    cmdList.Add(new AMMenuCommandView(new AMMenuAddPackageCommand(), "New Package", Resources.add_package, ""));
                }
                else
                {
                    cmdList.Add(new AMMenuCommandView(new AMMenuAddPackageCategoryCommand(categ, null),
                        "New Category", Resources.add, AmConstants.General));
                    // A category whose Id is Guid.Empty gets no Remove entry, but still reaches
                    // the reader call below with Guid.Empty as its Id.
                    if (categ.Id != Guid.Empty)
                    {
                        cmdList.Add(
                            new AMMenuCommandView(new AMMenuRemovePackageCategoryCommand(categ), "Remove Category",
                                Resources.remove, categ.Name));
                    }

                    cmdList.AddRange(AMActionMenuReader.ReadAMCommands(ReportableTypes.PackageCategory,
                        categ.Id));
                }

                break;
            case ReportableTypes.PackageCategory:
                // Same casting rule as the other Tag-based cases; the selection list may
                // legitimately stay null when no parameters are passed.
                var packageCategory = (PackageCategory)menuItem.Tag;
                List<Package> selectedPackages = null;
                if (parameters.Any())
                {
                    // Here a wrong type does throw, unlike the PackageCategories case; an empty
                    // list passes this check and behaves as no selection in the conditions below.
                    selectedPackages = parameters[0] as List<Package>;
                    if (selectedPackages is null)
                    {
                        throw new ArgumentException("Original parameter sequence must be maintained when creating command views for package category view - the first argument must be a list of selected packages.");
                    }
                }

                // For a category whose Id is Guid.Empty, New Category appears only when packages
                // are selected; for example Id empty with no parameters skips every built-in entry
                // and leaves only the reader commands.
                if (packageCategory.Id == Guid.Empty)
                {
                    if (selectedPackages is not null && selectedPackages.Count > 0)
                    {
                        cmdList.Add(new AMMenuCommandView(
                            new AMMenuAddPackageCategoryCommand(packageCategory, selectedPackages), "New Category",
                            Resources.add, AmConstants.General));
                    }
                }
                else
                {
                    // For a category with an Id, New Category is always offered and
                    // selectedPackages is passed even when null.
                    cmdList.Add(new AMMenuCommandView(
                        new AMMenuAddPackageCategoryCommand(packageCategory,
                            selectedPackages),
                        "New Category", Resources.add, AmConstants.General));
                }

                // Rename, remove and package creation need a category with an Id, so these four
                // entries never appear for the Guid.Empty category.
                if (packageCategory.Id != Guid.Empty)
                {
                    cmdList.Add(new AMMenuCommandView(
                        new AMMenuRenamePackageCategoryCommand(packageCategory),
                        "Rename Category", Resources.pencil,
                        packageCategory.Name));
                    cmdList.Add(
                        new AMMenuCommandView(new AMMenuRemovePackageCategoryCommand(packageCategory),
                            "Remove Category",
                            Resources.remove, packageCategory.Name));
                    cmdList.Add(new AMMenuCommandView(new AMMenuAddPackageCommand(packageCategory),
                        "New Package", Resources.add_package, packageCategory.Name));
                    cmdList.Add(new AMMenuCommandView(new AMImportPackageCommand(packageCategory),
                        "Import Package", Resources.ImportPackage, packageCategory.Name));
                }

                // Move to... is offered only for a non-empty selection, regardless of the
                // category's Id.
                if (selectedPackages is not null && selectedPackages.Count > 0)
                {
                    cmdList.Add(new AMMenuCommandView(new AMMenuChangePackageCategoryCommand(selectedPackages),
                        "Move to...", Resources.move, "Selected packages"));
                }

                // Called for every category, including the Guid.Empty one, so reader commands
                // configured for that Id also appear.
                cmdList.AddRange(AMActionMenuReader.ReadAMCommands(ReportableTypes.PackageCategory, packageCategory.Id));
                break;
            case ReportableTypes.Package:
                var package = (Package)menuItem.Tag;
                // A package without a category shows "Lost and found" in its entries, while the
                // commands below still receive the null category object itself.
                string categ1 = package.PackageCategory is not null
                    ? package.PackageCategory.Name
                    : "Lost and found";
                cmdList.Add(new AMMenuCommandView(new AMMenuAddPackageCommand(package.PackageCategory), "New Package",
                    Resources.add_package, categ1));
                cmdList.Add(new AMMenuCommandView(new AMImportPackageCommand(package.PackageCategory),
                    "Import Package",
                    Resources.ImportPackage, categ1));
                cmdList.Add(new AMMenuCommandView(new AMMenuRenamePackageCommand(package), "Rename Package",
                    Resources.pencil,
                    package.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuRemovePackageCommand(package),
                    "Remove Package",
                    Resources.remove, package.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuCopyPackageCommand(package), "Copy package",
                    Resources.copy_package1, package.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuCommandExportData(package, "ampck"), "Export package",
                    Resources.ExportPackage,
                    package.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuChangePackageCategoryCommand(package), "Change Category",
                    Resources.change_type, package.Name));
                // The ask-save delegate is optional; without parameters the media commands below
                // are built with null and depend on how those commands treat a missing delegate.
                AMDelegates.AskSaveOrCancel pvdelegate;
                if (parameters.Any())
                {
                    pvdelegate = parameters[0] as AMDelegates.AskSaveOrCancel;
                    if (pvdelegate == null)
                    {
                        throw new ArgumentException("Original parameter sequence must be maintained when creating command views for package view - the first argument must be package view ask save or cancel delegate.");
                    }
                }
                else
                {
                    pvdelegate = null;
                }

                // The refresh callback comes from the static AMMenuController.Controller, not from
                // parameters, so it is shared across menus.
                cmdList.Add(new AMMenuCommandView(new AMMenuAssignMediaCommand(package.Id,
                        pvdelegate, AMMenuController.Controller.RefreshEnvironment),
                    "Assign Media", Resources.assign_media,
                    package.Name));
                // Import new media wraps a second, separate AMMenuAssignMediaCommand for the same
                // package, so it does not share the instance built for the Assign Media entry
                // above.
                cmdList.Add(new AMMenuCommandView(new AMMenuAddMediaCommand(null, new List<MediaInfo>(),
                    new AMMenuAssignMediaCommand(package.Id, pvdelegate,
                        AMMenuController.Controller.RefreshEnvironment)
                )
                    , "Import new media", Resources.import_media,
                    package.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuSetIconCommand(package), "Set icon",
                    Resources.image_import, package.Name));
                cmdList.Add(new AMMenuCommandView(new AMMenuSendToDtapCommand(package), "Send to...",
                    Resources.move, package.Name));
                // Packages get only generic reader commands, keyed by package.Id, with no
                // event-map-specific lookup.
                cmdList.AddRange(AMActionMenuReader.ReadAMCommands(ReportableTypes.Package, package.Id));
                break;
        }

        // Every branch ends with break, so each call returns exactly the entries of one content
        // type, or an empty list when the type has no case.
        return cmdList;
    }
}
