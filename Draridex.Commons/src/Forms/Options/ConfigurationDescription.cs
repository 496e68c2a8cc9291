/*
 * Describes a tree of option sections: a root ConfigurationDescription holds top-level
 * SectionDescriptions, and each section carries a code, a display name, the Control that edits it,
 * and its own child sections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Draridex.Commons.Forms.Options {
    public sealed class ConfigurationDescription {
        // ATTRIBUTES //
        private List<SectionDescription> children = new List<SectionDescription>();

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public ConfigurationDescription() {
        }

        // -------------------------------------------------- METHODS -------------------------------------------------- //
        public SectionDescription AddChild(SectionDescription section) {
            // Returns the section it was given, so a caller can add a section and then add
            // children to it in one expression; order and duplicates are kept as added.
            this.children.Add(section);
            return section;
        }

        public SectionDescription[] GetChildren() {
            // A new array on each call, so changing it does not change the tree.
            return this.children.ToArray();
        }
    }

    public sealed class SectionDescription {
        // ATTRIBUTES //
        private string code;
        private string name;
        private Control control;
        List<SectionDescription> children = new List<SectionDescription>();

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public SectionDescription(string code, string name, Control control) {
            // Values are stored as given, with no checks, and cannot be changed afterwards.
            this.code = code;
            this.name = name;
            this.control = control;
        }

        // -------------------------------------------------- PROPERTIES -------------------------------------------------- //
        public string Code {
            get { return this.code; }
        }
        public string Name {
            get { return this.name; }
        }
        public Control Control {
            get { return this.control; }
        }

        // -------------------------------------------------- METHODS -------------------------------------------------- //
        public SectionDescription AddChild(SectionDescription section) {
            this.children.Add(section);
            return section;
        }
        public SectionDescription[] GetChildren() {
            // Same copy behaviour as the root: the returned array is detached from the section's
            // own list.
            return this.children.ToArray();
        }
    }
}
