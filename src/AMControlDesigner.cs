using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Designer that lets a LoadingPanel's inner contents panel take child controls at design time.
    /// </summary>
    public class AMControlDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Initializes the designer.
        /// </summary>
        /// <param name="component">
        /// The control.
        /// </param>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // We can override the design environment here. In this case we set a new contents panel wrapped into a 
            // ParentControlDesigner.
            if (component is LoadingPanel)
            {
                // Exposes ContentsPanel under that name so that controls dropped in the designer
                // go inside it.
                this.EnableDesignMode(((LoadingPanel)this.Control).ContentsPanel, "ContentsPanel");
            }
        }
    }
}
