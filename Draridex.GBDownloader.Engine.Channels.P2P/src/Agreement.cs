/*
 * Data contract returned by Queue, pairing a Guid identifier with an array of link strings.
 */
namespace Draridex.GBDownloader.Engine.Channels.P2P.Core {
    using System;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public sealed class Agreement {
        [DataMember()]
        public Guid Id {get; set;}

        [DataMember()]
        public string[] Links {get; set;}
    }
}
