using System.Runtime.Serialization;

namespace MinoTia.EVS.CTSEdit
{
    // These exceptions are wrapped in a FaultException and then rethrown to the
    // user. The CustomException exception is responsible for holding our detail
    // information that we want sent to the user.

    [DataContract]
    public  class UnexpectedNumberOfAttributes
    {
    }

    [DataContract]
    public class NullMethodeParameterOrNoValueStored 
    {
        string _message = "Parameter is null";
        string _parameterName = "";

        public NullMethodeParameterOrNoValueStored(string parameterName)
        {
            _parameterName = parameterName;
        }

        [DataMember]
        public string Message
        {
            // The parameter name is appended straight after the message only when it is non-empty.
            // With the default message and parameter "id", this reads "Parameter is nullid".
            get { return _message + (_parameterName == "" ? "" : _parameterName); }
            // Setting the message also clears the parameter name, so the getter returns exactly
            // the text that was set.
            set
            {
                _message = value;
                _parameterName = "";
            }
        }
        
        [DataMember]
        public string ParameterName
        {
            get { return _parameterName; }
            set
            {
                // A null or unchanged value is ignored, so a name already set is never replaced by
                // null here.
                if (value == null || value == _parameterName) return;
                _parameterName = value;
            }
        }
    }

    [DataContract]
    public class UnexpectedError
    {
        public UnexpectedError(string message)
        {
            Message = message;
        }

        [DataMember]
        public string Message { get; set; }
    }

    [DataContract]
    public class UnexpectedCorrespondenceBetweenValue
    {
    }

    [DataContract]
    public class UnexpectedNumberOfParametersSupplied
    {
    }
}
