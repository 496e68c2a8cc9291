/*
 * WCF service contract in which Queue turns a Specification into an Agreement and Collect turns a
 * Payment into a Good, all within one required session.
 */
namespace Draridex.GBDownloader.Engine.Channels.P2P.Core {
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IGoogleBookDownloaderService {
        [OperationContract]
        void Ping();

        [OperationContract]
        Agreement Queue(Specification specification);

        [OperationContract]
        Good Collect(Payment payment);
    }
}
