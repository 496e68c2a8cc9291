/*
 * A script element that carries its language name and script text as strings.
 */
namespace Html.Engine.Domain.Scripting
{
    public sealed class ScriptElement : Element
    {
        public override ElementType Type { get { return ElementType.Script; } }

        public string Language { get; set; }

        public string Content { get; set; }
    }
}
