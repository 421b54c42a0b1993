namespace BraviDor.Data.Validation
{
    /// <summary>
    /// Outcome of a validation: valid, or invalid with a message and optionally the name of the
    /// bound property at fault.
    /// </summary>
    public class ValidationResult
    {
        public ValidationResult(bool isValid)
        {
            IsValid = isValid;
        }

        /// <summary>
        /// An invalid result with the given message.
        /// </summary>
        public ValidationResult(string validationMessage)
        {
            IsValid = false;
            ValidationMessage = validationMessage;
        }

        public bool IsValid { get; set; }

        public string PropertyName { get; set; }

        public string ValidationMessage { get; set; }
    }
}
