namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// An item whose computers are deployed in a chosen order.
    /// </summary>
    public interface IDeploymentOrder
    {
        ComputerDeploymentOrder DeploymentOrder { get; set; }
    }
}
