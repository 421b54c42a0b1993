/*
 * Blueprint callback extended for import: the source file path, computers added as objects,
 * computers removed by Guid, a deploy flag and a reset of assigned computers.
 */
using System;
using System.Collections.Generic;
using BraviDor.Data;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Controllers
{
    public interface IBlueprintImportCallbackHandler : IBlueprintCallbackHandler
    {
        string FilePath { get; set; }
        List<Computer> AddedComputers { get; }
        List<Guid> RemovedComputers { get; }
        bool DeployBlueprint { get; set; }
        void ResetAssignedComputers();
    }
}
