/*
 * Carries a flag and a string across the service boundary as a WCF data contract; a new instance
 * starts as true and "Hello ".
 */
using System.Web;
using System.Runtime.Serialization;

namespace PSQLWCFService
{
    [DataContract]
    public class CompositeType
    {
        private bool boolValue = true;
        private string stringValue = "Hello ";

        [DataMember]
        public bool BoolValue
        {
            get { return boolValue; }
            set { boolValue = value; }
        }

        [DataMember]
        public string StringValue
        {
            get { return stringValue; }
            set { stringValue = value; }
        }
    }
}
