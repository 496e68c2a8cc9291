/*
 * A configuration section used in mapping tests, whose values are read and written by a
 * SectionMapper built for this type. Load and Save each create a new mapper and pass it this
 * instance and the XML element, so the mapper decides what the fields hold. No code in the class
 * assigns the private fields, and the properties only read them back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Draridex.Commons.Configuration;
using Draridex.Commons.Configuration.Mapping;

namespace Draridex.Tests.Mapping
{
    /// <summary>
    /// A section whose fields are mapped by the embedded MappedSection.xml.
    /// </summary>
    public sealed class MappedSection : IConfigurationSection
    {
        private string host;
        private int port;
        private Guid id;
        private List<string> mirrors;
        private Account account;
        private List<List<string>> groups;
        private double ratio;

        public string Host { get { return host; } }
        public int Port { get { return port; } }
        public Guid Id { get { return id; } }
        public List<string> Mirrors { get { return mirrors; } }
        public Account Account { get { return account; } }
        public List<List<string>> Groups { get { return groups; } }
        public double Ratio { get { return ratio; } }

        /// <summary>
        /// The code is a fixed constant, so every instance reports the same code.
        /// </summary>
        public string Code { get { return "MAPPED"; } }
        /// <summary>
        /// Returns an empty array rather than null, in line with HasSubsections returning false.
        /// </summary>
        public IConfigurationSection[] GetSubsections() { return new IConfigurationSection[0]; }
        public bool HasSubsections() { return false; }
        public void Load(XElement data) { new SectionMapper<MappedSection>().Load(this, data); }
        public void Save(XElement data) { new SectionMapper<MappedSection>().Save(this, data); }
    }

    public sealed class Account
    {
        private string user;
        private int level;

        /// <summary>
        /// The only constructor is private and takes arguments, so code outside this class cannot
        /// create an Account with new.
        /// </summary>
        private Account(string user, int level)
        {
            this.user = user;
            this.level = level;
        }

        public string User { get { return user; } }
        public int Level { get { return level; } }
    }
}
