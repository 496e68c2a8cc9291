using System.Collections.Generic;
using System.Linq;
using Html.Engine.Domain.Core;
using Html.Engine.Domain.Styling;

namespace Html.Engine.Domain
{
    /// <summary>
    /// Represents a generic HTML element.
    /// </summary>
    /// <seealso cref="Page"/>
    public abstract class Element : IStylable, IParent<Element>, IChildren<Element, Page>
    {
        #region Static fields

        /// <summary>
        /// Shared pointcut keys; lookups compare them by Code.
        /// </summary>
        public static readonly StylePointcut BackgroundColor     = new StylePointcut("background-color");
        public static readonly StylePointcut BackgroundImage     = new StylePointcut("background-image");
        public static readonly StylePointcut BackgroundRepeat    = new StylePointcut("background-repeat");
        public static readonly StylePointcut BackgroundPosition  = new StylePointcut("background-position");
        public static readonly StylePointcut BackgroundAttachment= new StylePointcut("background-attachment");
        public static readonly StylePointcut Color               = new StylePointcut("color");

        #endregion

        #region Fields

        private List<Style>   styles   = new List<Style>();
        private List<Element> children = new List<Element>();
        private Element       owner    = null;

        #endregion

        #region Events

        /// <summary>
        /// Occurs before adding a child, when user should be allowed to cancel this operation.
        /// </summary>
        protected virtual bool OnCanAddChild(Element child)
        {
            // An element that already has an owner is refused, so an element sits in at most one
            // children list.
            return !child.HasOwner();
        }
        /// <summary>
        /// Occurs after adding the child.
        /// </summary>
        protected virtual void OnAddChild(Element child)
        {

        }

        #endregion

        #region Owner stuff

        /// <summary>
        /// Gets an owner of the element.
        /// </summary>
        public Element Owner
        {
            get { return this.owner; }
        }

        /// <summary>
        /// The owner may veto through OnCanBeOwnedBy; on a veto the owner field stays unchanged.
        /// </summary>
        private bool SetOwner(Element owner)
        {
            if (!OnCanBeOwnedBy(owner))
                return false;
            this.owner = owner;
            return true;
        }

        /// <summary>
        /// Occurs when something tries to attach the element to owner, when receiver can decide whether allow this operation or not.
        /// </summary>
        /// <param name="owner">Potential owner of this element.</param>
        protected virtual bool OnCanBeOwnedBy(Element owner)
        {
            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets element type.
        /// </summary>
        public abstract ElementType Type { get; }

        /// <summary>
        /// Gets an 'id' attribute value.
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// Gets an 'class' attribute value.
        /// </summary>
        public string ClassName { get; internal set; }

        #endregion

        #region Functionality

        /// <summary>
        /// Both checks must pass before the child is stored, so a refused child is never added and
        /// never gets its owner changed.
        /// </summary>
        internal bool AddChild(Element child)
        {
            if (OnCanAddChild(child) && child.SetOwner(this))
            {
                this.children.Add(child);
                OnAddChild(child);
                return true;
            }
            return false;
        }

        internal void RemoveChild(Element child)
        {
            // The owner is cleared even when the child was not in this list, and the result of the
            // veto hook is ignored.
            this.children.Remove(child);
            child.SetOwner(null);
        }

        /// <summary>
        /// Sets new style or replaces the previous style of this element with the new one.
        /// </summary>
        public void SetStyle(Style style)
        {
            // At most one style per Code is kept; the new one goes to the end of the list.
            var replacing = styles.FirstOrDefault(x => x.Code == style.Code);
            if (replacing != null)
            {
                styles.Remove(replacing);
            }
            this.styles.Add(style);
        }

        /// <summary>
        /// Returns all descendant element nodes in deep-first order.
        /// </summary>
        public Element[] GetDescendants()
        {
            return GetDescendantsInternal().ToArray();
        }
        /// <summary>
        /// Underlying method that performs searching for descendant element nodes.
        /// </summary>
        /// <returns>Descendant elements of this element.</returns>
        protected IEnumerable<Element> GetDescendantsInternal()
        {
            // This element itself is yielded first, so callers get the root too. The walk is
            // recursive and lazy, so changing children during enumeration throws.
            yield return this;

            foreach (var child in children)
                foreach (var item in child.GetDescendantsInternal())
                    yield return item;
        }

        /// <summary>
        /// Returns value of 'id' attribute of the element.
        /// </summary>
        public string GetId()
        {
            return Id;
        }

        /// <summary>
        /// Returns value of 'class' attribute of the element.
        /// </summary>
        public string GetClassName()
        {
            return ClassName;
        }

        /// <summary>
        /// Returns the style of the element according to pointcut or inherits the style from its super elements.
        /// </summary>
        /// <param name="pointcut">Pointcut of the style.</param>
        /// <returns>Instance of the style for given pointcut.</returns>
        public Style GetStyle(StylePointcut pointcut)
        {
            // Lookup order is the element's own style first, then the element's fallback hook
            // (Page uses its stylesheets), then the owner chain. The climb ends with null at an
            // element with no owner.
            var style = styles
                .Where(x => x.Code == pointcut.Code)
                .Select(x => OnStyleRequest(this, pointcut, x))
                .FirstOrDefault();
            if (style != null)
            {
                return style;
            }
            style = OnStyleRequest(this, pointcut);
            if (style != null)
            {
                return style;
            }
            if (Owner != null)
            {
                return Owner.GetStyle(pointcut);
            }
            return null;
        }

        /// <summary>
        /// Occurs when element requests its style.
        /// </summary>
        /// <param name="target">Target StylableElement object.</param>
        /// <param name="pointcut">Current pointcuts.</param>
        /// <param name="style">Element's style (not null).</param>
        /// <returns>Element's style</returns>
        protected virtual Style OnStyleRequest(IStylable target, StylePointcut pointcut, Style style)
        {
            return style;
        }

        /// <summary>
        /// Occurs when element requests its style, but it doesn't have associated one.
        /// </summary>
        /// <param name="target">Target StylableElement object.</param>
        /// <param name="pointcut">Current pointcuts.</param>
        /// <returns>Element's style</returns>
        protected virtual Style OnStyleRequest(IStylable target, StylePointcut pointcut)
        {
            return null;
        }

        /// <summary>
        /// Returns true if element has children.
        /// </summary>
        public bool HasChildren()
        {
            return this.children.Count > 0;
        }

        /// <summary>
        /// Returns child nodes of this element.
        /// </summary>
        public Element[] GetChildren()
        {
            return this.children.ToArray();
        }

        #endregion

        #region Ownership

        /// <summary>
        /// Returns true if this element can be attached.
        /// </summary>
        public bool CanBeAttached()
        {
            return this.Owner == null;
        }

        /// <summary>
        /// Returns true if element has an owner.
        /// </summary>
        public bool HasOwner()
        {
            return this.Owner != null;
        }

        /// <summary>
        /// Returns the owner element.
        /// </summary>
        public Element GetOwner()
        {
            return this.Owner;
        }

        #endregion

        /// <summary>
        /// Gets this element and its owners below the root, starting with this element.
        /// </summary>
        /// <returns>Array of elements from this element up to, but not including, the root.</returns>
        public Element[] GetRootPath()
        {
            return GetRootPathInternal().ToArray();
        }
        /// <summary>
        /// Underlying method that performs root path retrieval.
        /// </summary>
        /// <returns>Elements on the path from this element towards the root.</returns>
        protected IEnumerable<Element> GetRootPathInternal()
        {
            // The root has no owner and so is never yielded. A detached element yields nothing at
            // all.
            if (HasOwner())
            {
                yield return this;

                foreach (Element item in Owner.GetRootPathInternal())
                    yield return item;
            }
        }

        /// <summary>
        /// Gets a page that contains this element.
        /// </summary>
        /// <returns>Page instance.</returns>
        public Page GetRoot()
        {
            // Returns null when the topmost owner is not a Page.
            if (HasOwner() == false)
            {
                return this as Page;
            }
            return GetOwner().GetRoot();
        }

        /// <summary>
        /// Gets elements that preceeds this element in its parent's collection.
        /// </summary>
        /// <returns>Array containing previous sibling elements.</returns>
        public Element[] GetPreviousSiblings()
        {
            if (HasOwner() == false)
            {
                return new Element[0];
            }
            // Siblings are compared by reference. If this element is missing from the owner's
            // list, all siblings are returned.
            return Owner.GetChildren().TakeWhile(x => ReferenceEquals(x, this) == false).ToArray();
        }
    }
}
