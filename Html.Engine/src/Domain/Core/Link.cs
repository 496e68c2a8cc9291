namespace Html.Engine.Domain.Core
{
    /// <summary>
    /// A location as written in the markup, absolute or relative.
    /// </summary>
    public sealed class Link
    {
        private string location;

        public Link(string location)
        {
            this.location = location;
        }

        public string Location { get { return location; } }

        /// <summary>
        /// Null or blank text gives no link.
        /// </summary>
        public static Link Parse(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
                return null;

            return new Link(text.Trim());
        }
    }
}
