using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// Display names of <see cref="ComputerDeploymentOrder"/>.
    /// </summary>
    public static class ComputerDeploymentOrderExtensions
    {
        /// <summary>
        /// One name per deployment mode (the values up to AllParallel; First, Last and Any deploy
        /// nothing, so a deployment would wait for ever on them), in value order, so that a list
        /// position converts to the value.
        /// </summary>
        public static List<string> GetFriendlyNames()
        {
            return Enum.GetValues(typeof(ComputerDeploymentOrder)).Cast<ComputerDeploymentOrder>()
                .Where(o => o <= ComputerDeploymentOrder.AllParallel).Select(GetFriendlyName).ToList();
        }

        public static string GetFriendlyName(this ComputerDeploymentOrder order)
        {
            switch (order)
            {
                case ComputerDeploymentOrder.AllSequental:
                    return "All computers one after another";
                case ComputerDeploymentOrder.FirstSequentiallyRestParallel:
                    return "First computer alone, then the rest in parallel";
                case ComputerDeploymentOrder.AllParallel:
                    return "All computers in parallel";
                case ComputerDeploymentOrder.First:
                    return "First";
                case ComputerDeploymentOrder.Last:
                    return "Last";
                default:
                    return "Any";
            }
        }
    }
}
