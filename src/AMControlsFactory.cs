/*
 * Builds the WinForms controls the UI shows for its data objects. Each static method constructs a
 * control, sets its docking and returns it without keeping a reference, so the class holds no
 * state and calls can come in any order. Variable and setting editors are picked by type:
 * CreateVariableControl matches an IVariable's Type exactly, the object overload of
 * CreateSettingsValueControl tests the runtime value with is, and the ValueTypes overload builds
 * an editor around a new default value. The decorator methods first build a variable control, in
 * its normal or lightweight form, and then wrap it together with its owning package or collection.
 * Wizard controllers are chosen by the simple runtime type name of the object, and the one
 * asynchronous method fills its view before returning it.
 */
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Controls.AMWizards;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.UI.Controls.VariableControls;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Environment = BraviDor.Data.Environment;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is shared between calls. Each method
    /// returns a new control that the caller owns and must add to a parent before it is shown.
    /// </summary>
    public class AMControlsFactory
    {
        #region Views

        /// <summary>
        /// Fills its parent and gets the fixed Name CollectionViewControl, so a caller can look it
        /// up by that key in the parent's Controls. A second one in the same parent would carry the
        /// same name.
        /// </summary>
        public static CollectionView CreateCollectionView(Collection collection)
        {
            return new CollectionView(collection)
            {
                Dock = DockStyle.Fill,
                Name = "CollectionViewControl"
            };
        }

        /// <summary>
        /// Matches on GetType().Name, the short class name only. A Package, Collection or Layer
        /// gets its own wizard controller. Any other type, including a class derived from one of
        /// those three, reaches the default and returns null, which the caller has to check. A null
        /// amObject throws on GetType. destinationEnvironment is passed through unchanged and stays
        /// null when omitted.
        /// </summary>
        public static IWizardController CreateWizardController(IAMObject amObject, Environment destinationEnvironment = null)
        {
            switch (amObject.GetType().Name)
            {
                case nameof(Package):
                    return new PackageDtapWizardController(amObject, destinationEnvironment);
                case nameof(Collection):
                    return new CollectionDtapWizardController(amObject, destinationEnvironment);
                case nameof(Layer):
                    return new LayerDtapWizardController(amObject, destinationEnvironment);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each of the three blueprint factories takes no arguments and returns a new controller
        /// typed as IWizardController, so callers can handle it like the controllers returned
        /// above.
        /// </summary>
        public static IWizardController CreateBlueprintExportWizardController()
        {
            return new BlueprintExportWizardController();
        }

        public static IWizardController CreateBlueprintImportWizardController()
        {
            return new BlueprintImportWizardController();
        }

        public static IWizardController CreateBlueprintEditorController()
        {
            return new BlueprintEditorWizardController();
        }

        /// <summary>
        /// Builds one row panel per filter inside a scrolling container. An empty list gives an
        /// empty panel, and a null list throws in the foreach. The text boxes are filled from each
        /// filter once, and nothing here writes edits back to the Filter objects.
        /// </summary>
        public static Control CreateFilterView(List<Filter> filters)
        {
            Panel filtersPanel = new Panel()
            {
                Dock = DockStyle.Fill,
                AutoScroll = true
            };

            foreach (var filter in filters)
            {
                // Each row docks to the top of the container. WinForms lays out docked controls
                // starting from the last one added, so with rows added in list order the last
                // filter ends up at the top.
                Panel newFilterPanel = new Panel()
                {
                    Dock = DockStyle.Top
                };

                // Control names embed the filter name: a filter named Prod gives label_Prod,
                // name_Prod, label_exp_Prod and exp_Prod. Two filters with the same Name give
                // controls with the same names. Each control gets its own new Font object.
                Label nameLabel = new Label()
                {
                    Dock = DockStyle.Left,
                    Font = new Font("Segoe UI", 12F),
                    Margin = new Padding(0),
                    Name = "label_" + filter.Name,
                    Size = new Size(130, 20),
                    Text = "Filter Name"
                };

                // Anchor is set before Dock in the initializer, and in WinForms setting Dock
                // replaces the Anchor value, so this box is placed by DockStyle.Left at its 120
                // pixel width.
                TextBox nameTextBox = new TextBox()
                {
                    Font = new Font("Segoe UI", 12F),
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Dock = DockStyle.Left,
                    Margin = new Padding(0),
                    Name = "name_" + filter.Name,
                    Size = new Size(120, 20),
                    Text = filter.Name
                };

                Label filterExpressionLabel = new Label()
                {
                    Dock = DockStyle.Left,
                    Font = new Font("Segoe UI", 12F),
                    Margin = new Padding(0),
                    Name = "label_exp_" + filter.Name,
                    Size = new Size(130, 20),
                    Text = "Filter Expression"
                };

                TextBox filterExpressionTextBox = new TextBox()
                {
                    Font = new Font("Segoe UI", 12F),
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Dock = DockStyle.Left,
                    Margin = new Padding(0),
                    Name = "exp_" + filter.Name,
                    Size = new Size(120, 20),
                    Text = filter.FilterExpression
                };

                // The four controls are added in reverse of their visual order. Docking starts
                // from the last control added, so nameLabel docks leftmost, followed by
                // nameTextBox, filterExpressionLabel and filterExpressionTextBox. Changing the
                // order of these Add calls changes the left to right order of the row.
                newFilterPanel.Controls.Add(filterExpressionTextBox);
                newFilterPanel.Controls.Add(filterExpressionLabel);
                newFilterPanel.Controls.Add(nameTextBox);
                newFilterPanel.Controls.Add(nameLabel);

                filtersPanel.Controls.Add(newFilterPanel);
            }

            return filtersPanel;
        }

        /// <summary>
        /// Like the collection view, it gets a fixed Name, PackageViewControl, that callers can
        /// look it up by.
        /// </summary>
        public static Control CreatePackageView(Package package)
        {
            return new PackageView(package)
            {
                Dock = DockStyle.Fill,
                Name = "PackageViewControl"
            };
        }

        /// <summary>
        /// This view and the auditing and media views below get no Name and no data from the
        /// factory; they only fill their parent.
        /// </summary>
        public static Control CreatePluginView()
        {
            return new PluginView()
            {
                Dock = DockStyle.Fill
            };
        }

        public static Control CreateAuditingView()
        {
            return new AuditingView()
            {
                Dock = DockStyle.Fill
            };
        }

        public static Control CreateMediaView()
        {
            return new MediaView()
            {
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// The category is handed to the constructor rather than set through a Value property, as
        /// several views further down are.
        /// </summary>
        public static Control CreatePackageCategoryView(PackageCategory packageCategory)
        {
            return new PackageCategoryView(packageCategory)
            {
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// Signifies that the created controls will not be processed further for the actual settings, there will be no
        /// color coding either, these variables are for representation purposes only this happens generally for ui and not the back end
        /// Variables in the back end will have no relation with the resultant variables for a few of the controls
        /// </summary>
        /// <param name="variable"></param>
        /// <returns>Returns an object of type AbstractVariableControl</returns>
        public static AbstractVariableControl CreateVariableControlLightWeight(IVariable variable)
        {
            // Builds the same control as the normal overload, with the filter button visible.
            // LightWeight is set only after the control is built and its Value assigned, so the
            // flag is still off while the initializer runs.
            var control = CreateVariableControl(variable, true);

            control.LightWeight = true;

            return control;
        }

        /// <summary>
        /// Shorthand that always shows the filter button; the two-argument overload is the way to
        /// hide it.
        /// </summary>
        public static AbstractVariableControl CreateVariableControl(IVariable variable)
        {
            return CreateVariableControl(variable, true);
        }

        /// <summary>
        /// Picks the control by exact equality on variable.Type. A type derived from one of those
        /// listed matches no branch and gets the base AbstractVariableControl, and because every
        /// test is exact, the order of the branches does not change the result. A null variable
        /// throws when Type is read.
        /// </summary>
        public static AbstractVariableControl CreateVariableControl(IVariable variable, bool filterButtonVisible)
        {
            AbstractVariableControl returnObj;

            if (variable.Type == typeof(string))
            {
                returnObj = new StringVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(bool))
            {
                returnObj = new BoolVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.File))
            {
                returnObj = new FileVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.Folder))
            {
                returnObj = new FolderVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.List))
            {
                returnObj = new ListVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.Credentials))
            {
                returnObj = new CredentialsVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.AMPassword))
            {
                returnObj = new PasswordVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.ImportedFile))
            {
                returnObj = new ImportedFileVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.ImportedFolder))
            {
                returnObj = new ImportedFolderVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.Group))
            {
                returnObj = new GroupVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(EditableList<string>))
            {
                returnObj = new EditableListVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(ActiveDirectoryObject))
            {
                returnObj = new ActiveDirectoryObjectVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else if (variable.Type == typeof(Types.Table))
            {
                returnObj = new TableVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }
            else
            {
                // The fallback is the base control with the variable still assigned as Value, so
                // every variable gets a control and this method never returns null.
                returnObj = new AbstractVariableControl()
                {
                    Value = variable,
                    Dock = DockStyle.Top
                };
            }

            // Set after the branches so every control type, including the fallback, gets the same
            // filter button setting.
            returnObj.IsFilterButtonVisible = filterButtonVisible;

            return returnObj;
        }

        /// <summary>
        /// Unlike CreateVariableControl, this tests the runtime value with is. A value whose class
        /// derives from a listed type also matches, and the first matching branch wins, so moving a
        /// branch can change which control a derived value gets. A ValueTypes value whose static
        /// type is object binds to this overload and ends in the text box fallback; only a call
        /// made with the enum type itself reaches the ValueTypes overload.
        /// </summary>
        public static Control CreateSettingsValueControl(object value)
        {
            Control returnObj;

            if (value is string)
            {
                returnObj = new StringSettingValueControl()
                {
                    Value = value as string,
                    Dock = DockStyle.Top
                };
            }
            else if (value is bool)
            {
                // The cast unboxes the value. A nullable bool that has a value also boxes to bool
                // and lands here, while a null one goes to the fallback.
                returnObj = new BoolSettingValueControl()
                {
                    Value = (bool)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.File)
            {
                returnObj = new FileSettingValueControl()
                {
                    Value = (Types.File)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.Folder)
            {
                returnObj = new FolderSettingValueControl()
                {
                    Value = (Types.Folder)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.List)
            {
                returnObj = new ListSettingValueControl()
                {
                    Value = (Types.List)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.Credentials)
            {
                returnObj = new CredentialsSettingValueControl()
                {
                    Value = (Types.Credentials)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.AMPassword)
            {
                returnObj = new PasswordSettingValueControl()
                {
                    Value = (Types.AMPassword)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.ImportedFile)
            {
                returnObj = new ImportFileSettingValueControl()
                {
                    Value = (Types.ImportedFile)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.ImportedFolder)
            {
                returnObj = new ImportFolderSettingValueControl()
                {
                    Value = (Types.ImportedFolder)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.Group)
            {
                returnObj = new GroupSettingValueControl()
                {
                    Value = (Types.Group)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is EditableList<string>)
            {
                // EditableList<string> and EditableList<Target> are distinct closed generic types,
                // so the is test for one never matches the other.
                returnObj = new EditableListSettingValueControl()
                {
                    Value = (EditableList<string>)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is EditableList<Target>)
            {
                returnObj = new EditableTargetListSettingValueControl()
                {
                    Value = (EditableList<Target>)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.ActiveDirectoryObject)
            {
                returnObj = new ActiveDirectoryObjectValueControl()
                {
                    Value = (Types.ActiveDirectoryObject)value,
                    Dock = DockStyle.Top
                };
            }
            else if (value is Types.Table)
            {
                returnObj = new TableSettingValueControl()
                {
                    Value = (Types.Table)value,
                    Dock = DockStyle.Top
                };
            }
            else
            {
                // The fallback shows the value as plain text through ToString, so a null value
                // shows as empty text.
                returnObj = new TextBox()
                {
                    Text = value?.ToString() ?? string.Empty,
                    Dock = DockStyle.Top
                };
            }
            // The return type is Control, so callers must cast to the concrete control type to
            // reach its typed Value.
            return returnObj;
        }

        /// <summary>
        /// The inner variable control is built first, with the filter button shown, and handed to
        /// the decorator's constructor together with the package that owns the setting. The
        /// decorator docks to the top so several of them stack.
        /// </summary>
        public static PackageComponentSettingDecorator CreatePackageComponentSettingDecorator(IVariable variable, Package package)
        {
            return new PackageComponentSettingDecorator(CreateVariableControl(variable), package)
            {
                Dock = DockStyle.Top
            };
        }

        /// <summary>
        /// Same wrapper as the method below, but around the lightweight variable control, so
        /// LightWeight is already on in the wrapped control.
        /// </summary>
        public static CollectionComponentSettingDecorator CreateCollectionComponentSettingDecoratorLightWeight(IVariable variable,
                                                                                                               Collection collection)
        {
            return new CollectionComponentSettingDecorator(CreateVariableControlLightWeight(variable), collection)
            {
                Dock = DockStyle.Top
            };
        }

        public static CollectionComponentSettingDecorator CreateCollectionComponentSettingDecorator(IVariable variable,
                                                                                                    Collection collection)
        {
            return new CollectionComponentSettingDecorator(CreateVariableControl(variable), collection)
            {
                Dock = DockStyle.Top
            };
        }

        /// <summary>
        /// Takes no package, unlike the package component decorator; only the variable control is
        /// wrapped.
        /// </summary>
        public static PackageCustomSettingDecorator CreatePackageCustomSettingDecorator(IVariable variable)
        {
            return new PackageCustomSettingDecorator(CreateVariableControl(variable))
            {
                Dock = DockStyle.Top
            };
        }

        /// <summary>
        /// The package is set through Value after Dock, rather than passed to a constructor.
        /// </summary>
        public static CustomPackageSettingsView CreateCustomPackageSettingsView(Package package)
        {
            return new CustomPackageSettingsView()
            {
                Dock = DockStyle.Fill,
                Value = package
            };
        }

        /// <summary>
        /// Only plugin.Id reaches the view, not the Plugin object itself. A null plugin throws
        /// before the view is created.
        /// </summary>
        public static PluginPackageSettingsView CreatePluginPackageSettingsView(Plugin plugin, Package package)
        {
            return new PluginPackageSettingsView(plugin.Id, package)
            {
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// This view gets the plugin's Id in its constructor and also the whole plugin as Value.
        /// </summary>
        public static PluginSettingsView CreatePluginSettingsView(Plugin plugin)
        {
            return new PluginSettingsView(plugin.Id)
            {
                Dock = DockStyle.Fill,
                Value = plugin
            };
        }

        /// <summary>
        /// Signifies that the reference to the collection is only upto certain level, only required for properties like
        /// name and type, no reference will be kept to the variables themselves
        /// </summary>
        /// <param name="plugin"></param>
        /// <param name="collection"></param>
        /// <returns></returns>
        public static async Task<PluginCollectionSettingsView> CreatePluginCollectionSettingsView(Plugin plugin, Collection collection)
        {
            // The view is built and docked first, and SetValue is then awaited, so the caller only
            // receives a view that has taken the collection. An exception from SetValue surfaces
            // when the returned task is awaited, and in that case no view is returned.
            PluginCollectionSettingsView view = new PluginCollectionSettingsView(plugin.Id)
            {
                Dock = DockStyle.Fill,
            };

            // Without ConfigureAwait, a call made on the UI thread resumes on that thread's
            // synchronization context after the await, so the method finishes on the thread that
            // created the control.
            await view.SetValue(collection);

            return view;
        }

        public static CustomPackagePropertyView CreateCustomPackagePropertyView(Package package)
        {
            return new CustomPackagePropertyView()
            {
                Dock = DockStyle.Fill,
                Value = package
            };
        }

        /// <summary>
        /// Uses the parameterless constructor, so no plugin Id is given. The view's content comes
        /// from AddGroupedVariables with the collection, which runs after construction and before
        /// the view is returned.
        /// </summary>
        public static PluginCollectionSettingsView CreateGroupedPluginCollectionSettingsView(IEnumerable<IVariable> groupedVariables,
                                                                                             Collection collection)
        {
            PluginCollectionSettingsView returnObj = new PluginCollectionSettingsView()
            {
                Dock = DockStyle.Fill
            };

            returnObj.AddGroupedVariables(groupedVariables, collection);

            return returnObj;
        }

        /// <summary>
        /// Same pattern as the grouped collection view, with the package passed as the owner of the
        /// grouped variables.
        /// </summary>
        public static PluginPackageSettingsView CreateGroupedPluginPackageSettingsView(IEnumerable<IVariable> groupedVariables, Package package)
        {
            PluginPackageSettingsView returnObj = new PluginPackageSettingsView()
            {
                Dock = DockStyle.Fill,
            };

            returnObj.AddGroupedVariables(groupedVariables, package);
            return returnObj;
        }

        /// <summary>
        /// Keyed by package.Id in the constructor, with the collection set as Value; a null package
        /// throws on Id.
        /// </summary>
        public static PackageCollectionSettingsView CreatePackageCollectionSettingsView(Package package, Collection collection)
        {
            return new PackageCollectionSettingsView(package.Id)
            {
                Dock = DockStyle.Fill,
                Value = collection
            };
        }

        /// <summary>
        /// Gets the fixed Name DashboardControl and scrolls when its content is larger than the
        /// area it fills.
        /// </summary>
        public static Control CreateDashBoard()
        {
            var dashboardControl = new DashboardControl()
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Name = "DashboardControl"
            };

            return dashboardControl;
        }

        /// <summary>
        /// A Telerik RadTextBox docked to the top of its parent. NullText is the hint shown while
        /// the box is empty, and TabStop false keeps it out of tab navigation even though TabIndex
        /// is 0. The Location is replaced by docking once the box has a parent.
        /// </summary>
        public static Control CreateTreeSearchRadTextBox()
        {
            var initFilterTextBox = new Telerik.WinControls.UI.RadTextBox
            {
                Dock = DockStyle.Top,
                Location = new Point(0, 0),
                Name = "TreeSearchRadTextBox",
                Padding = new Padding(6, 3, 0, 3),
                NullText = "Type here to filter",
                TabIndex = 0,
                TabStop = false
            };

            return initFilterTextBox;
        }

        /// <summary>
        /// Returned as INavigationMenu so callers depend only on the interface. Location and Size
        /// are starting values that Dock Fill overrides once the menu is placed in a parent.
        /// </summary>
        public static INavigationMenu CreateNavigationMenu()
        {
            return new NavigationMenu.NavigationMenu
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(3, 3, 0, 0),
                Location = new Point(0, 23),
                Size = new Size(160, 605)
            };
        }
        #endregion Views

        #region Control: Settings Value

        /// <summary>
        /// Builds an editor around a new, empty value of the chosen type, docked Fill rather than
        /// Top as in the object overload. For example, Password starts with a new AMPassword, and
        /// String starts with an empty string. List and ActiveDirectoryObject are the only editors
        /// made Editable here. Any ValueTypes member without a case falls to the default, which is
        /// the same empty string editor as String.
        /// </summary>
        public static Control CreateSettingsValueControl(ValueTypes type)
        {
            Control returnObj;

            switch (type)
            {
                case ValueTypes.Boolean:

                    returnObj = new BoolSettingValueControl
                    {
                        Value = false,
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.Credentials:

                    returnObj = new CredentialsSettingValueControl
                    {
                        Value = new Types.Credentials(),
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.Password:

                    returnObj = new PasswordSettingValueControl
                    {
                        Value = new Types.AMPassword(),
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.File:

                    returnObj = new FileSettingValueControl
                    {
                        Value = new Types.File(),
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.Folder:

                    returnObj = new FolderSettingValueControl
                    {
                        Value = new Types.Folder(),
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.List:

                    returnObj = new ListSettingValueControl
                    {
                        Value = new Types.List(),
                        Dock = DockStyle.Fill,
                        Editable = true
                    };
                    break;
                case ValueTypes.String:

                    returnObj = new StringSettingValueControl
                    {
                        Value = "",
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.ImportFile:

                    returnObj = new ImportFileSettingValueControl
                    {
                        Value = new Types.ImportedFile(),
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.ImportFolder:

                    returnObj = new ImportFolderSettingValueControl
                    {
                        Value = new Types.ImportedFolder(),
                        Dock = DockStyle.Fill
                    };
                    break;
                case ValueTypes.ActiveDirectoryObject:

                    returnObj = new ActiveDirectoryObjectValueControl
                    {
                        Value = new Types.ActiveDirectoryObject(),
                        Dock = DockStyle.Fill,
                        Editable = true
                    };
                    break;
                default:

                    returnObj = new StringSettingValueControl
                    {
                        Value = "",
                        Dock = DockStyle.Fill
                    };
                    break;
            }

            return returnObj;
        }
        #endregion Control: Settings Value

        #region Control: Action Set
        /// <summary>
        /// The tree view takes plugin and package together as a single KeyValuePair in Value and
        /// starts with IsChanged false. The 258 by 500 size and the origin location only apply
        /// until Dock Fill lays it out.
        /// </summary>
        public static ActionSetControls.ActionSetTreeView CreateActionSetTreeView(Plugin plugin, Package package)
        {
            ActionSetControls.ActionSetTreeView actionSetTreeView = new ActionSetControls.ActionSetTreeView
            {
                Dock = DockStyle.Fill,
                IsChanged = false,
                Location = new Point(0, 0),
                Name = "actionSetTreeView",
                Size = new Size(258, 500),
                Value = new KeyValuePair<BraviDor.Data.Plugin, Package>(plugin, package),
                TabIndex = 0
            };
            return actionSetTreeView;
        }

        /// <summary>
        /// The action item views take their data object through Value and fill their parent;
        /// nothing else is set.
        /// </summary>
        public static ActionSetControls.ActionItemView CreateActionItemView(ActionItem actionItem)
        {
            return new ActionSetControls.ActionItemView
            {
                Value = actionItem,
                Dock = DockStyle.Fill
            };
        }

        public static ActionSetControls.ActionSetView CreateActionSetView(ActionSet actionItem)
        {
            return new ActionSetControls.ActionSetView
            {
                Value = actionItem,
                Dock = DockStyle.Fill
            };
        }
        #endregion Control: Action Set

        #region Control: User Targeted Layer
        /// <summary>
        /// Unlike the other views, the root view is returned with no Dock set, so its layout is
        /// left to the caller.
        /// </summary>
        public static UserTargetedLayer_controls.UserTargetedLayersRootView CreateUtlRootView()
        {
            return new UserTargetedLayer_controls.UserTargetedLayersRootView();
        }
        /// <summary>
        /// The layer is handed to the constructor, and the view fills its parent.
        /// </summary>
        public static UserTargetedLayer_controls.UserTargetedLayerView CreateUserTargetedLayerView(UserTargetedLayer utLayer)
        {
            return new UserTargetedLayer_controls.UserTargetedLayerView(utLayer)
            {
                Dock = DockStyle.Fill
            };
        }
        #endregion Control: User Targeted Layer

        #region Control: Layer
        public static LayerView CreateLayerView(Layer layer)
        {
            return new LayerView(layer)
            {
                Dock = DockStyle.Fill
            };
        }
        #endregion Control: Layer

        #region Control: Collection

        /// <summary>
        /// The collection goes to Value here, whereas CollectionPackagesView and
        /// CollectionPackagesSettingsView below take it in their constructors.
        /// </summary>
        public static CollectionLayersView CreateCollectionLayersView(Collection collection)
        {
            return new CollectionLayersView()
            {
                Value = collection,
                Dock = DockStyle.Fill
            };
        }

        public static CollectionPackagesView CreateCollectionPackagesView(Collection collection)
        {
            return new CollectionPackagesView(collection)
            {
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// Computers and the owning object are set separately. Collection is typed as IAMObject, so
        /// any AM object can be passed, not only a Collection.
        /// </summary>
        public static CollectionComputersView CreateCollectionComputersView(List<Computer> computers, IAMObject collection)
        {
            return new CollectionComputersView()
            {
                Value = computers,
                Collection = collection,
                Dock = DockStyle.Fill,
            };
        }

        public static CollectionPackagesSettingsView CreateCollectionPackagesSettingsView(Collection collection)
        {
            return new CollectionPackagesSettingsView(collection)
            {
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// This view, LayersView and PackageCategoriesView get no data from the factory; they only
        /// fill their parent.
        /// </summary>
        public static CollectionsView CreateCollectionsView()
        {
            return new CollectionsView()
            {
                Dock = DockStyle.Fill
            };
        }
        #endregion Control: Collection

        #region Control: Layers
        public static LayersView CreateLayersView()
        {
            return new LayersView()
            {
                Dock = DockStyle.Fill
            };
        }
        #endregion Control: Layers

        #region Control: Package Categories
        public static PackageCategoriesView CreatePackageCategoriesView()
        {
            return new PackageCategoriesView()
            {
                Dock = DockStyle.Fill
            };
        }
        #endregion Control: Package Categories
    }
}
