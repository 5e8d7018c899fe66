/*
 * Declares a WCF service contract with two operations: one takes an int and returns a string, the
 * other takes and returns a CompositeType.
 */
using System.ServiceModel;

namespace ZALLADOR
{
    [ServiceContract]
    public interface IService1
    {
        [OperationContract]
        string GetData(int value);

        [OperationContract]
        CompositeType GetDataUsingDataContract(CompositeType composite);
    }
}
