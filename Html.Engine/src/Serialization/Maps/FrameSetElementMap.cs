/*
 * Maps frameset elements to empty FrameSet objects. No attributes are read, and Process adds
 * nothing.
 */
using System;
using Html.Engine.Domain.Frames;

namespace Html.Engine.Serialization.Maps
{
    internal sealed class FrameSetElementMap : ElementMap
    {
        public override String[] GetNames()
        {
            return new[] { "frameset" };
        }

        protected override Domain.Element OnCreate(IDeserializationContext context)
        {
            return new FrameSet();
        }

        public override void Process(Domain.Element element, IDeserializationContext context)
        {
        }
    }
}
