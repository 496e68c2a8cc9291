/*
 * Declares serializable data classes for SOAP-encoded XML, each marked for runtime serialization,
 * opened as code in the designer, and bound to a fixed XML namespace. IssueData is the only class
 * here with members: plain auto-properties, nine typed ObjectRef and three typed string, each null
 * until assigned.
 */
namespace Draridex.Commons.MantisReference
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class IssueData {
        /// <summary>
        /// Each property here has a public getter and setter, so a serializer can both read and
        /// write it.
        /// </summary>
        public ObjectRef view_state { get; set; }
        /// <summary>
        /// Typed ObjectRef like view_state; it stays null unless assigned.
        /// </summary>
        public ObjectRef project { get; set; }
        /// <summary>
        /// One of the three string properties; the others are ObjectRef.
        /// </summary>
        public string category { get; set; }
        /// <summary>
        /// ObjectRef-typed, as are severity and status below.
        /// </summary>
        public ObjectRef priority { get; set; }
        public ObjectRef severity { get; set; }
        public ObjectRef status { get; set; }
        /// <summary>
        /// A string, so its value is carried directly as text.
        /// </summary>
        public string summary { get; set; }
        public ObjectRef reproducibility { get; set; }
        /// <summary>
        /// Another ObjectRef property; null until set, like every member here.
        /// </summary>
        public ObjectRef projection { get; set; }
        public ObjectRef eta { get; set; }
        public ObjectRef resolution { get; set; }
        /// <summary>
        /// Last declared property, and the third of the string-typed ones.
        /// </summary>
        public string description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class AccountData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class AttachmentData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class CustomFieldDefinitionData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class CustomFieldValueForIssueData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class FilterData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class IssueHeaderData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class IssueNoteData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class ProjectAttachmentData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class ProjectVersionData {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://futureware.biz/mantisconnect")]
    public partial class RelationshipData {
    }

}
