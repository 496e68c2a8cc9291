namespace Html.Engine.Domain.Styling
{
    /// <summary>
    /// The name of a style property that an element can be asked for.
    /// </summary>
    public sealed class StylePointcut
    {
        private string code;

        public StylePointcut(string code)
        {
            this.code = code;
        }

        public string Code { get { return code; } }
    }
}
