using System.Collections.Generic;
using System.Xml.Serialization;

namespace BraviDor.Data
{
    /// <summary>
    /// The measurements of one computer, as its agent writes them:
    /// <c>&lt;Metrics&gt;&lt;Metric&gt;&lt;Name/&gt;&lt;Value/&gt;&lt;/Metric&gt;...&lt;/Metrics&gt;</c>.
    /// </summary>
    [XmlRoot("Metrics")]
    public class ComputerMetrics : List<ComputerMetric>
    {
    }
}
