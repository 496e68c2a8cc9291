/*
 * A rule is a list of styles. GetStyle returns the first style whose code equals the pointcut's
 * code, or the default value when none matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace Html.Engine.Domain.Styling
{
    public sealed class Rule
    {

        private IList<Style> styles;


        public Rule(IList<Style> styles)
        {
            this.styles = styles;
        }

        public Style GetStyle(StylePointcut pointcut)
        {
            var styles = this.styles.Where(style => style.Code == pointcut.Code);

            return styles.FirstOrDefault();
        }
    }
}
