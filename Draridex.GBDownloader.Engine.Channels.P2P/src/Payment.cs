/*
 * Data contract sent to Collect, carrying a Guid identifier and an array of link-and-bytes
 * entries.
 */
namespace Draridex.GBDownloader.Engine.Channels.P2P.Core {
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public sealed class Payment {
        [DataMember()]
        public System.Guid Id {get; set;}

        [DataMember()]
        public DataEntry[] Entries {get; set;}
    }
}
