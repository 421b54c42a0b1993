// Namespaces that first-commit files import but take nothing from
// (CollectionView.cs: BraviDor.Utilities; CollectionPackagesView.cs: BraviDor.Utilities.UI;
// AMWizards/DtapWizViews/ReviewView.cs: BraviDor.Utilities.Extensions). Declared here so that
// their using directives compile.
namespace BraviDor.Utilities
{
}

namespace BraviDor.Utilities.UI
{
}

namespace BraviDor.Utilities.Extensions
{
}
