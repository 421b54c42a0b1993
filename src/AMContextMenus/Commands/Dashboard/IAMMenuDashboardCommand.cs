/*
 * Declares a dashboard command contract: a list of Guid ids plus a credentials-check flag.
 */
using System;
using System.Collections.Generic;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public interface IAMMenuDashboardCommand
    {
        List<Guid> IdList { get; }
        bool CheckAdCredentials { get; set; }
    }
}
