namespace Html.Engine.Domain.Styling
{
    /// <summary>
    /// One style declaration, such as "color: red".
    /// </summary>
    public sealed class Style
    {
        private string code;

        private string value;

        public Style(string code, string value)
        {
            this.code = code;
            this.value = value;
        }

        public string Code { get { return code; } }

        public string Value { get { return value; } }
    }
}
