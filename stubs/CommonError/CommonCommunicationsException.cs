// Stand-in for the maker's error library (CommonError.CommsErrors), which is not available:
// only the exception type that the tool and its radio-protocol library throw and catch.
namespace CommonError.CommsErrors
{
    /// <summary>
    /// Raised when a communication with the radio, or the packing or unpacking of its data, fails.
    /// </summary>
    public class CommonCommunicationsException : Exception
    {
        /// <summary>
        /// Creates the exception with the message shown to the user.
        /// </summary>
        /// <param name="message"> What went wrong.</param>
        public CommonCommunicationsException(string message) : base(message)
        {
        }
    }
}
