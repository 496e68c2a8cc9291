/*
 * Maps div, h1, h2, h3, span, b, font and p elements to Container objects whose Title is copied
 * from the title attribute; Process adds nothing after creation.
 */
using System;
using Html.Engine.Domain.Core;

namespace Html.Engine.Serialization.Maps
{
    internal sealed class ContainerElementMap : ElementMap
    {
        private const String TitleKey = "title";
        
        public override String[] GetNames()
        {
            return new[] { "div", "h1", "h2", "h3", "span", "b", "font", "p" };
        }

        protected override Domain.Element OnCreate(IDeserializationContext context)
        {
            var containerType = ContainerType.Section;
            var title = context.GetAttribute(ContainerElementMap.TitleKey);
            // Both cases assign the value already set, so every listed tag becomes a Section
            // container.
            switch (context.GetElementName())
            {
                case "div":
                    containerType = ContainerType.Section;
                    break;
                case "h1":
                    containerType = ContainerType.Section;
                    break;
            }

            return new Container(containerType) { Title = title };
        }

        public override void Process(Domain.Element element, IDeserializationContext context)
        {
        }
    }
}
