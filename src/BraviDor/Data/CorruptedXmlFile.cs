using System;

namespace BraviDor.Data
{
    /// <summary>
    /// A file of the environment that could not be read, and why.
    /// </summary>
    public class CorruptedXmlFile
    {
        public CorruptedXmlFile(string path, Exception exception)
        {
            Path = path;
            Exception = exception;
        }

        public string Path { get; set; }

        public Exception Exception { get; set; }
    }
}
