using System;

namespace BraviDor.Data
{
    /// <summary>
    /// An environment found under the central folder, read without loading it.
    /// </summary>
    public class EnvironmentInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
