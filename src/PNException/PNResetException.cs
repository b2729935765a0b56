/*
 * Exception with the fixed error code 2001 and no message of its own.
 */
namespace PetriNetBase.PNException
{
    public class PNResetException : PetriNetException
    {
        public PNResetException() : base(2001) { }
    }
}
