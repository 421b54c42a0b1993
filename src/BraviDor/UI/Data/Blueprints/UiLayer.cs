using System.Collections.Generic;
using BraviDor.Data;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A layer of a blueprint collection with the blueprint's packages it holds, in order.
    /// </summary>
    public class UiLayer
    {
        public UiLayer()
        {
            Packages = new List<UiPackage>();
        }

        public Layer Layer { get; set; }

        public List<UiPackage> Packages { get; set; }
    }
}
