namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// Settings that share one value: the importer enters it once for all of them.
    /// </summary>
    public class VariableLinkToValue : VariableLink
    {
        /// <summary>
        /// Two different settings can share a value when their values are of the same type.
        /// </summary>
        public static bool CanLinkVariables(UiVariable sourceVariable, UiVariable targetVariable)
        {
            if (sourceVariable == null || targetVariable == null || ReferenceEquals(sourceVariable, targetVariable))
            {
                return false;
            }

            return sourceVariable.Variable.Type == targetVariable.Variable.Type;
        }
    }
}
