namespace LCARS_Terminal {
    /// <summary>
    /// Being serializable requires the protected (SerializationInfo, StreamingContext) constructor
    /// below, which the runtime calls when deserializing.
    /// </summary>
    [System.SerializableAttribute()]
    public class IllegalStateException : AbstractBusinessException {
        
        /// <summary>
        /// Passes the fixed German message to the base constructor, so every instance made this
        /// way carries the same text.
        /// </summary>
        public IllegalStateException() : 
                base("Ungültiger Systemzustand") {
        }
        
        protected IllegalStateException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Only forwards to the base class, because this type adds no fields of its own to
        /// serialize.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
    }
}
