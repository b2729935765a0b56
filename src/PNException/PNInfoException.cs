/*
 * Passes an error code and message straight to PetriNetException without adding anything.
 */
using System;
using PetriNetBase.PNException;

namespace PetriNetBase.PNException
{
    public class PNInfoException : PetriNetException
    {
        public PNInfoException(Int32 errorCode, String errorMsg) : base(errorCode, errorMsg)
        { }
    }
}
