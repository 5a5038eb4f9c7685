using System.Collections.Generic;
using System.Xml.Serialization;

namespace PIDSet
{
    /// <summary>
    /// Serialized with XmlSerializer; the root element name follows the class name.
    /// </summary>
    [XmlRootAttribute]
    public class PIDSet
    {
        private List<PID> multiPIDs;

        /// <summary>
        /// initializes the list of PID entries
        /// </summary>
        public PIDSet()
        {
            PIDs = new List<PID>();
        }

        /// <summary>
        /// overrides the global paramters and gets parameters for chambers, which need a unique setting
        /// </summary>
        [XmlElement(ElementName = "PID", IsNullable = false)]
        public List<PID> PIDs
        {
            get { return multiPIDs; }
            set { multiPIDs = value; }
        }
    }
}
