using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Html.Engine.Domain.Core;
using Html.Engine.Domain.Forms;
using Html.Engine.Domain.Frames;
using Html.Engine.Domain.Meta;
using Html.Engine.Domain.Scripting;
using Html.Engine.Domain.Styling;

namespace Html.Engine.Domain
{
    /// <summary>
    /// Represents sample HTML page.
    /// </summary>
    public sealed class Page : Element, IExternalStylesheetRetriever
    {
        #region Fields

        private          List<Metadata>   metadata   = new List<Metadata>();
        private          List<Reference>  references = new List<Reference>();
        private          List<Stylesheet> stylesheets = new List<Stylesheet>();

        [field:NonSerialized]
        private event EventHandler<ExternalStylesheetRequestEventArgs> externalStylesheetRequest;
        [field:NonSerialized]
        private event CancelEventHandler                               titleChanging;
        [field:NonSerialized]
        private event EventHandler                                     titleChanged;
        private      string                                            title;

        #endregion

        #region Event handlers

        /// <summary>
        /// Occurs when stylesheet of the document is not accessible locally and needs to be requested using web resources.
        /// </summary>
        public event EventHandler<ExternalStylesheetRequestEventArgs> ExternalStylesheetRequest
        {
            add { externalStylesheetRequest += value; }
            remove { externalStylesheetRequest -= value;}
        }
        /// <summary>
        /// Returns null when no handler is attached, so the page then has no content for an
        /// external stylesheet.
        /// </summary>
        private Stylesheet OnExternalStylesheetRequest(Link location)
        {
            if (externalStylesheetRequest == null)
                return null;

            // Handlers fill the result through the args; with several handlers attached, whatever
            // the args hold after the last one runs is returned.
            var args = new ExternalStylesheetRequestEventArgs(location);
            externalStylesheetRequest(this, args);
            return args.GetResult();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets an URI to the image resource that will be used as page background.
        /// </summary>
        public Link Background { get; set; }

        /// <summary>
        /// Gets an threeletter SO code of the language of the page contents.
        /// </summary>
        public string Language { get; internal set; }

        /// <summary>
        /// Gets or sets the title of the document and its toolbox.
        /// </summary>
        public string Title
        {
            // TitleChanging may cancel the change; TitleChanged follows a change that was made.
            get { return title; }
            set
            {
                var args = new CancelEventArgs();
                if (titleChanging != null)
                    titleChanging(this, args);
                if (args.Cancel)
                    return;
                title = value;
                if (titleChanged != null)
                    titleChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Occurs before changing the title of the page.
        /// </summary>
        public event CancelEventHandler TitleChanging
        {
            add { titleChanging += value; }
            remove { titleChanging -= value; }
        }
        /// <summary>
        /// Occurs after changing the title of the page.
        /// </summary>
        public event EventHandler TitleChanged
        {
            add { titleChanged += value; }
            remove { titleChanged -= value; }
        }

        /// <summary>
        /// Gets the page element type.
        /// </summary>
        public override ElementType Type
        {
            get { return ElementType.Page; }
        }

        #endregion

        #region Functionality

        /// <summary>
        /// Entries keep insertion order and duplicates are kept, so GetMetadata returns them in
        /// parse order.
        /// </summary>
        internal void AddMetadata(MetadataType type, string name, string content, string scheme)
        {
            metadata.Add(new Metadata
            {
                Type = type,
                Name = name,
                Content = content,
                Scheme = scheme
            });
        }

        /// <summary>
        /// Every reference is recorded, and a stylesheet relationship also adds a stylesheet bound
        /// to this page, so external styles can be requested through IExternalStylesheetRetriever.
        /// </summary>
        internal void AddReference(ReferenceRelationship relationship, string mimetype, Link link, string title)
        {
            var reference = new Reference
            {
                Relationship = relationship,
                Mimetype = mimetype,
                Link = link,
                Title = title
            };
            references.Add(reference);

            if (relationship == ReferenceRelationship.Stylesheet)
            {
                AddStylesheet(new ReferenceStylesheet(this, reference));
            }
        }

        /// <summary>
        /// Stylesheets are kept in the order added, and that order is the order handed to
        /// Stylesheet.Merge.
        /// </summary>
        internal void AddStylesheet(Stylesheet stylesheet)
        {
            stylesheets.Add(stylesheet);
        }

        /// <summary>
        /// Gets element in the document with given identifier.
        /// </summary>
        /// <param name="id">Identifier of an element to find.</param>
        /// <returns>Instance of the element, or null if not present.</returns>
        public Element GetElementById(string id)
        {
            // The walk starts with the page itself and goes depth-first, so the first match in
            // document order wins. A null id matches any element whose Id is also null.
            var elements = GetDescendantsInternal()
                .Where(element => element.Id == id);
            return elements.FirstOrDefault();
        }

        /// <summary>
        /// Returns collection of all metadata in the document.
        /// </summary>
        /// <returns>Array of metadata elements.</returns>
        public Metadata[] GetMetadata()
        {
            return metadata.ToArray();
        }

        /// <summary>
        /// Returns collection of all references in the document.
        /// </summary>
        /// <returns>Array of references.</returns>
        public Reference[] GetReferences()
        {
            return references.ToArray();
        }

        /// <summary>
        /// Returns collection of all hyperlinks in the document.
        /// </summary>
        /// <returns>Array of link elements.</returns>
        public LinkElement[] GetLinks()
        {
            // Selection is by the Type value, and the cast assumes every element reporting
            // ElementType.Link is a LinkElement; one that isn't would make the cast throw.
            var links = GetDescendantsInternal()
                .Where(element => element.Type == ElementType.Link);
            return links.Cast<LinkElement>().ToArray();
        }

        /// <summary>
        /// Returns form with given identifier.
        /// </summary>
        /// <param name="formId">Identifier of the form.</param>
        /// <returns>Form instance, or null if not present.</returns>
        public Form GetFormById(string formId)
        {
            // When several forms share an id, the first in document order is returned.
            var form = GetDescendantsInternal()
                .Where(element => element.Type == ElementType.Form)
                .Where(element => element.Id == formId);
            return form.Cast<Form>().FirstOrDefault();
        }

        /// <summary>
        /// Returns all forms in the document.
        /// </summary>
        /// <returns>Array of all forms present in the document.</returns>
        public Form[] GetForms()
        {
            var forms = GetDescendantsInternal()
                .Where(element => element.Type == ElementType.Form);
            return forms.Cast<Form>().ToArray();
        }

        /// <summary>
        /// Returns all client-side script in the document.
        /// </summary>
        /// <returns>Array of all scripts present in the document.</returns>
        public ScriptElement[] GetScripts()
        {
            var scripts = GetDescendantsInternal()
                .Where(element => element.Type == ElementType.Script);
            return scripts.Cast<ScriptElement>().ToArray();
        }

        /// <summary>
        /// Returns frameset of the page.
        /// </summary>
        /// <returns>Frameset instance, or null if framset is not present.</returns>
        public FrameSet GetFrameSet()
        {
            // Only direct children are searched, so a frameset nested deeper is not found.
            var frameset = GetChildren()
                .Where(element => element.Type == ElementType.FrameSet);
            return (FrameSet) frameset.FirstOrDefault();
        }

        /// <summary>
        /// The page's stylesheets answer for any target in its tree, because Element.GetStyle
        /// climbs owners up to this page.
        /// </summary>
        protected override Style OnStyleRequest(IStylable target, StylePointcut pointcut)
        {
            // Stylesheets with no rule for the target are dropped before merging.
            var styles = stylesheets.Select(stylesheet => new
            {
                stylesheet,
                rule = stylesheet.GetRule(target)
            })
            .Where(e => e.rule != null)
            .Select(e => e.rule);

            // Merge gets an empty array when no stylesheet has a rule, and the null check below
            // covers that case.
            var merged = Stylesheet.Merge(styles.ToArray());
            if (merged == null)
            {
                return base.OnStyleRequest(target, pointcut);
            }

            // A merged rule may still lack this pointcut, so the base lookup is the fallback.
            Style style = merged.GetStyle(pointcut);
            if (style != null)
            {
                return style;
            }
            return base.OnStyleRequest(target, pointcut);
        }

        /// <summary>
        /// Explicit implementation, so the request is only reachable through the interface and not
        /// as a public member of Page.
        /// </summary>
        Stylesheet IExternalStylesheetRetriever.RequestExternalStylesheet(Link location)
        {
            return OnExternalStylesheetRequest(location);
        }

        #endregion
    }
}
