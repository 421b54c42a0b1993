namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// Where the deployment of a blueprint to one computer stands.
    /// </summary>
    public enum DeploymentStatus
    {
        NotDeployed,
        Pending,
        InProgress,
        Processing,
        Success,
        Done,
        Failed,
        Cancel,
        Canceled
    }
}
