/*
 * Maps frame elements to Frame objects whose Source wraps the src attribute in a Link made by its
 * constructor, rather than by Link.Parse as in the form and control maps.
 */
using System;
using Html.Engine.Domain.Frames;

namespace Html.Engine.Serialization.Maps
{
    internal sealed class FrameElementMap : ElementMap
    {
        private const String SourceKey = "src";
        public override String[] GetNames()
        {
            return new[] { "frame" };
        }

        protected override Domain.Element OnCreate(IDeserializationContext context)
        {
            var source = context.GetAttribute(FrameElementMap.SourceKey);
            var reference = new Domain.Core.Link(source);
            return new Frame { Source = reference};
        }

        public override void Process(Domain.Element element, IDeserializationContext context)
        {
        }
    }
}
