/*
 * Turns an HTML string into an XDocument whose root "result" holds "element", "attribute",
 * "literal" and "control" nodes, and recovers from malformed markup instead of failing. Every
 * scanning helper takes the text plus an inclusive start and end index and returns the next
 * position, or -1 on failure. Each helper passes a -1 start straight through, so a chain of skips
 * fails as a whole. ParseElement reads one node and recurses through ParseElements for children,
 * while the path stack holds the lowercased names of the open tags. Optimalizators added
 * beforehand decide which tags are childless, which children a tag may hold and whether a missing
 * closing tag is tolerated.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Html.Engine.Serialization
{
    public sealed class HtmlToXmlConverter : IHtmlToXmlConverter
    {
        /// <summary>
        /// Consulted through GetHint for every named tag with content. With an empty list no tag is
        /// childless and every child is accepted. An element without its closing tag is then
        /// dropped and its content reparsed as siblings.
        /// </summary>
        private List<IOptimalizator> optimalizators;
        /// <summary>
        /// Tag names whose body is copied verbatim up to the matching closing tag rather than
        /// parsed. Only the keys are looked up, and the lookup is case-sensitive; that matches
        /// because tag names arrive here already lowercased by ParseName.
        /// </summary>
        private IDictionary<string, object> externalParsers;

        public HtmlToXmlConverter()
        {
            this.optimalizators = new List<IOptimalizator>();
            this.externalParsers = new Dictionary<string, object>();

            this.externalParsers.Add("script", null);
        }

        public void AddOptimalizator(IOptimalizator optimalizator)
        {
            this.optimalizators.Add(optimalizator);
        }

        /// <summary>
        /// Lowercased names of the elements being parsed, innermost on top. path.Reverse() yields
        /// them outermost first, which is the owners order given to optimalizators. ParseElements
        /// also checks it to tell a stray closing tag from one that belongs to an open ancestor.
        /// </summary>
        private Stack<String> path = new Stack<String>();

        public XDocument Convert(String html)
        {
            // For an empty string end is -1 and every skip fails, so Parse returns null and the
            // document is just an empty result element.
            var result = new XElement(XName.Get("result"), this.Parse(html, 0, html.Length - 1));
            return new XDocument(result);
        }

        private XElement[] Parse(String data, int start, int end)
        {
            // A leading declaration such as a doctype (any "<!" that does not open a comment) is
            // dropped, with whitespace skipped on both sides.
            start = this.SkipWhiteSpaces(data, start, end);
            start = this.SkipDocType(data, start, end);
            start = this.SkipWhiteSpaces(data, start, end);

            if (start == -1 || start > end)
            {
                return null;
            }

            var first = data[start];
            if (first == '<')
            {
                XElement[] elements;
                this.ParseElements(data, start, end, out elements, x => true);
                return elements;
            }

            // Text before the first tag is not parsed, so input that does not start with '<' after
            // the declaration gives an empty result.
            return null;
        }

        /// <summary>
        /// Reads sibling nodes until a closing tag, the end of input or a child the validator
        /// rejects. It returns the position just before whatever stopped it, so the caller can
        /// match its own closing tag there. elements is refreshed on every pass and holds all
        /// siblings read so far, whichever return is taken.
        /// </summary>
        private int ParseElements(String data, int start, int end, out XElement[] elements, Func<String, bool> validator)
        {
            var result = new List<XElement>();
            while (true)
            {
                XElement element;
                var s = this.ParseElement(data, start, end, out element);
                elements = result.ToArray();
                if (s == -1)
                {
                    String closing;
                    // A closing tag whose name matches no open element is stray, so it is skipped
                    // and reading goes on. E.g. in "<div>a</span>b</div>" the "</span>" is dropped
                    // and "b" stays a child of div.
                    var x = this.ParseClosing(data, start, end, out closing);
                    if (!String.IsNullOrEmpty(closing) && !this.path.Contains(closing.ToLower()))
                    {
                        start = x;
                        continue;
                    }
                }

                // A refused child is not consumed. Returning start ends this sibling list, so the
                // tag is read again one level up, which closes the current element implicitly.
                if (element != null && element.Name == "element" && !validator(element.Attribute("name").Value))
                {
                    return start;
                }

                if (s == -1 || element == null)
                {
                    return start;
                }

                start = s;
                result.Add(element);
            }
        }

        /// <summary>
        /// Reads one node at start and returns the position after it, or -1. A closing tag returns
        /// -1 so ParseElements can stop; comments, "&lt;?" blocks and text go to their own parsers.
        /// Anything else is a tag, whose children are parsed recursively unless an optimalizator
        /// marks it Leaf.
        /// </summary>
        private int ParseElement(String data, int start, int end, out XElement element)
        {
            element = null;

            start = this.SkipWhiteSpaces(data, start, end);

            // "> 0" works as a match test because Skip returns start plus the pattern length,
            // which is positive on any match.
            if (this.Skip(data, start, end, "</") > 0)
            {
                return -1;
            }

            if (this.Skip(data, start, end, "<!--") > 0)
            {
                return this.ParseComment(data, start, end, out element);
            }

            if (this.Skip(data, start, end, "<?") > 0)
            {
                return this.ParseControl(data, start, end, out element);
            }

            if (this.Skip(data, start, end, "<") == -1)
            {
                return this.ParseLiteral(data, start, end, out element);
            }

            start = this.Skip(data, start, end, "<");
            start = this.SkipWhiteSpaces(data, start, end);
            String innerName;
            String innerSpace;
            // SkipName lowercases the name and splits a prefix before ':' into innerSpace. A '<'
            // followed by a character that cannot start a name leaves innerName null.
            start = this.SkipName(data, start, end, out innerName, out innerSpace);
            XElement[] attributes;
            start = this.ParseAttributes(data, start, end, out attributes);
            XElement[] containersOrLiterals = new XElement[0];

            // HasContent means the tag ends with a bare '>' rather than "/>". A '<' without a name
            // is kept as a literal below.
            if (!String.IsNullOrEmpty(innerName) && this.HasContent(data, start, end))
            {
                start = this.SkipWhiteSpaces(data, start, end);
                start = this.Skip(data, start, end, ">");

                // A Leaf hint for this tag under its current ancestors makes it childless. Nothing
                // is pushed, start stays just past '>', and what follows is read as its siblings.
                var opts = this.Filter(this.path.Reverse().ToArray(), innerName, this.optimalizators, OptimalizatorHint.Leaf);
                if (!opts.Any())
                {
                    var originalStartPosition = start;

                    // Pushed before the children are read, so optimalizators and the stray-closing
                    // check see this element as the innermost owner. The finally block pops it
                    // even if parsing throws.
                    this.path.Push(innerName.ToLower());

                    try
                    {
                        opts = new IOptimalizator[] { };
                        if (this.path.Count > 0)
                        {
                            // Entire hints are gathered with this element included in owners and
                            // its own name as name. Those optimalizators then veto children
                            // through CannotBeParentFor in the validator below; with none found,
                            // every child is accepted.
                            opts = this.Filter(this.path.Reverse().ToArray(), this.path.ElementAt(0), this.optimalizators, OptimalizatorHint.Entire);
                        }

                        var canParse = this.HasExternalParser(innerName);
                        if (canParse)
                        {
                            start = this.UseExternalParser(innerName, data, start, end, out containersOrLiterals);
                        }
                        else
                        {
                            start = this.ParseElements(data, start, end, out containersOrLiterals, x => !opts.Any(e => e.CannotBeParentFor(x)));
                        }

                        // If the children cannot be read, the tag keeps none and parsing resumes
                        // right after its '>', so the caller rereads the content as siblings.
                        if (start == -1)
                        {
                            start = originalStartPosition;
                            containersOrLiterals = new XElement[0];
                        }
                        else
                        {

                        var beforeClosingStartPosition = start;

                        start = this.SkipWhiteSpaces(data, start, end);
                        // The closing tag must follow directly as "</name>", matched
                        // case-insensitively, with no whitespace allowed inside it.
                        start = this.Skip(data, start, end, "</");
                        start = this.Skip(data, start, end, innerName);
                        start = this.Skip(data, start, end, ">");
                        if (start == -1)
                        {
                            // Without a matching closing tag, the element keeps its children only
                            // if some optimalizator gives an Entire hint for it under its
                            // ancestors (path minus itself, outermost first). In that case start
                            // stays where the closing tag was expected. Otherwise the children are
                            // discarded and start returns to just after the opening tag, so they
                            // are reparsed as siblings.
                            if (this.CanBeBigContainer(this.path.Skip(1).Reverse().ToArray(), innerName))
                            {
                                start = beforeClosingStartPosition;
                            }
                            else
                            {
                                start = originalStartPosition;
                                containersOrLiterals = new XElement[] { };
                            }
                        }
                        }
                    }
                    finally
                    {
                        this.path.Pop();
                    }
                }
            }
            else
            {
                start = this.SkipWhiteSpaces(data, start, end);

                if (!String.IsNullOrEmpty(innerName))
                {
                    // A named tag not followed by '>' must end with "/>", with whitespace allowed
                    // before it. Otherwise start becomes -1 and the caller ends its sibling list
                    // at this tag.
                    start = this.Skip(data, start, end, "/>");
                }
                else
                {
                    String content;
                    // The text from the current position up to the next '>' is rewrapped in '<'
                    // and '>' and stored as CDATA.
                    start = this.SkipUntilStrict(data, start, end, ">", out content);
                    element = new XElement("literal");
                    element.Add(new XCData("<" + content + ">"));
                }
            }

            // A named tag becomes an element node holding its attribute nodes and then its
            // children, plus a namespace attribute when the name had a prefix. It is built even
            // when start is -1, but the caller then does not add it.
            if (!String.IsNullOrEmpty(innerName))
            {
                element = new XElement("element");
                element.Add(new XAttribute("name", innerName));
                element.Add(attributes);
                element.Add(containersOrLiterals);
                if (!String.IsNullOrEmpty(innerSpace))
                {
                    element.Add(new XAttribute("namespace", innerSpace));
                }
            }

            return start;
        }

        /// <summary>
        /// Keeps the whole comment, delimiters included, as a literal; an unterminated comment
        /// returns -1.
        /// </summary>
        private int ParseComment(String data, int start, int end, out XElement comment)

        {
            comment = null;

            start = this.Skip(data, start, end, "<!--");
            String content;
            start = this.SkipUntilStrict(data, start, end, "-->", out content);
            if (start == -1)
            {
                return -1;
            }

            content = "<!--" + content + "-->";

            comment = new XElement("literal");
            // Multi-line text goes into CDATA and single-line text into a plain text node;
            // ParseLiteral uses the same rule.
            if (content.Contains('\r') || content.Contains('\n'))
            {                
                comment.Add(new XCData(content));
            }
            else
            {
                comment.Add(content);
            }

            return start;
        }

        /// <summary>
        /// Reads "&lt;?" through "?&gt;" into a control element holding the trimmed inner text as
        /// CDATA, or returns -1 if "?&gt;" is missing.
        /// </summary>
        private int ParseControl(String data, int start, int end, out XElement control)
        {

            control = null;

            start = this.Skip(data, start, end, "<?");
            String content;
            start = this.SkipUntilStrict(data, start, end, "?>", out content);
            if (start == -1)
            {
                return -1;
            }

            control = new XElement("control");
            control.Add(new XCData(content.Trim()));

            return start;
        }

        private int ParseLiteral(String data, int start, int end, out XElement literal)
        {
            literal = null;
            String literalData;
            // Stops on, not past, the next '<'. Text with no '<' after it returns -1, so
            // ParseElements ends there without it.
            start = this.SkipUntilAny(data, start, end, "<", out literalData);
            if (start == -1)
            {
                return -1;
            }

            literalData = literalData.Trim();            

            literal = new XElement("literal");           
            
            if (literalData.Contains('\r') || literalData.Contains('\n'))
            {
                literal.Add(new XCData(literalData));
            }
            else
            {
                literal.Add(literalData);
            }
            
            return start;
        }

        /// <summary>
        /// On a failed attribute, SkipSpoiled jumps to the next '/', '&gt;', letter, digit, '-' or
        /// '_'. A jump that lands where it started (the tag's own '/' or '&gt;') ends the loop
        /// normally, and a failure right after a jump also ends it. E.g. in &lt;a "x" href=y&gt;
        /// the stray quote is skipped, x is read as a valueless attribute, and href is read
        /// normally.
        /// </summary>
        private int ParseAttributes(String data, int start, int end, out XElement[] attributes)
        {
            var result = new List<XElement>();
            var spoiled = false;
            while (true)
            {
                XElement attribute;
                var s = this.ParseAttribute(data, start, end, out attribute);
                attributes = result.ToArray();

                if (spoiled)
                {
                    if (s == -1 || attribute == null)
                    {
                        return start;
                    }
                }

                if (s == -1 || attribute == null)
                {
                    s = this.SkipSpoiled(data, start, end);
                    if (s == -1 || start == s)
                    {
                        return start;
                    }

                    spoiled = true;
                    start = s;
                }
                else
                {
                    spoiled = false;
                    start = s;
                    result.Add(attribute);
                }
            }
        }

        /// <summary>
        /// Scans from start inclusive and returns the first index where attribute parsing can
        /// resume, or -1 if none remains up to end.
        /// </summary>
        private int SkipSpoiled(String data, int start, int end)
        {
            if (start == -1)
            {
                return -1;
            }

            for (var i = start; i <= end; i++)
            {
                var c = data[i];
                if (c == '/')
                {
                    return i;
                }

                if (c == '>')
                {
                    return i;
                }

                if (Char.IsLetter(c) || Char.IsDigit(c) || c == '-' || c == '_')
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Reads name[=value] and returns the position after it and any trailing whitespace. A
        /// quoted value runs to the same quote character, and an unquoted one runs to whitespace,
        /// '&gt;' or "/&gt;". Without '=' the value is empty. A missing name leaves attribute null
        /// while still returning a position.
        /// </summary>
        private int ParseAttribute(String data, int start, int end, out XElement attribute)
        {
            String localName;
            String localSpace;

            var value = String.Empty;

            attribute = null;
            start = this.SkipWhiteSpaces(data, start, end);
            start = this.SkipName(data, start, end, out localName, out localSpace);
            
            start = this.SkipWhiteSpaces(data, start, end);
            if (this.Skip(data, start, end, "=") > -1)
            {
                start = this.Skip(data, start, end, "=");
                String quotation;
                start = this.SkipQuotation(data, start, end, out quotation);
                // A null quotation switches SkipUntilAny to its unquoted mode. In quoted mode it
                // stops on the closing quote, which the next Skip consumes; an unterminated quote
                // yields -1.
                start = this.SkipUntilAny(data, start, end, quotation, out value);
                if (!String.IsNullOrEmpty(quotation))
                {
                    start = this.Skip(data, start, end, quotation);
                }

                start = this.SkipWhiteSpaces(data, start, end);
            }

            if (start == -1)
            {
                return -1;
            }

            if (!String.IsNullOrEmpty(localName))
            {
                attribute = new XElement(XName.Get("attribute"));
                attribute.Add(new XAttribute(XName.Get("name"), localName));
                attribute.Add(new XAttribute(XName.Get("value"), value));
                if (!String.IsNullOrEmpty(localSpace))
                {
                    attribute.Add(new XAttribute("namespace", localSpace));
                }
            }

            return start;
        }

        /// <summary>
        /// Returns the first non-whitespace index at or after start, or -1 when only whitespace
        /// remains up to end.
        /// </summary>
        private int SkipWhiteSpaces(String data, int start, int end)
        {
            if (start == -1)
            {
                return -1;
            }

            for (var i = start; i <= end; i++)
            {
                if (!Char.IsWhiteSpace(data[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Leaves comments for ParseComment and returns start unchanged when no "&lt;!" is there.
        /// Otherwise it returns the index past the next '&gt;', or -1 if there is none.
        /// </summary>
        private int SkipDocType(String data, int start, int end)
        {
            if (this.Skip(data, start, end, "<!--") > 0)
            {
                return start;
            }

            if (this.Skip(data, start, end, "<!") == -1)
            {
                return start;
            }

            start = this.Skip(data, start, end, "<!");
            String docType;
            start = this
                .SkipUntilStrict(data, start, end, ">", out docType);
            return start;
        }

        /// <summary>
        /// Takes the longest run of letters, digits, '-', ':' and '_' and returns the index just
        /// after it. An empty run yields a null name, and a run that reaches end still sets name
        /// but returns -1.
        /// </summary>
        private int SkipName(String data, int start, int end, out String name, out String space)
        {
            if (start == -1)
            {
                name = null;
                space = null;
                return -1;
            }

            for (var i = start; i <= end; i++)
            {
                if (!Char.IsLetterOrDigit(data[i]) && data[i] != '-' && data[i] != ':' && data[i] != '_')
                {
                    this.ParseName(data.Substring(start, i - start), out name, out space);
                    return i;
                }
            }

            this.ParseName(data.Substring(start, (end - start) + 1).ToLower(), out name, out space);
            return -1;
        }

        /// <summary>
        /// "svg:rect" gives space "svg" and name "rect", and "rect" gives only a name. "" or ":"
        /// give nulls, and pieces after a second ':' are ignored.
        /// </summary>
        private void ParseName(String data, out String name, out String space)
        {
            var localResult = data.ToLower();
            var parts = localResult.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                name = null;
                space = null;
                return;
            }

            if (parts.Length == 1)
            {
                name = parts[0];
                space = null;
                return;
            }

            name = parts[1];
            space = parts[0];
        }

        /// <summary>
        /// Consumes an opening single or double quote and reports it; for an unquoted value it
        /// returns start unchanged with a null quotation.
        /// </summary>
        private int SkipQuotation(String data, int start, int end, out String quotation)
        {
            if (start > end || start == -1)

            {
                quotation = null;
                return -1;
            }

            if (data[start] != '"' && data[start] != '\'')
            {
                quotation = null;
                return start;
            }

            quotation = data[start].ToString();
            return start + 1;
        }

        /// <summary>
        /// Returns the raw text between "&lt;/" and '&gt;' with any whitespace kept, or -1 and null
        /// when no closing tag is at start.
        /// </summary>
        private int ParseClosing(String data, int start, int end, out String result)
        {
            if (start == -1)
            {
                result = null;
                return -1;
            }

            start = this.SkipWhiteSpaces(data, start, end);
            start = this.Skip(data, start, end, "</");
            start = this.SkipUntilStrict(data, start, end, ">", out result);
            return start;
        }

        /// <summary>
        /// Returns the index of the first character found in boundary, not past it, with the text
        /// before it. A null boundary stops instead at whitespace, '&gt;' or "/&gt;". When no stop
        /// is found the value is empty and the result is -1.
        /// </summary>
        private int SkipUntilAny(String data, int start, int end, String boundary, out String value)
        {
            if (start == -1)
            {
                value = null;
                return -1;
            }

            for (var i = start; i <= end; i++)
            {
                if (boundary != null && boundary.Contains(data[i]))
                {
                    value = data.Substring(start, i - start);
                    return i;
                }

                if (boundary == null)
                {
                    if (Char.IsWhiteSpace(data[i]) || this.EndsWith(data, i, end, "/>") || this.EndsWith(data, i, end, ">"))
                    {
                        value = data.Substring(start, i - start);
                        return i;
                    }
                }
            }

            value = String.Empty;
            return -1;
        }

        /// <summary>
        /// Tests whether pattern starts at position, ignoring any whitespace between its
        /// characters, so "/ &gt;" matches "/&gt;". The final character, at end, is checked too.
        /// </summary>
        private Boolean EndsWith(String data, int position, int end, String pattern)
        {
            while (position <= end)
            {
                if (pattern.Length == 0)
                {
                    return true;
                }

                if (Char.IsWhiteSpace(data[position]))
                {
                    position++;
                    continue;
                }
                else if (pattern[0] == data[position])
                {
                    position++;
                    pattern = pattern.Substring(1);
                    continue;
                }

                return false;
            }

            return pattern.Length == 0;
        }

        /// <summary>
        /// Matches boundary case-insensitively and returns the index just past it, with the text
        /// before it in value. Near end the window shrinks, so Substring stays in range and a
        /// partial match never counts.
        /// </summary>
        private int SkipUntilStrict(String data, int start, int end, String boundary, out String value)
        {
            if (start == -1)
            {
                value = null;
                return -1;
            }

            for (var i = start; i <= end; i++)
            {
                var bLength = boundary.Length;
                var bWin = Math.Min(bLength, end - i + 1);
                var win = data.Substring(i, bWin);
                if (String.Equals(win, boundary, StringComparison.InvariantCultureIgnoreCase))
                {
                    value = data.Substring(start, i - start);
                    return i + bLength;
                }
            }

            value = String.Empty;
            return -1;
        }

        /// <summary>
        /// Matches toSkip case-insensitively at start and returns the position after it, or -1. The
        /// window is clipped at end, so a match cannot run past it.
        /// </summary>
        private int Skip(String data, int start, int end, String toSkip)
        {
            if (start == -1)
            {
                return -1;
            }

            var length = Math.Min(toSkip.Length, (end - start) + 1);
            var win = data.Substring(start, length);
            if (String.Equals(win, toSkip, StringComparison.InvariantCultureIgnoreCase))
            {
                return start + toSkip.Length;
            }

            return -1;
        }

        private Boolean HasExternalParser(String name)
        {
            return this.externalParsers.ContainsKey(name);
        }

        /// <summary>
        /// Takes everything up to "&lt;/name&gt;" as one trimmed CDATA literal. If the closing tag
        /// is missing, -1 is returned and the caller discards the literal.
        /// </summary>
        private int UseExternalParser(String name, String data, int start, int end, out XElement[] result)
        {
            String content;
            start = this.SkipUntilStrict(data, start, end, "</" + name + ">", out content);
            result = new[] { new XElement("literal") };
            result[0].Add(new XCData(content.Trim()));            
            if (start >= 0)
            {
                // Stepping back 9 characters puts start at the beginning of "</script>", which is
                // nine characters long, so ParseElement matches that closing tag itself.
                start -= 9;
            }

            return start;
        }

        /// <summary>
        /// Returns true only when the next non-whitespace character is '&gt;'. A '/' first, or
        /// anything else, means the tag has no content section.
        /// </summary>
        private Boolean HasContent(String data, int start, int end)
        {
            start = this.SkipWhiteSpaces(data, start, end);
            if (this.Skip(data, start, end, "/") > 0)
            {
                return false;
            }

            start = this.SkipWhiteSpaces(data, start, end);
            start = this.Skip(data, start, end, ">");

            return start > 0;
        }

        /// <summary>
        /// Keeps, in their original order, the optimalizators whose GetHint for name under owners
        /// contains every bit of hint.
        /// </summary>
        private IOptimalizator[] Filter(String[] owners, String name, IEnumerable<IOptimalizator> optimalizators, OptimalizatorHint hint)
        {
            var select = optimalizators
                 .Select(optimalizator => new { optimalizator, hint = optimalizator.GetHint(owners, name) })
                 .Where(e => (e.hint & hint) == hint)
                 .Select(e => e.optimalizator);

            var result = select.ToArray();
            return result;
        }

        /// <summary>
        /// Returns true when any optimalizator reports the Entire bit for name under owners; an
        /// empty list gives false.
        /// </summary>
        private Boolean CanBeBigContainer(String[] owners, String name)
        {
            var hints = this.optimalizators.Select(optimalizator => optimalizator.GetHint(owners, name));
            foreach (var hint in hints)
            {
                if ((hint & OptimalizatorHint.Entire) == OptimalizatorHint.Entire)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
