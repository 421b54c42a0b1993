/*
 * Converts variables and overrides to XML elements and back. Every value, including each
 * conditional filter's value, is handed to VariableValues together with the variable's type, and
 * that type is stored as a tag in the Type attribute. ToElement pairs with Read, and
 * OverrideToElement pairs with OverrideFromElement. The list helpers wrap or unwrap a container
 * element, and a missing container reads back as an empty list. On reading, the type must be known
 * before the value and the filters are parsed, because both are decoded with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BraviDor.Data.Utilities;

namespace BraviDor.Data.Variables
{
    /// <summary>
    /// Writes variables, overrides and conditional values as XML elements and reads them back.
    /// </summary>
    internal static class VariableXml
    {
        public static XElement ToElement(Variable variable)
        {
            // An XAttribute cannot hold null, so a null Name is written as empty text. The type is
            // written through VariableValues.TagOf: typeof(bool) becomes "bool", and a type
            // missing from the tag table is written by its full name.
            var element = new XElement("Variable",
                new XAttribute("Id", variable.Id),
                new XAttribute("ParentId", variable.ParentId),
                new XAttribute("Name", variable.Name ?? string.Empty),
                new XAttribute("Type", VariableValues.TagOf(variable.Type)),
                new XAttribute("Scope", variable.VariableScope),
                new XAttribute("DisplayOrder", XmlFiles.Format(variable.DisplayOrderNumber)),
                new XElement("FriendlyName", variable.FriendlyName ?? string.Empty),
                new XElement("Description", variable.Description ?? string.Empty),
                new XElement("DisplayGroup", variable.VariableDisplayGroup ?? string.Empty));

            // The Category element is written only when a category exists; Read turns a missing or
            // empty Category back into null.
            if (variable.ConfigurationCategory != null)
            {
                element.Add(new XElement("Category", variable.ConfigurationCategory.Name));
            }

            // Each rule is written as a Rule element holding the Scope enum name; ReadRules parses
            // these back. A null rule list still produces an empty OverrideRules element.
            element.Add(new XElement("OverrideRules", (variable.OverrideRules ?? new List<Scope>()).Select(rule => new XElement("Rule", rule))));
            // A null value becomes a Value element with Null="true", which FromElement turns back
            // into null rather than into the type's default.
            element.Add(VariableValues.ToElement("Value", variable.Type, variable.Value));
            element.Add(FiltersToElement(variable.Type, variable.VariableFilters));
            return element;
        }

        /// <summary>
        /// Fills a variable (a new <see cref="Variable"/> or <see cref="ActionItemVariable"/>) from
        /// an element written by <see cref="ToElement(Variable)"/>.
        /// </summary>
        public static T Read<T>(XElement element, T variable) where T : Variable
        {
            variable.Id = XmlFiles.GetGuid(element, "Id");
            variable.ParentId = XmlFiles.GetGuid(element, "ParentId");
            variable.Name = (string)element.Attribute("Name") ?? string.Empty;
            // Type is set before Value and VariableFilters because both are parsed with it. A
            // missing or unresolvable tag gives string, so such a value comes back as its element
            // text.
            variable.Type = VariableValues.TypeFromTag((string)element.Attribute("Type"));
            variable.VariableScope = XmlFiles.GetEnum(element, "Scope", VariableScope.Global);
            variable.DisplayOrderNumber = XmlFiles.GetInt(element, "DisplayOrder");
            variable.FriendlyName = (string)element.Element("FriendlyName") ?? string.Empty;
            variable.Description = (string)element.Element("Description") ?? string.Empty;
            variable.VariableDisplayGroup = (string)element.Element("DisplayGroup") ?? string.Empty;
            var category = (string)element.Element("Category");
            // This mirrors the write side, which writes no Category element when there is no
            // category.
            variable.ConfigurationCategory = string.IsNullOrEmpty(category) ? null : new ConfigurationCategory(category);
            variable.OverrideRules = ReadRules(element.Element("OverrideRules"));
            variable.Value = VariableValues.FromElement(element.Element("Value"), variable.Type);
            variable.VariableFilters = FiltersFromElement(element.Element("Filters"), variable.Type);
            return variable;
        }

        /// <summary>
        /// An override adds its Scope and ScopeElementId attributes; no descriptive elements such
        /// as Description are written.
        /// </summary>
        public static XElement OverrideToElement(OverriddenVariable variable)
        {
            return new XElement("Override",
                new XAttribute("Id", variable.Id),
                new XAttribute("ParentId", variable.ParentId),
                new XAttribute("Scope", variable.Scope),
                new XAttribute("ScopeElementId", variable.ScopeElementId),
                new XAttribute("Name", variable.Name ?? string.Empty),
                new XAttribute("Type", VariableValues.TagOf(variable.Type)),
                VariableValues.ToElement("Value", variable.Type, variable.Value),
                FiltersToElement(variable.Type, variable.VariableFilters));
        }

        /// <summary>
        /// An override as stored; the descriptive fields are taken from its variable once the
        /// environment is loaded.
        /// </summary>
        public static OverriddenVariable OverrideFromElement(XElement element)
        {
            var type = VariableValues.TypeFromTag((string)element.Attribute("Type"));
            var variable = new OverriddenVariable
            {
                Id = XmlFiles.GetGuid(element, "Id"),
                ParentId = XmlFiles.GetGuid(element, "ParentId"),
                Scope = XmlFiles.GetEnum(element, "Scope", Scope.Collection),
                ScopeElementId = XmlFiles.GetGuid(element, "ScopeElementId"),
                Name = (string)element.Attribute("Name") ?? string.Empty,
                Type = type
            };
            // The element stores no friendly name, so the stored name is used until the real one
            // is set.
            variable.FriendlyName = variable.Name;
            variable.Value = VariableValues.FromElement(element.Element("Value"), type);
            variable.VariableFilters = FiltersFromElement(element.Element("Filters"), type);
            return variable;
        }

        public static XElement VariablesToElement(XName name, IEnumerable<Variable> variables)
        {
            // Each variable is written by ToElement(Variable), and the order of the input sequence
            // is kept.
            return new XElement(name, variables.Select(ToElement));
        }

        public static List<T> VariablesFromElement<T>(XElement element) where T : Variable, new()
        {
            if (element == null)
            {
                return new List<T>();
            }

            // Only direct Variable children are read, and each is filled into a fresh T created
            // through the new() constraint.
            return element.Elements("Variable").Select(e => Read(e, new T())).ToList();
        }

        public static XElement OverridesToElement(IEnumerable<OverriddenVariable> overrides)
        {
            return new XElement("Overrides", overrides.Select(OverrideToElement));
        }

        public static List<OverriddenVariable> OverridesFromElement(XElement element)
        {
            if (element == null)
            {
                return new List<OverriddenVariable>();
            }

            // Only direct Override children are read; any other child element is ignored.
            return element.Elements("Override").Select(OverrideFromElement).ToList();
        }

        private static XElement FiltersToElement(Type type, IEnumerable<VariableFilter> filters)
        {
            // A null filter list gives an empty Filters element. Each filter's value is written
            // with the variable's type, the same type FiltersFromElement reads it back with.
            return new XElement("Filters", (filters ?? Enumerable.Empty<VariableFilter>()).Select(filter =>
                new XElement("Filter",
                    new XAttribute("Priority", XmlFiles.Format(filter.Priority)),
                    new XElement("Expression", filter.FilterExpression ?? string.Empty),
                    VariableValues.ToElement("Value", type, filter.Value))));
        }

        private static List<VariableFilter> FiltersFromElement(XElement element, Type type)
        {
            if (element == null)
            {
                return new List<VariableFilter>();
            }

            // ToList materializes the filters at once, so each Value is parsed here rather than on
            // later enumeration. A missing Expression element reads as empty text.
            return element.Elements("Filter").Select(filter => new VariableFilter
            {
                Priority = XmlFiles.GetInt(filter, "Priority"),
                FilterExpression = (string)filter.Element("Expression") ?? string.Empty,
                Value = VariableValues.FromElement(filter.Element("Value"), type)
            }).ToList();
        }

        private static List<Scope> ReadRules(XElement element)
        {
            var rules = new List<Scope>();
            if (element == null)
            {
                return rules;
            }

            foreach (var rule in element.Elements("Rule"))
            {
                // A rule that does not parse as a Scope is skipped instead of failing the whole
                // read. The value is trimmed first, so " Collection " still parses.
                if (Enum.TryParse(rule.Value.Trim(), out Scope scope))
                {
                    rules.Add(scope);
                }
            }

            return rules;
        }
    }
}
