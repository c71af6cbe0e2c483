/*
 * Carries a communication result alongside an exception message, keeps it through serialization
 * and appends it to Message. Constructors without a result set it to the -10000 marker.
 */
using Ixmeto.Common.DeviceAccess.Communication;
using System;
using System.Runtime.Serialization;


namespace Ixmeto.Common.DeviceControl.ValueItems
{
    [Serializable]
    public class ValueItemException : Exception
    {
        public CommResultT Result { get; protected set; }

        public ValueItemException()
        {
            // The same marker the other result-less constructors pass on, so Result is never left
            // at the default enum value.
            Result = (CommResultT)(-10000);
        }

        public ValueItemException(string message)
            : this(message, (CommResultT)(-10000)) { }
       

        public ValueItemException(string message, Exception innerException)
            : this(message, innerException, (CommResultT)(-10000)) { }

        public ValueItemException(string message, CommResultT result)
            : base(message)
        {
            this.Result = result;
        }

        public ValueItemException(string message, Exception innerException, CommResultT result)
            : base(message, innerException)
        {
            this.Result = result;
        }
        
        //exception serializer constructor
        protected ValueItemException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads the key that GetObjectData writes; both names must stay equal or
            // deserialization fails.
            this.Result = (CommResultT) info.GetValue("Result", typeof (CommResultT));
        }

        //extend getobjectdata method
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // Added before the base data so that both this value and the standard exception fields
            // end up in the same info.
            info.AddValue("Result", this.Result);
            base.GetObjectData(info, context);
        }

        //override message
        public override string Message
        {
            get
            {
                // Example: a message of "Write failed" gives "Write failed. Result: " followed by
                // Result formatted with its ToString.
                return string.Format("{0}. Result: {1}", base.Message, this.Result);
            }
        }
    }
}
