/*
 * Contract for anything that accepts a batch of Computer objects in one call.
 */
using System.Collections.Generic;
using BraviDor.Data;

namespace BraviDor.UI.Controls.AMControllers.AMControllerInterfaces
{
    public interface IMultipleComputerReceiver
    {
        void AddMultipleComputers(List<Computer> computersList);
    }
}
