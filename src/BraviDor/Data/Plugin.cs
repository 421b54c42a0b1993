namespace BraviDor.Data
{
    /// <summary>
    /// An extension of the deployment system that ships with the environment: its global
    /// variables are the environment default settings, and its settings can be overridden per
    /// collection or package.
    /// </summary>
    public class Plugin : Component
    {
        public Plugin()
            : base(ComponentType.Plugin)
        {
        }
    }
}
