using System.Xml.Serialization;

namespace BraviDor.Data
{
    /// <summary>
    /// One measurement an agent reported for its computer.
    /// </summary>
    [XmlType("Metric")]
    public class ComputerMetric
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
