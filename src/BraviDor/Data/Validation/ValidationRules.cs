/*
 * Validates a file path in four checks, stopping at the first failure so the message names that
 * problem: empty or blank text, characters the platform forbids, a form GetFullPath rejects, then
 * existence.
 */
using System;
using System.IO;

namespace BraviDor.Data.Validation
{
    /// <summary>
    /// Checks shared by the wizards.
    /// </summary>
    public static class ValidationRules
    {
        /// <summary>
        /// Valid when the text is a well-formed path of an existing file.
        /// </summary>
        public static ValidationResult ValidatePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return new ValidationResult("The path is empty.");
            }

            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return new ValidationResult($"The path \"{path}\" contains characters that are not allowed.");
            }

            try
            {
                Path.GetFullPath(path);
            }
            catch (Exception exception) when (exception is ArgumentException || exception is NotSupportedException || exception is PathTooLongException)
            {
                return new ValidationResult($"The path \"{path}\" is not valid: {exception.Message}");
            }

            // This check runs last. A relative path is resolved against the current directory, and
            // a folder path fails here because File.Exists is false for directories.
            if (!System.IO.File.Exists(path))
            {
                return new ValidationResult($"The file \"{path}\" does not exist.");
            }

            return new ValidationResult(true);
        }
    }
}
