/*
 * Data contract sent to Queue, carrying a Guid identifier and an array of link strings.
 */
namespace Draridex.GBDownloader.Engine.Channels.P2P.Core {
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public sealed class Specification {
        [DataMember()]
        public System.Guid Id {get; set;}

        [DataMember()]
        public string[] Links {get; set;}
    }
}
