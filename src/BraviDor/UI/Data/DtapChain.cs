using System;
using System.Collections.Generic;

namespace BraviDor.UI.Data
{
    /// <summary>
    /// A named promotion chain (for example development, test, acceptance, production): the
    /// environments whose objects are sent from one to the next.
    /// </summary>
    public class DtapChain
    {
        public DtapChain()
        {
            EnvironmentIds = new List<Guid>();
        }

        public string Name { get; set; }

        /// <summary>
        /// Members of the chain in promotion order.
        /// </summary>
        public List<Guid> EnvironmentIds { get; set; }
    }
}
