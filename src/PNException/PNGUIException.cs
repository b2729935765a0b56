/*
 * Passes an error code and message straight to PetriNetException; usable only inside this
 * assembly.
 */
using System;
using PetriNetBase.PNException;

namespace PetriNetBase.PNException
{
    class PNGUIException : PetriNetException
    {
        public PNGUIException(Int32 errorCode, String errorMsg) : base(errorCode, errorMsg) { }
    }
}
