namespace LCARS_Terminal
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    /// <summary>
    /// Base class of application specific exceptions. 
    /// </summary>
    [Serializable]
    public abstract class AbstractBusinessException : Exception
    {
        // ----------------------------------------------------------------------
        /// <summary>
        /// Protected constructor with the exception's message.
        /// </summary>
        protected AbstractBusinessException(string message)
            : base(message)
        {
        }

        // ----------------------------------------------------------------------
        /// <summary>
        /// Protected constructor for deserialization. 
        /// </summary>
        protected AbstractBusinessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // ----------------------------------------------------------------------
        /// <summary>Possibility to attach extra data for exception.</summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public override System.Collections.IDictionary Data
        {
            get
            {

                // Returns the dictionary held by Exception unchanged; the override exists only to
                // carry the IgnoreDataMember and XmlIgnore attributes, so XML and data-contract
                // serializers skip it while binary serialization still keeps it.
                return base.Data;
            }
        }
    }
}
