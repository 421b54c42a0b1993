// Stand-in for the synchronization service models: one change notice.
namespace AM.Services.Synchronization.Models
{
    /// <summary>
    /// Names the environment in which something changed.
    /// </summary>
    public class Update
    {
        public Guid EnvironmentId { get; set; }
    }
}
