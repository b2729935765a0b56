/*
 * Passes an error code and message to PetriNetException; the nested Reasons enum names code 3001
 * as ArcInscriptionSyntaxError.
 */
using System;
using PetriNetBase.PNException;

namespace PetriNetBase.PNException
{
    public class PNSyntaxErrorException : PetriNetException
    {
        public PNSyntaxErrorException(Int32 errorCode, String errorMsg)
            : base(errorCode, errorMsg) { }

        public enum Reasons
        {
            ArcInscriptionSyntaxError = 3001
        }
    }
}
