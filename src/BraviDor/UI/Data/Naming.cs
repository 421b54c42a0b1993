using System;

namespace BraviDor.UI.Data
{
    /// <summary>
    /// Helpers for proposing names of new objects.
    /// </summary>
    public static class Naming
    {
        /// <summary>
        /// Returns <paramref name="name"/> when it is free, otherwise the first free of
        /// "name (2)", "name (3)", ...
        /// </summary>
        public static string GetAvailableName(string name, Func<string, bool> exists)
        {
            if (!exists(name))
            {
                return name;
            }

            var number = 2;
            string candidate;
            do
            {
                candidate = $"{name} ({number})";
                number++;
            }
            while (exists(candidate));

            return candidate;
        }
    }
}
