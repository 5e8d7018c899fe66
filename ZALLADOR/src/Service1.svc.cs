/*
 * Implements IService1 with two operations: GetData formats an integer into a string, and
 * GetDataUsingDataContract returns the given CompositeType, appending "Suffix" to its text when
 * its flag is set.
 */
using System;
using System.Runtime.Serialization;

namespace ZALLADOR
{
    public class Service1 : IService1
    {
        public string GetData(int value)
        {
            return string.Format("You entered: {0}", value);
        }

        public CompositeType GetDataUsingDataContract(CompositeType composite)
        {
            if (composite == null)
            {
                throw new ArgumentNullException("composite");
            }
            // With the default values, BoolValue true and StringValue "Hello ", the result is
            // "Hello Suffix"; with BoolValue false the object is returned unchanged.
            if (composite.BoolValue)
            {
                composite.StringValue += "Suffix";
            }
            return composite;
        }
    }

    /// <summary>
    /// Only the two DataMember properties are serialized.
    /// </summary>
    [DataContract]
    public class CompositeType
    {
        bool boolValue = true;
        string stringValue = "Hello ";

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
