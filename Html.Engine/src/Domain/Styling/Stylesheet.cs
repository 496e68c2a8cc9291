/*
 * Base class for stylesheets that supply an array of rules. GetRule and Merge both return the
 * first rule, or null when the array is empty.
 */
using System.Linq;

namespace Html.Engine.Domain.Styling
{
    public abstract class Stylesheet
    {
        public abstract Rule[] GetRules();

        public Rule GetRule(IStylable target)
        {
            var rules = GetRules().Select(rule => rule);

            return rules.FirstOrDefault();
        }

        public static Rule Merge(Rule[] rules)
        {
            return rules.FirstOrDefault();
        }
    }
}
