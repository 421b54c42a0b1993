// AMControlsFactory.cs names the variable value types as Types.File, Types.Folder, ...: the alias
// makes that name resolve to the data layer's namespace of value types.
global using Types = BraviDor.Data.Types;
