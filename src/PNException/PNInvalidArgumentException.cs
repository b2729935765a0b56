/*
 * Passes an error code and message to PetriNetException; the nested Reasons enum names code 3002
 * as CPNConstraintInvalid.
 */
using System;
using PetriNetBase.PNException;

namespace PetriNetBase.PNException
{
    public class PNInvalidArgumentException : PetriNetException
    {
        public PNInvalidArgumentException(Int32 errorCode, String errorMsg)
            : base(errorCode, errorMsg) { }

        public enum Reasons
        {
            CPNConstraintInvalid = 3002
        }
    }
}
