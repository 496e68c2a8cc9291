/*
 * Maps form elements to Form objects. Each Form carries the name attribute, the action attribute
 * parsed into a Link, and a SubmitMethod resolved from the method attribute.
 */
using System;
using System.Collections.Generic;
using Html.Engine.Domain.Forms;
using Html.Engine.Domain.Core;

namespace Html.Engine.Serialization.Maps
{
    internal sealed class FormElementMap : ElementMap
    {
        private const String ActionKey = "action";
        private const String MethodKey = "method";
        private const String NameKey = "name";
        /// <summary>
        /// Maps lowercase method names to submit methods, with the empty string mapped to Post. It
        /// is filled once by the static constructor and only read afterwards.
        /// </summary>
        private static IDictionary<string, SubmitMethod> SubmitMethodMap;

        static FormElementMap()
        {
            FormElementMap.SubmitMethodMap = new Dictionary<String, SubmitMethod>();
            FormElementMap.SubmitMethodMap.Add("", SubmitMethod.Post);
            FormElementMap.SubmitMethodMap.Add("get", SubmitMethod.Get);
            FormElementMap.SubmitMethodMap.Add("post", SubmitMethod.Post);
        }

        public override String[] GetNames()
        {
            return new[] { "form" };
        }

        protected override Domain.Element OnCreate(IDeserializationContext context)
        {
            var name = context.GetAttribute(FormElementMap.NameKey);
            var actionLink = context.GetAttribute(FormElementMap.ActionKey);
            var methodAttr = context.GetAttribute(FormElementMap.MethodKey);
            // The raw method attribute is resolved by ParseFlags against SubmitMethodMap, whose
            // keys are "", "get" and "post".
            var method = ParseFlags(FormElementMap.SubmitMethodMap, methodAttr);

            return new Form { Name = name, Method = method, Action = Link.Parse(actionLink) };
        }

        public override void Process(Domain.Element element, IDeserializationContext context)
        {
        }
    }
}
