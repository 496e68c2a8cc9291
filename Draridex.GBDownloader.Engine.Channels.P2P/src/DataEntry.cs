/*
 * Pairs one link string with raw bytes; Good and Payment both carry arrays of these.
 */
namespace Draridex.GBDownloader.Engine.Channels.P2P.Core {
    using System.Runtime.Serialization;

    [DataContract()]
    public sealed class DataEntry {
        [DataMember()]
        public string Link {get; set;}

        [DataMember()]
        public byte[] Data {get; set;}
    }
}
